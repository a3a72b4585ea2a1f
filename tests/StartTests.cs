using System;
using System.IO;
using Xunit;

public class StartTests : EngineTest
{
    [Fact]
    public void TheStartPlaysASessionAndPrintsTheScores()
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Program.Main();
        }
        finally
        {
            Console.SetOut(console);
        }
        string printed = output.ToString();
        Assert.Contains("Session over", printed);
        Assert.Matches(@"hitMushrooms\s+0\s+0\s+[1-9]\d*", printed);
        Assert.Matches(@"errors\s+0\s+0\s+1\r?\n", printed);
        Assert.Matches(@"reaction time 0\.\d\d s", printed);
    }
}
