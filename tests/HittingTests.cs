/*
 * Plays sessions in the Game scene by moving controller transforms so a mallet meets the spawned
 * target, then checks the counts in the stored results. Target finds the one live target. HitWith
 * and Swing place the mallet on or through it and then put the hand back, and Connect brings both
 * controllers online first. The tests cover a single counted hit with its star, sound, particles
 * and pulse, then traps, wrong-hand hits, misses, vibrations switched off and the averaged
 * reaction time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Valve.VR;
using Xunit;
using static SceneKit;

public class HittingTests : EngineTest
{
    /// <summary>
    /// SingleOrDefault gives null when no target is up and throws when more than one is, so the
    /// helpers below rely on one target at a time.
    /// </summary>
    static GameObject Target() => GameObject.FindGameObjectsWithTag("Mushroom").Concat(GameObject.FindGameObjectsWithTag("Flower")).SingleOrDefault();

    // Moves the controllers so that their mallet heads rest on the target for two frames, as example/Player.cs does.
    static void HitWith(params string[] controllers)
    {
        Transform[] hands = controllers.Select(c => Objects[c].transform).ToArray();
        Vector3[] rest = hands.Select(h => h.position).ToArray();
        foreach (Transform hand in hands)
        {
            // Shifts the whole hand by the gap between its mallet and the target, so the mallet
            // lands on the target whatever its offset within the hand.
            hand.position += Target().transform.position - hand.GetComponentInChildren<Mallet>().transform.position;
        }
        Engine.Step();
        Engine.Step();
        for (int i = 0; i < hands.Length; i++)
        {
            hands[i].position = rest[i];
        }
    }

    // Moves the controller so that its mallet head is `from`, then `to` metres above the target, a frame each.
    static void Swing(string controller, float from, float to)
    {
        Transform hand = Objects[controller].transform;
        Vector3 rest = hand.position, target = Target().transform.position;
        foreach (float height in new[] { from, to })
        {
            // The target's position is read once before the swing, so both heights are measured
            // from where it stood at the start.
            hand.position += target + Vector3.up * height - hand.GetComponentInChildren<Mallet>().transform.position;
            Engine.Step();
        }
        hand.position = rest;
    }

    static void Connect()
    {
        Get<SteamVR_Behaviour_Pose>("LeftController").Connect(1);
        Get<SteamVR_Behaviour_Pose>("RightController").Connect(2);
        Engine.Step();
    }

    [Fact]
    public void AMalletOnATargetCountsOneGoodHitAndTheTargetGoes()
    {
        // A trap chance of 0 makes the spawned target a good one.
        Variables.TrapChance = 0;
        Load("Game");
        Connect();
        // Space held for one frame starts the session, and the 0.6 s that follow let a target
        // appear.
        Input.Press(KeyCode.Space);
        Engine.Step();
        Input.Release(KeyCode.Space);
        Engine.Run(0.6f);
        GameObject target = Target();
        SpawnerBehaviour spawner = target.transform.parent.GetComponent<SpawnerBehaviour>();
        // A swing that stops 0.1 above the target never reaches it and counts nothing; the next
        // one passes to 0.3 below and counts one hit.
        Swing("LeftController", 0.6f, 0.1f);
        Assert.Equal(0, Variables.ResultAll.HitNumber);
        Swing("LeftController", 0.6f, -0.3f);
        Assert.Equal(1, Variables.ResultAll.HitNumber);
        // Hitting the same target again, with both hands, adds no second hit, star, particle
        // system or pulse.
        HitWith("LeftController", "RightController");

        Assert.Equal(1, Variables.ResultAll.HitNumber);
        Assert.Equal("1", Get<Text>("hitMushroomsAll").text);
        Assert.Equal("GoodStar(Clone)", Assert.Single(Object.FindObjectsOfType<FloatingBehaviour>()).name);
        Assert.True(Assert.Single(Object.FindObjectsOfType<ParticleSystem>()).isPlaying);
        Assert.Equal("GoodHit", target.GetComponent<AudioSource>().clip.name);
        Assert.True(target.GetComponent<AudioSource>().isPlaying);
        Assert.Single(SteamVR_Action_Vibration.Pulses);
        // The spawner stays busy until the hit target is gone, 0.5 s later.
        Assert.False(spawner.IsReadyToSpawn);

        Engine.Run(0.5f);
        Assert.True(target == null);
        Assert.True(spawner.IsReadyToSpawn);
        Assert.Equal(1, Variables.ResultAll.HitNumber);
        Assert.Single(SteamVR_Action_Vibration.Pulses);
    }

    [Fact]
    public void TrapsWrongHandsAndMissesCountPerHandAndReactionTimesAverage()
    {
        Load("Game");
        Connect();
        // With separated hands each target belongs to one side, and the asserts below count errors
        // and hits per hand.
        Get<Toggle>("SeparatedHands").isOn = true;
        SpawnerBehaviour spawner = Object.FindObjectsOfType<SpawnerBehaviour>().First();
        spawner.CanSpawnLeft = true;
        spawner.CanSpawnRight = false;
        // Only left spawns are allowed, so this good target is for the left hand.
        spawner.Spawn(false, 5);
        Engine.Run(0.3f);
        HitWith("LeftController");
        Engine.Run(0.6f);
        Assert.Equal(1, Variables.ResultLeft.HitNumber);

        // True as the first argument spawns a trap; hitting it brings the bad star and sound and
        // counts an error.
        spawner.Spawn(true, 5);
        Engine.Step();
        HitWith("LeftController");
        Assert.Contains(Object.FindObjectsOfType<FloatingBehaviour>(), star => star.name == "BadStar(Clone)");
        Assert.Equal("BadHit", Target().GetComponent<AudioSource>().clip.name);
        Engine.Run(0.6f);
        // Four pulses on the left hand so far, from the good hit and the trap together.
        Assert.Equal(4, SteamVR_Action_Vibration.Pulses.Count(p => p.InputSource == SteamVR_Input_Sources.LeftHand));
        Assert.Equal(1, Variables.ResultAll.ErrorNumber);

        spawner.Spawn(false, 5);
        Engine.Step();
        HitWith("RightController");
        Engine.Run(0.6f);
        // A left target hit with the right hand leaves one error on the left, none on the right
        // and a total of 2.
        Assert.Equal(1, Variables.ResultLeft.ErrorNumber);
        Assert.Equal(0, Variables.ResultRight.ErrorNumber);
        Assert.Equal(2, Variables.ResultAll.ErrorNumber);
        Assert.Equal(7, SteamVR_Action_Vibration.Pulses.Count);

        // With vibrations switched off, the next good hit adds no pulse and the count stays at 7.
        Click("Vibrations");
        spawner.CanSpawnLeft = false;
        spawner.CanSpawnRight = true;
        spawner.Spawn(false, 5);
        Engine.Run(0.5f);
        HitWith("RightController");
        Engine.Run(0.6f);
        Assert.Equal(1, Variables.ResultRight.HitNumber);
        Assert.Equal(7, SteamVR_Action_Vibration.Pulses.Count);
        // The two good hits followed waits of 0.3 s and 0.5 s, and the label shows 0.40, their
        // mean, to two decimals.
        Assert.Equal("0.40", Get<Text>("reactionTime").text);

        // With 1 in place of 5, the right-hand target goes unhit and counts as missed within 1.1
        // s; its spawner is free again 0.5 s later.
        spawner.Spawn(false, 1);
        Engine.Run(1.1f);
        Assert.Equal(new[] { 0, 1, 1 }, new[] { Variables.ResultLeft, Variables.ResultRight, Variables.ResultAll }.Select(r => r.MissedNumber));
        Assert.False(spawner.IsReadyToSpawn);
        Engine.Run(0.5f);
        Assert.True(spawner.IsReadyToSpawn);
    }
}
