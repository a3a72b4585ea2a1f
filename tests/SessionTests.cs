/*
 * Plays the Game scene through the Space key to check three things: spawning, pausing and the
 * session timer, and which target kinds spawners produce under the trap chance and hand settings.
 * Targets are found by their Mushroom and Flower tags, and each target's parent is the spawner
 * holding it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneKit;

public class SessionTests : EngineTest
{
    static GameObject[] Targets() => GameObject.FindGameObjectsWithTag("Mushroom").Concat(GameObject.FindGameObjectsWithTag("Flower")).ToArray();

    /// <summary>
    /// Holds Space for exactly one engine step, so each call toggles between playing and paused
    /// once.
    /// </summary>
    static void Space()
    {
        Input.Press(KeyCode.Space);
        Engine.Step();
        Input.Release(KeyCode.Space);
    }

    [Fact]
    public void SpaceStartsSpawningPauseClearsAndTheTimerEndsTheSession()
    {
        Variables.PotsPerLine = new[] { 4, 4, 4 };
        Variables.DisappearTime = 4;
        Variables.TimeLimit = true;
        Variables.TotalTime = 3;
        Load("Game");
        Space();
        Assert.False(Objects["StartButton"].activeSelf);
        Assert.True(Objects["PauseButton"].activeSelf);

        // One target about every 4 s / 8 pots, each on its own spawner.
        Engine.Run(0.45f);
        // 0.45 s is just under the 0.5 s interval, so nothing has spawned yet. By 2.1 s four
        // targets have spawned, and with DisappearTime 4 none has gone yet.
        Assert.Empty(Targets());
        Engine.Run(1.65f);
        Assert.Equal(4, Targets().Select(t => t.transform.parent.GetComponent<SpawnerBehaviour>()).Distinct().Count());

        Space();
        Engine.Run(2);
        Assert.Empty(Targets());
        Assert.True(Objects["StartButton"].activeSelf);

        // The paused seconds don't count towards the 3 s session.
        Space();
        // 2.1 s ran before the pause, so 0.7 s more brings the session to 2.8 s and it is still
        // running. The next 0.2 s reaches the 3 s limit.
        Engine.Run(0.7f);
        Assert.Single(Targets());
        Assert.True(Objects["PauseButton"].activeSelf);
        Engine.Run(0.2f);
        Assert.Empty(Targets());
        Assert.True(Objects["StartButton"].activeSelf);
        Assert.False(Objects["PauseButton"].activeSelf);
    }

    [Fact]
    public void TrapChanceAndHandFlagsPickTheTargetAndABusySpawnerWaits()
    {
        Variables.PotsPerLine = new[] { 4, 4, 4 };
        Load("Game");
        Get<Slider>("TrapChance").value = 0;
        Get<Toggle>("SeparatedHands").isOn = true;
        Get<Slider>("LeftHandOffset").value = 70;
        Get<Slider>("RightHandOffset").value = 70;
        Space();
        // Each target seen: its kind (L, R, A, T) and its spawner's hand flags.
        var seen = new Dictionary<GameObject, string>();
        for (int i = 0; i < 600; i++)
        {
            Engine.Step();
            GameObject[] targets = Targets();
            // At every step each spawner holds at most one target.
            Assert.Equal(targets.Length, targets.Select(t => t.transform.parent).Distinct().Count());
            foreach (GameObject t in targets)
            {
                SpawnerBehaviour s = t.transform.parent.GetComponent<SpawnerBehaviour>();
                // TryAdd keeps the first record for each target object, so a target seen over many
                // steps counts once.
                seen.TryAdd(t, t.name.Substring(0, 1) + (s.CanSpawnLeft ? "L" : "") + (s.CanSpawnRight ? "R" : ""));
            }
        }
        // No trap or any-hand target; a hand's target only where its flag is set; the spawners were used again.
        Assert.Equal(new[] { "LL", "LLR", "RLR", "RR" }, seen.Values.Distinct().OrderBy(k => k));
        Assert.True(seen.Count > 8);

        Space();
        Get<Slider>("TrapChance").value = 100;
        Space();
        Engine.Run(3);
        Assert.NotEmpty(Targets());
        Assert.All(Targets(), t => Assert.Equal("Trap(Clone)", t.name));
    }
}
