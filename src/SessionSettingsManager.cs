/*
 * Holds session parameters in a ParameterManager and steps in a StepManager. The constructors that
 * take a source store each source's Clone() result, and each null source is replaced on its own by
 * a new empty manager. Clone works through the copy constructor.
 */
using UnityEngine;

public class SessionSettingsManager
{
    public ParameterManager ParameterManager;

    public StepManager StepManager;

    public SessionSettingsManager()
    {
        ParameterManager = new ParameterManager();
        StepManager = new StepManager();
    }

    public SessionSettingsManager(ParameterManager parameterManager, StepManager stepManager)
    {
        this.ParameterManager = parameterManager != null ? parameterManager.Clone() : new ParameterManager();
        this.StepManager = stepManager != null ? stepManager.Clone() : new StepManager();
    }

    /// <summary>
    /// The other argument must not be null, but either of its managers may be.
    /// </summary>
    public SessionSettingsManager(SessionSettingsManager other)
    {
        this.ParameterManager = other.ParameterManager != null ? other.ParameterManager.Clone() : new ParameterManager();
        this.StepManager = other.StepManager != null ? other.StepManager.Clone() : new StepManager();
    }
    public void AddParameter(string key, AParameter value)
    {
        ParameterManager.AddParameter(key, value);
    }

    /// <summary>
    /// Passes the step straight to StepManager.AddStep, so the StepManager's own rules decide
    /// ordering and duplicates.
    /// </summary>
    public void AddStep(AStep step)
    {
        StepManager.AddStep(step);
    }

    public SessionSettingsManager Clone()
    {
        return new SessionSettingsManager(this);
    }
}
