/*
 * Loads the Game scene and checks its settings panel in both directions. Stored settings fill the
 * controls and reach the table and game manager at start. Moving a control updates them, clamps
 * pot counts and keeps the hand offsets balanced. Further tests cover the mallet tilt, rotation
 * and length sliders, which persist across a reload, and the switches that swap mallets between
 * left and right pivots.
 */
using UnityEngine;
using UnityEngine.UI;
using Valve.VR;
using Xunit;
using static SceneKit;

public class GamePanelTests : EngineTest
{
    static Transform T(string name) => Objects[name].transform;

    /// <summary>
    /// Euler angles read back from a transform carry float error, so vectors are compared within
    /// 0.001 and both are printed on failure.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"{expected} != {actual}");

    [Fact]
    public void PanelShowsStoredSettingsAndAppliesThem()
    {
        // The settings are stored before the scene loads, so the asserts below show the panel and
        // scripts read them at start.
        Variables.Difficulty = Difficulty.Light;
        Variables.TableAngle = 120;
        Variables.LeftHandOffset = 0.3f;
        Variables.RightHandOffset = 0.8f;
        Variables.DisappearTime = 3;
        Variables.TrapChance = 40;
        Variables.SeparatedHands = true;
        Variables.LinesNumber = 3;
        Variables.PotsPerLine = new[] { 6, 8, 10 };
        Load("Game");
        var table = Get<TableBehaviour>("Table");
        var game = Get<GameBehaviour>("GameManager");
        // Dropdown index 1 is the entry for Difficulty.Light here.
        Assert.Equal(1, Get<Dropdown>("DifficultyDropdown").value);
        Assert.Equal(120, Get<Slider>("TableAngle").value);
        // Offsets are stored as fractions and shown as percent: 0.8 becomes 80.
        Assert.Equal(80, Get<Slider>("RightHandOffset").value);
        Assert.Equal("10", Get<InputField>("PotNumber3").text);
        Assert.Equal(120, table.Angle);
        Assert.Equal(0.3f, table.LeftSpawnAnglePercentage);
        Assert.True(table.SeparatedHands);
        Assert.Equal(3, game.DisappearTime);
        Assert.Equal(40, game.TrapChance);
        // The cap is the sum of the pots per line, 6 + 8 + 10 = 24, and the table holds the same
        // number of spawners.
        Assert.Equal(24, game.MaxSimultaneousObjects);
        Assert.Equal(24, GameObject.FindGameObjectsWithTag("Spawner").Length);

        Get<Slider>("DisappearTime").value = 7;
        Get<InputField>("PotNumber1").text = "40";
        Assert.Equal(7, game.DisappearTime);
        // 40 pots do not fit the first line, so the field is clamped back to 30 and the cap
        // becomes 30 + 8 + 10 = 48.
        Assert.Equal("30", Get<InputField>("PotNumber1").text);
        Assert.Equal(48, game.MaxSimultaneousObjects);
        // Picking the first preset overwrites the stored settings: angle 90, joined hands, one
        // line and a cap of 4.
        Get<Dropdown>("DifficultyDropdown").value = 0;
        Assert.Equal(90, table.Angle);
        Assert.False(Variables.SeparatedHands);
        Assert.Equal(1, table.SpawnerLines);
        Assert.Equal(4, game.MaxSimultaneousObjects);
    }

    [Fact]
    public void DefaultSettingsFillTheTable()
    {
        Load("Game");
        // With the default stored settings the table holds 10 spawners.
        Assert.Equal(10, GameObject.FindGameObjectsWithTag("Spawner").Length);
    }

    [Fact]
    public void PanelKeepsOffsetsAndWarnsOfFullRows()
    {
        Load("Game");
        // Lowering the right offset to 20 raises the left to 80 so the pair never sums below 100,
        // and the stored left value follows as 0.8.
        Get<Slider>("RightHandOffset").value = 20;
        Assert.Equal(80, Get<Slider>("LeftHandOffset").value);
        Assert.Equal(0.8f, Variables.LeftHandOffset);
        Get<InputField>("PotNumber2").text = "30";
        // 30 pots do not fit the second line, so the warning shows.
        Assert.True(Objects["NotEnoughSpaceWarning"].activeSelf);
        Click("AdvancedSettings");
        Get<InputField>("PotNumber1").text = "0";
        Get<InputField>("PotNumber2").text = "9";
        // With advanced settings open, a count of 0 is raised to the minimum of 1.
        Assert.Equal("1", Get<InputField>("PotNumber1").text);
        Assert.False(Objects["NotEnoughSpaceWarning"].activeSelf);
    }

    [Fact]
    public void MalletSlidersTurnAndScaleTheMallets()
    {
        Load("Game");
        Get<SteamVR_Behaviour_Pose>("LeftController").Connect(1);
        Get<Slider>("MalletTilt").value = 30;
        Get<Slider>("MalletRotation").value = 90;
        Get<Slider>("MalletStickLength").value = 80;
        Engine.Step();
        // Tilt turns each pivot about x, controller and tracker alike, while rotation turns the
        // mallet head about y.
        Near(new Vector3(30, 0, 0), T("LeftControllerPivot").localEulerAngles);
        Near(new Vector3(30, 0, 0), T("TrackerRightPivot").localEulerAngles);
        Near(new Vector3(0, 90, 0), T("LeftControllerMalletHead").localEulerAngles);
        // A stick length of 80 puts the head at 0.24 and scales the stick to 0.24.
        Near(new Vector3(0, 0.24f, 0), T("LeftControllerMalletHead").localPosition);
        Assert.Equal(0.24f, T("LeftControllerMalletStick").localScale.y, 4);
        // After the reload the slider and the stick still show 80 and 0.24, taken from the stored
        // settings.
        Load("Game");
        Get<SteamVR_Behaviour_Pose>("LeftController").Connect(1);
        Engine.Step();
        Assert.Equal(80, Get<Slider>("MalletStickLength").value);
        Assert.Equal(0.24f, T("LeftControllerMalletStick").localScale.y, 4);
    }

    [Fact]
    public void InvertTogglesSwapTheMalletsBetweenHands()
    {
        Load("Game");
        Vector3 start = T("TrackerLeftMallet").localPosition;
        // Moving the right tracker first shows that the swapped mallet keeps its local offset
        // under its new pivot, not its world position.
        T("TrackerRight").position = Vector3.right;
        Click("InvertMalletsTrackers");
        Assert.Equal(T("TrackerRightPivot"), T("TrackerLeftMallet").parent);
        Assert.Equal(T("TrackerLeftPivot"), T("TrackerRightMallet").parent);
        Near(start, T("TrackerLeftMallet").localPosition);
        Click("InvertMalletsControllers");
        Assert.Equal(T("RightControllerPivot"), T("LeftControllerSeparatedMallet").parent);
        Assert.Equal(T("LeftControllerPivot"), T("RightControllerSeparatedMallet").parent);
        // A second click on the trackers' switch puts the left mallet back on the left pivot.
        Click("InvertMalletsTrackers");
        Assert.Equal(T("TrackerLeftPivot"), T("TrackerLeftMallet").parent);
    }
}
