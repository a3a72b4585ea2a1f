/// <summary>
/// Base of a session step, kept in order by a StepManager.
/// </summary>
public abstract class AStep
{
}
