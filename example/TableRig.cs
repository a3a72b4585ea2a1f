/*
 * Builds one table: a "Table" object with five mesh parts, a "SpawnArcs" child whose two arcs are
 * joined by a DoubleProceduralArc, and a TableBehaviour given, keyed by field name, those parts,
 * the prefabs' spawner and foot, the arcs, SpawnerDiameter and the given global spawner.
 */
using UnityEngine;
using static SceneKit;

/// <summary>The procedural table as both scenes hold it: its parts, its spawn arcs and its prefabs.</summary>
public static class TableRig
{
    /// <summary>The spawner diameter at which the difficulty presets' pot counts fit their rows.</summary>
    public const float SpawnerDiameter = 0.1f;

    public static TableBehaviour Build(Prefabs prefabs, GameBehaviour globalSpawner)
    {
        GameObject table = Make("Table");
        GameObject arcs = Make("SpawnArcs", table.transform);
        // The arcs are built first so the finished DoubleProceduralArc can be handed to the
        // TableBehaviour below.
        DoubleProceduralArc doubleArc = Add<DoubleProceduralArc>(arcs,
            ("_arc1", Arc("SpawnArcLeft", arcs.transform)), ("_arc2", Arc("SpawnArcRight", arcs.transform)));
        return Add<TableBehaviour>(table,
            ("_tableWallNear", Part("TableWallNear", table.transform)), ("_tableWallFar", Part("TableWallFar", table.transform)),
            ("_tableSide1", Part("TableSide1", table.transform)), ("_tableSide2", Part("TableSide2", table.transform)),
            ("_tableFloors", Part("TableFloors", table.transform)), ("_spawnerPrefab", prefabs.Spawner),
            ("_tableFootPrefab", prefabs.TableFoot), ("_spawnArcs", doubleArc), ("_spawnerDiameter", SpawnerDiameter),
            ("GlobalSpawner", globalSpawner));
    }

    static GameObject Part(string name, Transform table)
    {
        GameObject part = Make(name, table);
        Add<MeshFilter>(part);
        // Each part gets its own new Material, so no two parts share one.
        Add<MeshRenderer>(part).sharedMaterial = new Material();
        return part;
    }

    static ProceduralArc Arc(string name, Transform arcs)
    {
        // An arc is an ordinary part, parented under SpawnArcs, that also carries a ProceduralArc.
        return Add<ProceduralArc>(Part(name, arcs));
    }
}
