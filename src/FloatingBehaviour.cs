using UnityEngine;

public class FloatingBehaviour : MonoBehaviour {

    /// <summary>
    /// The floating movement.
    /// </summary>
    [SerializeField]
    [Tooltip("The floating movement.")]
    private AnimationCurve _animation = new AnimationCurve();

    /// <summary>
    /// The floating movement offset (range).
    /// </summary>
    [SerializeField]
    [Tooltip("The floating movement offset (range).")]
    private Vector3 _offset = new Vector3(0, 0.2f, 0);

    /// <summary>
    /// The time needed to do a loop
    /// </summary>
    [SerializeField]
    [Tooltip("The time needed to do a loop")]
    private float _speed = 4;

    private float _timeInAnim;
    private Vector3 _lastOffset;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Curve time advances _speed units per second; e.g. 4 gives a loop every 0.25 s.
        _timeInAnim += Time.deltaTime * _speed;

        // Safe check
        _timeInAnim %= 1; // = time % 1 (opertor is %=)

        // The curve is sampled only in 0..1.
        float offsetValue = _animation.Evaluate(_timeInAnim);
        Vector3 offset = _offset * offsetValue;
        // Applies only the change in offset, so other movement of the object is kept.
        transform.position += offset - _lastOffset;
        _lastOffset = offset;
	}
}
