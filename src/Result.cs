/// <summary>
/// The counts of one hand (or of all hands) in a session.
/// </summary>
[System.Serializable]
public class Result
{
    public int HitNumber;
    public int MissedNumber;
    public int ErrorNumber;
}
