/*
 * Checks the Menu scene's settings page. A preset fills the controls, stored settings and table
 * preview, and Play loads the game. Difficulty buttons and the dropdown keep a single choice, pot
 * counts clamp to their line and hand offsets stay balanced. Switches unlock their controls, the
 * space warning tracks the lines in use, and a new tracker shows its settings.
 */
using SolviraDevelopment.Parameters;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Valve.VR;
using Xunit;
using static SceneKit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// Reads interactable through the Selectable base, so sliders, fields and toggles are checked
    /// alike.
    /// </summary>
    static bool Open(string name) => Get<Selectable>(name).interactable;

    static GameObject Warning => Objects["NotEnoughSpaceWarning"];

    [Fact]
    public void PresetFillsTheMenuAndPlayLoadsTheGame()
    {
        Load("Menu");
        // Clicking a preset writes its values into the stored settings, the panel and the table
        // preview at once.
        Click("Active");
        Assert.Equal(Difficulty.Active, Variables.Difficulty);
        Assert.Equal(150, Get<Slider>("TableAngle").value);
        Assert.Equal(4, Get<Slider>("DisappearTime").value);
        Assert.Equal("12", Get<InputField>("PotNumber2").text);
        Assert.Equal(new[] { 8, 12, 14 }, Variables.PotsPerLine);
        Assert.Equal(150, Variables.TableAngle);
        Assert.Equal(150, Get<TableBehaviour>("Table").Angle);
        Get<Slider>("Height").value = 1.2f;
        Get<Slider>("MalletStickLength").value = 80;
        Assert.Equal(1.2f, Get<TableBehaviour>("Table").Height);
        Assert.Equal(0.8f, Variables.MalletStickLength);
        // Time is stopped first so the test can show that Play sets the time scale back to 1.
        Time.timeScale = 0;
        Click("Play");
        // The scene change shows after one more frame.
        Engine.Step();
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DifficultyButtonsAndDropdownPressOneAtATime()
    {
        Load("Menu");
        Assert.True(Get<ToggleButton>("Peaceful").Pressed);
        // Dropdown index 4 picks Sporty, which presses its button and releases Peaceful; that
        // preset uses three lines and separated hands.
        Get<Dropdown>("DifficultyDropdown").value = 4;
        Assert.True(Get<ToggleButton>("Sporty").Pressed);
        Assert.False(Get<ToggleButton>("Peaceful").Pressed);
        Assert.Equal(Difficulty.Sporty, Variables.Difficulty);
        Assert.Equal(3, Variables.LinesNumber);
        Assert.True(Get<Toggle>("SeparatedHands").isOn);
        // Clicking the pressed button again releases it and leaves no preset selected.
        Click("Sporty");
        Assert.False(Get<ToggleButton>("Sporty").Pressed);
        Assert.Equal(Difficulty.None, Variables.Difficulty);
    }

    [Fact]
    public void PotCountsClampToTheirLine()
    {
        Load("Menu");
        InputField pot1 = Get<InputField>("PotNumber1"), pot3 = Get<InputField>("PotNumber3");
        pot1.text = "0";
        // Before advanced settings are opened, a 0 is stored as typed; opening them raises it to
        // 1.
        Assert.Equal(0, Variables.PotsPerLine[0]);
        Click("AdvancedSettings");
        Assert.Equal("1", pot1.text);
        pot1.text = "40";
        Assert.Equal("30", pot1.text);
        // Text that is not a number leaves the stored count at 30.
        pot1.text = "x";
        Assert.Equal(30, Variables.PotsPerLine[0]);
        pot3.text = "0";
        Assert.Equal(0, Variables.PotsPerLine[2]);
        Get<Slider>("LineNumber").value = 3;
        Assert.Equal("1", pot3.text);
        Assert.Equal(1, Variables.PotsPerLine[2]);
    }

    [Fact]
    public void HandOffsetsKeepASumOfAtLeast100()
    {
        Load("Menu");
        Get<Slider>("LeftHandOffset").value = 30;
        // Offsets keep a sum of at least 100: left 30 pushes right to 70, stored as 0.7, and the
        // table takes 0.3 as its left share.
        Assert.Equal(70, Get<Slider>("RightHandOffset").value);
        Assert.Equal(0.7f, Variables.RightHandOffset);
        Assert.Equal(0.3f, Get<TableBehaviour>("Table").LeftSpawnAnglePercentage);
        // Right 90 sums to 120 with left 30, so left keeps its value; right 20 would sum to 50, so
        // left rises to 80.
        Get<Slider>("RightHandOffset").value = 90;
        Assert.Equal(30, Get<Slider>("LeftHandOffset").value);
        Get<Slider>("RightHandOffset").value = 20;
        Assert.Equal(80, Get<Slider>("LeftHandOffset").value);
    }

    [Fact]
    public void SwitchesUnlockTheirControls()
    {
        Load("Menu");
        // Game duration stays locked until the time limit switch is on.
        Assert.False(Open("GameDuration"));
        Click("TimeLimit");
        Assert.True(Open("GameDuration") && Variables.TimeLimit);
        Click("AdvancedSettings");
        Assert.True(Open("TrapChance") && Open("TableAngle") && Open("PotNumber2"));
        Assert.False(Open("PotNumber3") || Open("LeftHandOffset"));
        Click("SeparatedHands");
        Assert.True(Open("LeftHandOffset") && Open("RightHandOffset"));
        Assert.True(Objects["SeparatedHandsLegend"].activeSelf);
        Click("AdvancedSettings");
        // Closing advanced settings locks its controls again, the offsets included.
        Assert.False(Open("TrapChance") || Open("PotNumber1") || Open("LeftHandOffset"));
    }

    [Fact]
    public void WarnsWhenALineInUseLacksSpace()
    {
        Load("Menu");
        Get<InputField>("PotNumber1").text = "20";
        Assert.True(Warning.activeSelf);
        Get<InputField>("PotNumber1").text = "10";
        Assert.False(Warning.activeSelf);
        Get<InputField>("PotNumber3").text = "30";
        Get<Slider>("LineNumber").value = 3;
        Assert.True(Warning.activeSelf);
        Get<Slider>("LineNumber").value = 2;
        Assert.False(Warning.activeSelf);
    }

    [Fact]
    public void NewTrackerShowsItsSettings()
    {
        Load("Menu");
        // Connecting a tracker in the menu opens its settings panel after one frame.
        Get<SteamVR_Behaviour_Pose>("Tracker1").Connect(1);
        Engine.Step();
        Assert.True(Objects["TrackersSettings"].activeSelf);
    }
}
