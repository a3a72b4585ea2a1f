/*
 * Drives the Game scene through tracked-device connects and disconnects. It checks which mallets
 * and hand signs show, and that the separated-hands toggle swaps the two sets. It also checks that
 * a new tracker raises the detection event and opens its settings, and that the stick-length
 * slider sizes the tracker mallet.
 */
using UnityEngine;
using UnityEngine.UI;
using SolviraDevelopment.TrackerManager;
using Valve.VR;
using Xunit;
using static SceneKit;

public class DeviceTests : EngineTest
{
    /// <summary>
    /// Reads activeInHierarchy, so an object counts as hidden when any parent is inactive, not only
    /// when it is switched off itself.
    /// </summary>
    static bool[] Shown(params string[] names) => System.Array.ConvertAll(names, name => Objects[name].activeInHierarchy);

    static readonly string[] Joined = { "LeftControllerMallet", "RightControllerMallet", "ScoreAnyHandSign" };
    static readonly string[] Separated = { "LeftControllerSeparatedMallet", "TrackerRightMallet", "ScoreLeftHandSign", "ScoreRightHandSign" };

    [Fact]
    public void DevicesAndSeparatedHandsShowTheirMalletsAndSigns()
    {
        Load("Game");
        // The pivot stays off until its controller connects; the disconnect below switches it off
        // again without a frame step.
        Assert.False(Objects["LeftControllerPivot"].activeSelf);
        Get<SteamVR_Behaviour_Pose>("LeftController").Connect(1);
        Get<SteamVR_Behaviour_Pose>("RightController").Connect(2);
        Engine.Step();
        Assert.Equal(new[] { true, true, true }, Shown(Joined));
        Assert.Equal(new[] { false, false, false, false }, Shown(Separated));

        Get<Toggle>("SeparatedHands").isOn = true;
        // In separated mode the any-hand score sign stays on; only the two joined mallets go.
        Assert.Equal(new[] { false, false, true }, Shown(Joined));
        Assert.Equal(new[] { true, true, true, true }, Shown(Separated));
        Get<SteamVR_Behaviour_Pose>("LeftController").Disconnect();
        Assert.False(Objects["LeftControllerPivot"].activeSelf);

        int detected = 0;
        // The listener is added before the tracker connects, so the single detection within the
        // next 0.1 s is counted.
        Get<TrackersManager>("TrackersManager").newTrackerWasDetected.AddListener(() => detected++);
        Get<SteamVR_Behaviour_Pose>("TrackerLeft").Connect(3);
        Engine.Run(0.1f);
        Assert.Equal(1, detected);
        Assert.True(Objects["TrackersSettings"].activeSelf);

        Get<Slider>("MalletStickLength").value = 50;
        Engine.Step();
        // Stick scale and head height come out equal, 0.15 for a slider value of 50, compared to
        // four decimal places.
        Assert.Equal(0.15f, Objects["TrackerRightMalletStick"].transform.localScale.y, 4);
        Assert.Equal(0.15f, Objects["TrackerRightMalletHead"].transform.localPosition.y, 4);
    }
}
