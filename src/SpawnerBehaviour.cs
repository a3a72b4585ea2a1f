using UnityEngine;

/// <summary>
/// A spot on the table that holds at most one target at a time.
/// </summary>
public class SpawnerBehaviour : MonoBehaviour
{
    [SerializeField]
    [Tooltip("The target any hand may hit.")]
    private GameObject _anyHandPrefab;

    [SerializeField]
    [Tooltip("The target for the left hand, with separated hands.")]
    private GameObject _leftHandPrefab;

    [SerializeField]
    [Tooltip("The target for the right hand, with separated hands.")]
    private GameObject _rightHandPrefab;

    [SerializeField]
    [Tooltip("The trap, which no hand should hit.")]
    private GameObject _trapPrefab;

    private bool _busy = false;

    public bool CanSpawnLeft { get; set; } = true;

    public bool CanSpawnRight { get; set; } = true;

    /// <summary>
    /// True while no target of its own is alive and, with separated hands, at least one hand may
    /// spawn here.
    /// </summary>
    public bool IsReadyToSpawn => !_busy && (!Variables.SeparatedHands || CanSpawnLeft || CanSpawnRight);

    /// <summary>
    /// Places a trap or a target on the spawner; with separated hands the target is for a hand
    /// allowed here, drawn at random when both are. The spawner is freed when the target goes.
    /// </summary>
    public void Spawn(bool isTrap, float disappearTime)
    {
        GameObject prefab = _anyHandPrefab;
        if (isTrap)
        {
            prefab = _trapPrefab;
        }
        else if (Variables.SeparatedHands)
        {
            bool left = CanSpawnLeft && (!CanSpawnRight || Random.Range(0, 2) == 0);
            prefab = left ? _leftHandPrefab : _rightHandPrefab;
        }

        GameObject target = Instantiate(prefab, transform.position, transform.rotation, transform);
        MushroomBehaviour mushroom = target.GetComponent<MushroomBehaviour>();
        mushroom.TimeToDisappear = disappearTime;
        mushroom.OnDisappear = () => _busy = false;
        _busy = true;
    }
}
