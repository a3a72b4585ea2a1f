/// <summary>
/// The events raised with the new count when a Result's count changes.
/// </summary>
[System.Serializable]
public class ResultChangeEvents
{
    public UnityEventInt HitNumberChanged = new UnityEventInt();
    public UnityEventInt MissedNumberChanged = new UnityEventInt();
    public UnityEventInt ErrorNumberChanged = new UnityEventInt();
}
