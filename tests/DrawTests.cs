/*
 * Checks the weighted random draw both through the Test component's logged shares and directly.
 * Zero and negative weights never come out, a lone zero-weight choice still does, and an empty
 * drawer throws. It also checks the component's text helper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DrawTests : EngineTest
{
    [Fact]
    public void TestComponentLogsTheShares()
    {
        string printed = Printed(() =>
        {
            new GameObject("Test").AddComponent<Test>();
            Engine.Step();
        });
        // Parses with InvariantCulture so the dot in each logged percentage reads the same
        // whatever the machine's culture.
        float[] shares = Regex.Matches(printed, @"(\d) drawned ([\d.]+)%")
            .Select(m => float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)).ToArray();
        Assert.Equal(4, shares.Length);
        // Each share must lie within 0.3 points of 10, 25, 30 and 35 in that order; the seed set
        // before every test keeps the run repeatable.
        Assert.All(shares.Zip(new[] { 10f, 25, 30, 35 }), s => Assert.InRange(s.First, s.Second - 0.3f, s.Second + 0.3f));

        var test = new GameObject("Label").AddComponent<Test>();
        test.Text = test.gameObject.AddComponent<UnityEngine.UI.Text>();
        test.Text.text = "Speed";
        test.DisplayTextAndFloat(2);
        Assert.Equal("Speed, 2", test.Text.text);
    }

    [Fact]
    public void DrawsFollowTheChances()
    {
        var drawer = new RandomDrawer<string>(new List<RandomChoice<string>>
        {
            new RandomChoice<string>("a", 0), new RandomChoice<string>("b", 1), new RandomChoice<string>("c", -2),
            new RandomChoice<string>("d", 3), new RandomChoice<string>("e", 0)
        });
        // With weights 0, 1, -2, 3 and 0 only b and d may come out, and b should take 1 draw in 4,
        // about 1000 of 4000, hence the range 900 to 1100.
        var draws = Enumerable.Range(0, 4000).Select(i => drawer.Draw()).ToList();
        Assert.Equal(new[] { "b", "d" }, draws.Distinct().OrderBy(d => d));
        Assert.InRange(draws.Count(d => d == "b"), 900, 1100);

        // With every weight zero the single choice is still returned; only an empty list makes
        // Draw throw.
        drawer.Choices = new List<RandomChoice<string>> { new RandomChoice<string>("only", 0) };
        Assert.Equal("only", drawer.Draw());
        Assert.Throws<ArgumentException>(() => new RandomDrawer<int>().Draw());
    }
}
