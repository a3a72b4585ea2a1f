/// <summary>
/// Which hand must hit a target; NoHand marks a trap.
/// </summary>
public enum HitMethod
{
    LeftHand,
    RightHand,
    AnyHand,
    NoHand
}
