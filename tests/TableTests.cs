/*
 * Reduces generated table meshes and object positions to rounded radius, height and angle strings,
 * then checks them after the controls change. The checks cover the table parts' rings and angle
 * spans, the marker and spawner rows, and the full-ring case with its per-row overflow flags and
 * warning. They also cover the spawn arcs with each spawner's hand flags, and
 * Utilities.DeleteVerticesRange on a small mesh.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneKit;

public class TableTests : EngineTest
{
    /// <summary>
    /// Gives the horizontal distance from the vertical axis and the height, both to two decimals:
    /// (0.3, 1.1, 0.4) gives "0.50/1.10".
    /// </summary>
    static string Ring(Vector3 v) => $"{Mathf.Sqrt(v.x * v.x + v.z * v.z):F2}/{v.y:F2}";

    /// <summary>
    /// Gives the angle around the vertical axis in whole degrees: (0, y, 1) gives 90. Atan2 keeps
    /// results within -180..180, so 190° shows as -170.
    /// </summary>
    static double Deg(Vector3 v) => System.Math.Round(System.Math.Atan2(v.z, v.x) * 180 / System.Math.PI);

    // The rings (radius/height) a part's vertices lie on, and the angles they span.
    static string Shape(string part)
    {
        Mesh mesh = Get<MeshFilter>(part).mesh;
        Vector3[] v = mesh.vertices;
        // The string ends with the smallest and largest vertex angle and the triangle count, which
        // is the index count divided by three.
        return string.Join(" ", v.Select(Ring).Distinct().OrderBy(s => s)) + $" {v.Min(Deg)}..{v.Max(Deg)} {mesh.triangles.Length / 3}";
    }

    static string Spots(IEnumerable<Vector3> points) => string.Join(" ", points.Select(v => Ring(v) + "@" + Deg(v)).OrderBy(s => s));

    static Vector3[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag).Select(g => g.transform.position).ToArray();

    [Fact]
    public void ControlsReshapeTheTableAndItsSpawnerRows()
    {
        Load("Game");
        Get<Slider>("TableAngle").value = 120;
        Get<Slider>("RadiusMin").value = 0.6f;
        Get<Slider>("Depth").value = 0.3f;
        Get<Slider>("Height").value = 1.2f;
        Get<InputField>("PotNumber1").text = "4";
        Get<InputField>("PotNumber2").text = "3";
        Engine.Step();

        Mesh top = Get<MeshFilter>("TableFloors").mesh;
        Assert.Equal("0.40/1.10 0.40/1.20 1.10/1.10 1.10/1.20 20..160 76", Shape("TableFloors"));
        Assert.Equal("0.40/1.10 0.40/1.20 20..160 38", Shape("TableWallNear"));
        Assert.Equal("1.10/1.10 1.10/1.20 20..160 38", Shape("TableWallFar"));
        Assert.Equal("0.40/1.10 0.40/1.20 1.10/1.10 1.10/1.20 20..20 2", Shape("TableSide1"));
        Assert.Equal("0.40/1.10 0.40/1.20 1.10/1.10 1.10/1.20 160..160 2", Shape("TableSide2"));
        Assert.Equal("0.60/1.10@136 0.60/1.10@44 0.60/1.10@90 0.90/1.10@141 0.90/1.10@39 0.90/1.10@90", Spots(Objects["Table"].GetComponentsInChildren<Transform>().Where(t => t.CompareTag("DeleteOnRegeneration")).Select(t => t.position)));
        // The table's single MeshCollider uses the same floor mesh checked above.
        Assert.Same(top, Assert.Single(Objects["Table"].GetComponents<MeshCollider>()).sharedMesh);
        // The four pots on the 0.60 row sit 40° apart, from 30 to 150. The three on the 0.90 row
        // sit at 50, 90 and 130.
        Assert.Equal("0.60/1.20@110 0.60/1.20@150 0.60/1.20@30 0.60/1.20@70 0.90/1.20@130 0.90/1.20@50 0.90/1.20@90", Spots(Tagged("Spawner")));
    }

    [Fact]
    public void AFullRingSpacesItsRowsAndAFullRowIsFlagged()
    {
        Load("Game");
        Get<Slider>("TableAngle").value = 360;
        Get<InputField>("PotNumber1").text = "30";
        Engine.Step();

        // With the full 360°, the marker pairs sit 120° apart at -90, 30 and 150.
        Assert.Equal("0.40/0.90@-90 0.40/0.90@150 0.40/0.90@30 0.80/0.90@-90 0.80/0.90@150 0.80/0.90@30", Spots(Tagged("DeleteOnRegeneration")));
        // Row 0 holds 25 of the 30 pots; no two spawners meet where the ring closes.
        string[] spawners = Tagged("Spawner").Select(v => Ring(v) + "@" + Deg(v)).ToArray();
        Assert.Equal(30, spawners.Distinct().Count());
        Assert.Contains("0.40/1.00@-83", spawners);
        Assert.Contains("0.80/1.00@-54", spawners);
        Assert.False(Get<TableBehaviour>("Table").SpawnerNumberRespect[0]);
        Assert.True(Objects["NotEnoughSpaceWarning"].activeSelf);

        // At 25 the row fits, and both its flag and the warning update without another step.
        Get<InputField>("PotNumber1").text = "25";
        Assert.True(Get<TableBehaviour>("Table").SpawnerNumberRespect[0]);
        Assert.False(Objects["NotEnoughSpaceWarning"].activeSelf);

        var table = Get<TableBehaviour>("Table");
        // Setting the table directly with four lines gives one flag per line, and only the 30-pot
        // row overflows.
        table.PotsPerLine = new[] { 30, 1, 1, 1 };
        table.SpawnerLines = 4;
        Assert.Equal(new[] { false, true, true, true }, table.SpawnerNumberRespect);
    }

    [Fact]
    public void HandOffsetsFlagSpawnersAndSeparatedHandsShowTheArcs()
    {
        Load("Game");
        Assert.False(Objects["SpawnArcs"].activeSelf);
        Get<InputField>("PotNumber1").text = "6";
        Get<Toggle>("SeparatedHands").isOn = true;
        Get<Slider>("LeftHandOffset").value = 30;
        Engine.Step();

        Assert.True(Objects["SpawnArcs"].activeSelf);
        Assert.Equal("1.00/0.00 1.20/0.00 0..54 16", Shape("SpawnArcLeft"));
        Assert.Equal("1.20/0.00 1.40/0.00 0..126 40", Shape("SpawnArcRight"));
        string Flags() => string.Join(" ", Object.FindObjectsOfType<SpawnerBehaviour>()
            .OrderBy(s => Deg(s.transform.position)).Select(s => Deg(s.transform.position) + (s.CanSpawnLeft ? "L" : "") + (s.CanSpawnRight ? "R" : "")));
        // The spawners span 0 to 180°. With LeftHandOffset 30, the left arc covers the last 54°
        // (126 to 180, where 180 shows as -180) and the right arc the first 126°, so the spawner
        // at 126 gets both flags.
        Assert.Equal("-180L 0R 18R 36R 54R 72R 90R 108R 126LR 144L 162L", Flags());
        // Wider than 180°: the table spans -10..190°, the left arc its last 80 %, the right its first 70 %.
        Get<Slider>("TableAngle").value = 200;
        Get<Slider>("LeftHandOffset").value = 80;
        Engine.Step();
        // The left arc covers 30..190 and the right arc -10..130, so the spawners from 30 to 130
        // carry both flags.
        Assert.Equal("-170L -10R 10R 30LR 50LR 70LR 90LR 110LR 130LR 150L 170L", Flags());
        Get<Toggle>("SeparatedHands").isOn = false;
        Assert.False(Objects["SpawnArcs"].activeSelf);
    }

    [Fact]
    public void DeletingVerticesDropsTheirTrianglesAndLowersTheIndicesAbove()
    {
        var vertices = Enumerable.Range(0, 6).Select(i => Vector3.one * i).ToList();
        var normals = vertices.ToList();
        var uvs = vertices.Select(v => new Vector2(v.x, 0)).ToList();
        var triangles = new List<int> { 0, 1, 3, 0, 4, 5, 2, 4, 3, 5, 4, 0 };
        // Removes vertices 1 and 2. The triangles (0,1,3) and (2,4,3) use them and are dropped,
        // and indices 3, 4 and 5 each drop by two, so (0,4,5) becomes (0,2,3) and (5,4,0) becomes
        // (3,2,0).
        Utilities.DeleteVerticesRange(ref vertices, ref normals, ref uvs, ref triangles, 1, 2);

        Assert.Equal(new[] { 0f, 3, 4, 5 }, vertices.Select(v => v.x));
        Assert.Equal(new[] { 0f, 3, 4, 5 }, normals.Select(v => v.x));
        Assert.Equal(new[] { 0f, 3, 4, 5 }, uvs.Select(v => v.x));
        Assert.Equal(new[] { 0, 2, 3, 3, 2, 0 }, triangles);
    }
}
