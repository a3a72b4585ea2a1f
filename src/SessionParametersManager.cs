/*
 * Holds session parameters in one ParameterManager. The constructors that take a source store that
 * source's Clone() result, or a new ParameterManager when the source is null, and Clone works
 * through the copy constructor.
 */
using UnityEngine;

public class SessionParametersManager
{
    public ParameterManager ParameterManager;

    public SessionParametersManager()
    {
        ParameterManager = new ParameterManager();
    }

    public SessionParametersManager(ParameterManager parameterManager)
    {
        this.ParameterManager = parameterManager != null ? parameterManager.Clone() : new ParameterManager();
    }

    /// <summary>
    /// The other argument must not be null, but its ParameterManager may be.
    /// </summary>
    public SessionParametersManager(SessionParametersManager other)
    {
        this.ParameterManager = other.ParameterManager != null ? other.ParameterManager.Clone() : new ParameterManager();
    }
    public void AddParameter(string key, AParameter value)
    {
        ParameterManager.AddParameter(key, value);
    }

    public SessionParametersManager Clone()
    {
        return new SessionParametersManager(this);
    }
}
