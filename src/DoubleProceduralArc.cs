using UnityEngine;

/// <summary>
/// Two arcs share a centre: arc1 fills the inner half of the radius band and arc2 the outer half.
/// </summary>
public class DoubleProceduralArc : MonoBehaviour
{
    /// <summary>
    /// The start angle of the arc1
    /// </summary>
    [SerializeField]
    [Tooltip("The start angle of the arc1")]
    private float _beginAngle1;

    /// <summary>
    /// The end angle of the arc1
    /// </summary>
    [SerializeField]
    [Tooltip("The end angle of the arc1")]
    private float _endAngle1 = 85;

    /// <summary>
    /// The start angle of the arc2
    /// </summary>
    [SerializeField]
    [Tooltip("The start angle of the arc2")]
    private float _beginAngle2 = 95;

    /// <summary>
    /// The end angle of the arc2
    /// </summary>
    [SerializeField]
    [Tooltip("The end angle of the arc2")]
    private float _endAngle2 = 180;

    /// <summary>
    /// The minimum radius of the 2 arcs.
    /// </summary>
    [SerializeField]
    [Tooltip("The minimum radius of the 2 arcs.")]
    private float _radiusMin = 0.4f;
    /// <summary>
    /// The setters redraw only when the value actually changes.
    /// </summary>
    public float RadiusMin { get { return _radiusMin; } set { if (_radiusMin != value) { _radiusMin = value; UpdateArcs(); } } }

    /// <summary>
    /// The maximum radius of the 2 arcs.
    /// </summary>
    [SerializeField]
    [Tooltip("The maximum radius of the 2 arcs.")]
    private float _radiusMax = 0.8f;
    public float RadiusMax { get { return _radiusMax; } set { if (_radiusMax != value) { _radiusMax = value; UpdateArcs(); } } }

    /// <summary>
    /// If true the arc will only appear when you are editing it.
    /// </summary>
    [SerializeField]
    [Tooltip("If true the arc will only appear when you are editing it.")]
    private bool _autoFade;

    /// <summary>
    /// Both arcs must be assigned; UpdateArcs uses them without checks.
    /// </summary>
    [SerializeField]
    private ProceduralArc _arc1;

    [SerializeField]
    private ProceduralArc _arc2;

    public float BeginAngle1 { get { return _beginAngle1; } set { if (_beginAngle1 != value) { _beginAngle1 = value; UpdateArcs(); } } }
    public float EndAngle1 { get { return _endAngle1; } set { if (_endAngle1 != value) { _endAngle1 = value; UpdateArcs(); } } }
    public float BeginAngle2 { get { return _beginAngle2; } set { if (_beginAngle2 != value) { _beginAngle2 = value; UpdateArcs(); } } }
    public float EndAngle2 { get { return _endAngle2; } set { if (_endAngle2 != value) { _endAngle2 = value; UpdateArcs(); } } }

    private void Start()
    {
        // Applies the serialized values once, because otherwise only the property setters redraw.
        UpdateArcs();
    }

    /// <summary>
    /// Update arcs.
    /// </summary>
    public void UpdateArcs()
    {
        // Each arc is rotated about y by its end angle minus 180; its span is set below.
        _arc1.gameObject.transform.rotation = Quaternion.Euler(0, _endAngle1 - 180, 0);
        _arc2.gameObject.transform.rotation = Quaternion.Euler(0, _endAngle2 - 180, 0);

        // The span is end minus begin; the defaults give 85° each, with a 10° gap between 85 and
        // 95.
        _arc1.Angle = _endAngle1 - _beginAngle1;
        _arc2.Angle = _endAngle2 - _beginAngle2;

        // The midpoint splits the band; the defaults 0.4 and 0.8 give 0.6.
        float radiusSep = (RadiusMax + RadiusMin) / 2;

        _arc1.RadiusMin = _radiusMin;
        _arc1.RadiusMax = radiusSep;

        _arc2.RadiusMin = radiusSep;
        _arc2.RadiusMax = _radiusMax;

        // Each arc needs a FadeBehaviour, and every update restarts its fade from fully visible.
        if (_autoFade)
        {
            _arc1.GetComponent<FadeBehaviour>().Play();
            _arc2.GetComponent<FadeBehaviour>().Play();
        }
    }
}
