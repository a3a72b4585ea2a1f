/*
 * Checks that switch lookup ignores case and dashes and matches whole names only, and that adding
 * the same switch twice stores it once.
 */
using System.Linq;
using Xunit;

public class CommandLineTests
{
    [Fact]
    public void ContainsFindsAddedSwitches()
    {
        Assert.False(CommandLineArgs.Contains("nointro"));
        CommandLineArgs.Add("--No-Intro");
        CommandLineArgs.Add("--No-Intro");
        Assert.True(CommandLineArgs.Contains("NOINTRO"));
        Assert.False(CommandLineArgs.Contains("intro"));
        Assert.Single(CommandLineArgs.Args, a => a == "--No-Intro");
    }
}
