using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Valve.VR;
using static SceneKit;

/// <summary>
/// The start: it does the engine's part. It registers the scenes, runs the frames, and plays one short
/// session as a practitioner and a player would: the Active preset, a 20 s time limit, Play, both
/// controllers on, Space to start; then it prints the score panel.
/// </summary>
public static class Program
{
    public static void RegisterScenes()
    {
        SceneManager.Register("Menu", MenuScene.Build);
        SceneManager.Register("Game", GameScene.Build);
    }

    public static void Main()
    {
        RegisterScenes();
        UnityEngine.Random.InitState(7);
        SceneManager.LoadScene("Menu");
        Engine.Run(0.5f);
        Click("Active");
        Click("TimeLimit");
        Get<Slider>("GameDuration").value = 20;
        Engine.Step();
        Click("Play");
        Engine.Run(0.5f);

        Get<SteamVR_Behaviour_Pose>("LeftController").Connect(1);
        Get<SteamVR_Behaviour_Pose>("RightController").Connect(2);
        Engine.Step();
        Input.Press(KeyCode.Space);
        Engine.Step();
        Input.Release(KeyCode.Space);

        var player = new Player();
        for (int frame = 0; frame < 3000 && !Objects["StartButton"].activeSelf; frame++)
        {
            player.Act();
            Engine.Step();
        }

        Console.WriteLine();
        Console.WriteLine("Session over after " + Time.time.ToString("F1") + " s of game time.");
        Console.WriteLine("                left   right  all");
        foreach (string row in new[] { "hitMushrooms", "missedMushrooms", "errors", "score" })
        {
            Console.WriteLine($"{row,-16}{Text(row + "Left"),-7}{Text(row + "Right"),-7}{Text(row + "All")}");
        }
        Console.WriteLine("reaction time " + Text("reactionTime") + " s");
        Console.WriteLine("vibration pulses " + SteamVR_Action_Vibration.Pulses.Count);
    }

    static string Text(string name)
    {
        return Get<Text>(name).text;
    }
}
