/// <summary>
/// Base of a session parameter, stored by key in a ParameterManager.
/// </summary>
public abstract class AParameter
{
}
