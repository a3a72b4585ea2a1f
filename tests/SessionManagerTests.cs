/*
 * Checks that SessionSettingsManager and SessionParametersManager hold their own copies of the
 * managers they are built from. Items added to the source afterwards don't reach them, and items
 * added to them don't reach the source. Clone gives a copy that later additions leave alone. A
 * null manager, passed directly or held by the source object, becomes an empty one.
 */
using Xunit;

public class SessionManagerTests
{
    class Param : AParameter
    {
    }

    class Step : AStep
    {
    }

    [Fact]
    public void SettingsManagersCopyTheirSources()
    {
        // The second AddParameter under "speed" replaces the first, so first is the single value
        // the settings copy holds.
        AParameter first = new Param(), second = new Param();
        var parameters = new ParameterManager();
        parameters.AddParameter("speed", new Param());
        parameters.AddParameter("speed", first);
        var steps = new StepManager();
        AStep warmUp = new Step(), play = new Step();
        steps.AddStep(warmUp);
        steps.AddStep(play);

        var settings = new SessionSettingsManager(parameters, steps);
        var copy = settings.Clone();
        parameters.AddParameter("time", second);
        steps.AddStep(new Step());
        Assert.Same(first, Assert.Single(settings.ParameterManager.Parameters).Value);
        Assert.Equal(new[] { warmUp, play }, settings.StepManager.Steps);
        settings.AddParameter("hands", second);
        settings.AddStep(new Step());
        Assert.Single(copy.ParameterManager.Parameters);
        Assert.Equal(new[] { warmUp, play }, copy.StepManager.Steps);
        Assert.False(parameters.Parameters.ContainsKey("hands"));
        // Three steps: the two added before the settings were built, plus the one added to the
        // source afterwards. The step added through settings is not among them.
        Assert.Equal(3, steps.Steps.Count);

        var empty = new SessionSettingsManager(new SessionSettingsManager { ParameterManager = null, StepManager = null });
        Assert.Empty(empty.ParameterManager.Parameters);
        Assert.Empty(empty.StepManager.Steps);
        var half = new SessionSettingsManager(null, steps);
        Assert.Empty(half.ParameterManager.Parameters);
        Assert.Equal(3, half.StepManager.Steps.Count);
    }

    [Fact]
    public void ParametersManagersCopyTheirSources()
    {
        var parameters = new ParameterManager();
        parameters.AddParameter("speed", new Param());
        var session = new SessionParametersManager(parameters);
        var copy = session.Clone();
        parameters.AddParameter("time", new Param());
        session.AddParameter("hands", new Param());
        Assert.Equal(2, session.ParameterManager.Parameters.Count);
        Assert.Equal("speed", Assert.Single(copy.ParameterManager.Parameters).Key);
        Assert.Empty(new SessionParametersManager((ParameterManager)null).ParameterManager.Parameters);
        Assert.Empty(new SessionParametersManager(new SessionParametersManager { ParameterManager = null }).ParameterManager.Parameters);
    }
}
