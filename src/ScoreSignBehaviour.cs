using UnityEngine;

/// <summary>
/// An in-game score sign for one HitMethod. Only its sign child is hidden, so the sign stays
/// findable by its "Score" tag.
/// </summary>
public class ScoreSignBehaviour : MonoBehaviour
{
    [SerializeField]
    [Tooltip("The hands whose score this sign shows.")]
    private HitMethod _hitMethod = HitMethod.AnyHand;

    [SerializeField]
    [Tooltip("The child that shows the sign.")]
    private GameObject _sign;

    private void Start()
    {
        UpdateVisibility();
    }

    /// <summary>
    /// The all-hands sign always shows; the left and right signs only with separated hands.
    /// </summary>
    public void UpdateVisibility()
    {
        _sign.SetActive(_hitMethod == HitMethod.AnyHand || Variables.SeparatedHands);
    }
}
