/*
 * Runs Program.Main and checks its printed output: a session-over line, hit counts, a single error
 * and a two-decimal reaction time.
 */
using Xunit;

public class StartTests : EngineTest
{
    [Fact]
    public void TheStartPlaysASessionAndPrintsTheScores()
    {
        string printed = Printed(Program.Main);
        Assert.Contains("Session over", printed);
        Assert.Matches(@"hitMushrooms\s+0\s+0\s+[1-9]\d*", printed);
        Assert.Matches(@"errors\s+0\s+0\s+1\r?\n", printed);
        Assert.Matches(@"reaction time 0\.\d\d s", printed);
    }
}
