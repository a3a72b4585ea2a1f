using UnityEngine;

/// <summary>
/// Shortens a mallet's stick: every frame the stick's local Y scale and the tip's distance follow
/// scale, a fraction of their starting values (0.8 puts the tip at 80 % of its distance).
/// </summary>
public class StickScaler : MonoBehaviour
{
    [Tooltip("The mallet's head.")]
    public Transform Tip;

    [Tooltip("Fraction of the full stick length.")]
    public float scale = 1;

    [SerializeField]
    [Tooltip("The stick, a child of the mallet, whose length runs along its local Y.")]
    private Transform _stick;

    private float _stickLength;
    private Vector3 _tipPosition;

    private void Awake()
    {
        _stickLength = _stick.localScale.y;
        _tipPosition = Tip.localPosition;
    }

    private void Update()
    {
        Vector3 stickScale = _stick.localScale;
        _stick.localScale = new Vector3(stickScale.x, _stickLength * scale, stickScale.z);
        Tip.localPosition = _tipPosition * scale;
    }
}
