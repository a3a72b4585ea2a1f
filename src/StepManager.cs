using System.Collections.Generic;

/// <summary>
/// Session steps in the order they were added.
/// </summary>
public class StepManager
{
    private List<AStep> _steps = new List<AStep>();

    public IReadOnlyList<AStep> Steps
    {
        get { return _steps; }
    }

    public void AddStep(AStep step)
    {
        _steps.Add(step);
    }

    /// <summary>
    /// A new manager with the same steps; adding to one does not change the other.
    /// </summary>
    public StepManager Clone()
    {
        var clone = new StepManager();
        clone._steps = new List<AStep>(_steps);
        return clone;
    }
}
