using System.Collections.Generic;

/// <summary>
/// Session parameters by key; a second parameter under a key replaces the first.
/// </summary>
public class ParameterManager
{
    private Dictionary<string, AParameter> _parameters = new Dictionary<string, AParameter>();

    public IReadOnlyDictionary<string, AParameter> Parameters
    {
        get { return _parameters; }
    }

    public void AddParameter(string key, AParameter parameter)
    {
        _parameters[key] = parameter;
    }

    /// <summary>
    /// A new manager with the same entries; adding to one does not change the other.
    /// </summary>
    public ParameterManager Clone()
    {
        var clone = new ParameterManager();
        clone._parameters = new Dictionary<string, AParameter>(_parameters);
        return clone;
    }
}
