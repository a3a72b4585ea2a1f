/*
 * Checks the keyboard shortcuts in the Game scene and the key listener itself. Key presses and
 * releases a key with a frame for each, so every shortcut sees a full press. The tests read back
 * the session state, difficulty presets, slider steps and toggles, then count how a mapping fires
 * on hold, press and release.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static SceneKit;

public class KeyboardTests : EngineTest
{
    /// <summary>
    /// Press and release each get their own frame, so key-down and key-up are never seen in the
    /// same frame.
    /// </summary>
    static void Key(KeyCode key, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Input.Press(key);
            Engine.Step();
            Input.Release(key);
            Engine.Step();
        }
    }

    [Fact]
    public void SpaceStartsAndPausesTheSession()
    {
        Load("Game");
        Key(KeyCode.Space);
        Assert.True(Get<GameBehaviour>("GameManager").GameRunning);
        Assert.True(Objects["PauseButton"].activeSelf && !Objects["StartButton"].activeSelf);
        Key(KeyCode.Space);
        Assert.False(Get<GameBehaviour>("GameManager").GameRunning);
        Assert.True(Objects["StartButton"].activeSelf && !Objects["PauseButton"].activeSelf);
    }

    [Fact]
    public void DifficultyKeysStayWithinThePresets()
    {
        Load("Game");
        Dropdown dropdown = Get<Dropdown>("DifficultyDropdown");
        // PageDown at the lowest preset stays at 0, and six PageUps stop at the highest, 4.
        Key(KeyCode.PageDown);
        Assert.Equal(0, dropdown.value);
        Key(KeyCode.PageUp, 6);
        Assert.Equal(4, dropdown.value);
        Key(KeyCode.PageDown);
        Assert.Equal(3, dropdown.value);
        // Stepping down to preset 3 also sets its three lines.
        Assert.Equal(3, Variables.LinesNumber);
    }

    [Fact]
    public void SliderKeysStepAFifthOfTheRangeUpToItsEnds()
    {
        Load("Game");
        // One E press raises RadiusMin by a fifth of the slider's range, to 0.43, and the table
        // follows.
        Key(KeyCode.E);
        Assert.Equal(0.43f, Get<Slider>("RadiusMin").value, 4);
        Assert.Equal(0.43f, Get<TableBehaviour>("Table").RadiusMin, 4);
        // Thirteen more presses stop at the slider's top, 0.8, instead of passing it.
        Key(KeyCode.E, 13);
        Assert.Equal(0.8f, Get<Slider>("RadiusMin").value, 4);
        // Eleven DownArrow presses bring Height to its floor of 0.5, and the stored setting
        // follows.
        Key(KeyCode.DownArrow, 11);
        Assert.Equal(0.5f, Get<Slider>("Height").value, 4);
        Assert.Equal(0.5f, Variables.Height, 4);
    }

    [Fact]
    public void HAndVFlipTheirToggles()
    {
        Load("Game");
        // H turns separated hands on and V turns vibrations off, each flipping both the toggle and
        // the stored setting.
        Key(KeyCode.H);
        Key(KeyCode.V);
        Assert.True(Variables.SeparatedHands && Get<Toggle>("SeparatedHands").isOn);
        Assert.False(Variables.Vibrations || Get<Toggle>("Vibrations").isOn);
    }

    [Fact]
    public void MappingsFireOnHoldPressAndRelease()
    {
        var counts = new int[3];
        var listener = new GameObject("Keys").AddComponent<KeyboardListener>();
        for (int i = 0; i < 3; i++)
        {
            // Copies the loop index so each listener counts its own mode; capturing i would see
            // its final value, 3.
            int mode = i;
            var mapping = new KeyboardListener.KeyMapping { key = KeyCode.K, KeyActivation = (KeyboardListener.KeyActivation)i, Event = new UnityEvent() };
            mapping.Event.AddListener(() => counts[mode]++);
            listener.KeyMappings.Add(mapping);
        }
        Engine.Step();
        Input.Press(KeyCode.K);
        Engine.Run(0.1f);
        // Mode 0 fires on every frame the key is held, five here; mode 1 fires once on press and
        // mode 2 not yet.
        Assert.Equal("5 1 0", string.Join(" ", counts));
        Input.Release(KeyCode.K);
        Engine.Run(0.1f);
        // Releasing fires mode 2 once and stops mode 0.
        Assert.Equal("5 1 1", string.Join(" ", counts));
    }
}
