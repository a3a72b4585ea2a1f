using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Valve.VR;
using Xunit;

// The engine stand-in keeps one scene, one clock and one input state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, the stored settings at their defaults and a seeded random draw,
/// and fails if a script threw during its frames (the engine logs such exceptions, as Unity does).
/// </summary>
public abstract class EngineTest : IDisposable
{
    static readonly (PropertyInfo property, object value)[] Defaults =
        typeof(Variables).GetProperties().Where(p => p.CanWrite).Select(p => (p, Copy(p.GetValue(null)))).ToArray();

    static object Copy(object value) => value is int[] pots ? pots.Clone() : value is Result ? new Result() : value;

    protected EngineTest()
    {
        Program.RegisterScenes();
        Engine.Reset();
        foreach (var (property, value) in Defaults)
        {
            property.SetValue(null, Copy(value));
        }
        SteamVR_Action_Vibration.Pulses.Clear();
        UnityEngine.Random.InitState(1);
    }

    /// <summary>Loads a scene as the engine does, then runs its first frame (Start, Update).</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
        Engine.Step();
    }

    protected static T Get<T>(string name) => SceneKit.Get<T>(name);

    /// <summary>What the action prints to the console (Debug.Log, Application.OpenURL, the start).</summary>
    protected static string Printed(Action action)
    {
        var output = new System.IO.StringWriter();
        System.IO.TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
    }
}
