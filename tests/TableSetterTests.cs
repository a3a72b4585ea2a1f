/*
 * Wires a TableSetter, through TableSetterTestBindings, to sliders, a toggle, pot fields and a
 * warning image built here. It then checks that moving each control updates the scene's
 * TableBehaviour at once, and that the warning image turns on for rejected pot counts.
 */
using SolviraDevelopment.Parameters;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneKit;

public class TableSetterTests : EngineTest
{
    [Fact]
    public void TestControlsReshapeTheTableAndWarnOfRejectedPots()
    {
        Load("Game");
        Get<InputField>("PotNumber1").text = "4";
        var table = Get<TableBehaviour>("Table");
        Transform ui = Make("Bindings").transform;
        // These local helpers make controls under the Bindings object with no-op callbacks, and
        // every pot field starts at "5".
        SliderBlockV2 S(string name, float min, float max, float value) => Slider(name, ui, min, max, value, _ => { });
        InputField F(string name) => Field(name, ui, "5", _ => { });
        GameObject warning = Make("PotsWarning", ui);
        // Each pair names a field of TableSetterTestBindings and the object placed in it.
        Add<TableSetterTestBindings>(ui.gameObject, ("_tableSetter", Add<TableSetter>(ui.gameObject)),
            ("_tableAngle", S("TAngle", 30, 360, 180)), ("_distanceFromTheTable", S("TRadius", 0.2f, 0.8f, 0.4f)),
            ("_tableDepth", S("TDepth", 0.2f, 0.8f, 0.4f)), ("_tableHeight", S("THeight", 0.5f, 1.5f, 1)),
            ("_separatedHands", Toggle("TSeparated", ui, false, _ => { })),
            ("_offsetLeftHand", S("TLeft", 0, 100, 50)), ("_offsetRightHand", S("TRight", 0, 100, 50)),
            ("_linesNumber", S("TLines", 1, 3, 2)),
            ("_potsLine1", F("TPots1")), ("_potsLine2", F("TPots2")), ("_potsLine3", F("TPots3")),
            ("_potsWarning", Add<Image>(warning)));
        Engine.Step();

        Get<Slider>("TAngle").value = 120;
        Get<Slider>("TRadius").value = 0.5f;
        Get<Slider>("TDepth").value = 0.3f;
        Get<Slider>("THeight").value = 1.2f;
        Click("TSeparated");
        Get<Slider>("TLeft").value = 30;
        Get<Slider>("TRight").value = 70;
        Get<Slider>("TLines").value = 3;
        Assert.Equal(120, table.Angle);
        Assert.Equal(0.5f, table.RadiusMin);
        Assert.Equal(0.3f, table.Depth, 4);
        Assert.Equal(1.2f, table.Height);
        Assert.True(table.SeparatedHands && Objects["SpawnArcs"].activeSelf);
        // Offsets on the 0 to 100 sliders arrive as fractions: 30 becomes 0.3 and 70 becomes 0.7.
        Assert.Equal(0.3f, table.LeftSpawnAnglePercentage);
        Assert.Equal(0.7f, table.RightSpawnAnglePercentage);
        Assert.Equal(3, table.SpawnerLines);

        // The warning follows each new entry: "0" and "30" turn it on, "3" and "4" turn it off,
        // and the non-numeric "x" turns it on again.
        Get<InputField>("TPots1").text = "0";
        Assert.True(warning.activeSelf);
        Get<InputField>("TPots1").text = "3";
        Assert.False(warning.activeSelf);
        Get<InputField>("TPots3").text = "30";
        Assert.True(warning.activeSelf);
        Get<Slider>("TLines").value = 2;
        Get<InputField>("TPots3").text = "4";
        Assert.False(warning.activeSelf);
        Get<Slider>("TLines").value = 3;
        Get<InputField>("TPots2").text = "x";
        Assert.True(warning.activeSelf);
        Engine.Step();
        Assert.Equal(12, GameObject.FindGameObjectsWithTag("Spawner").Length);
        Assert.Equal(new[] { 4, 5, 5 }, Variables.PotsPerLine);
    }
}
