/*
 * Builds a curved table shaped as a sector of a ring around this object's origin, centred on +Z,
 * and places spawner objects on concentric arcs over it. Property setters store a value and
 * rebuild what depends on it: geometry settings call GenerateMesh and then GenerateSpawners,
 * spawner settings call GenerateSpawners only, and the spawn percentages call UpdateSpawnArcs
 * only. GenerateMesh makes a two-faced slab, derives the near wall, far wall and two end sides
 * from its combined vertex list (whose row layout Indices describes), and replaces the feet and
 * the mesh collider. GenerateSpawners replaces the tagged spawners, hands them to GlobalSpawner
 * and refreshes the spawn arcs and each spawner's left and right flags. Awake records the starting
 * dimensions and material tiling that later wall and side materials are scaled against, then
 * performs the first build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TableBehaviour : MonoBehaviour
{
    /// <summary>
    /// Raised from GetPositionsOnArc once per arc on every spawner rebuild, each time with the
    /// whole flag array after that arc's entry has been written.
    /// </summary>
    [SerializeField] public UnityEventBoolArray SpawnerNumberRespectChanged;

    #region prefabs
    [Header("Prefabs")]
    [SerializeField] private GameObject _tableWallNear;
    [SerializeField] private GameObject _tableWallFar;
    [SerializeField] private GameObject _tableSide1;
    [SerializeField] private GameObject _tableSide2;
    [SerializeField] private GameObject _tableFloors;
    /// <summary>
    /// Instantiated once per spawner position as a child of this object; old instances are found by
    /// the "Spawner" tag, so only instances carrying that tag are cleared on rebuild.
    /// </summary>
    [SerializeField] private GameObject _spawnerPrefab;
    /// <summary>
    /// Feet are removed on rebuild only if they carry the "DeleteOnRegeneration" tag, since
    /// CleanObjectsToRegenerate selects by that tag.
    /// </summary>
    [SerializeField] private GameObject _tableFootPrefab;
    /// <summary>
    /// Shown or hidden by SeparatedHands; its angles and radii are set in UpdateSpawnArcs.
    /// </summary>
    [SerializeField] private DoubleProceduralArc _spawnArcs;
    /// <summary>
    /// Arc length taken by one spawner, in the same units as the radii; it caps the spawner count
    /// per arc and decides the spacing mode in GetPositionsOnArc.
    /// </summary>
    [SerializeField] private float _spawnerDiameter;
    #endregion

    #region properties
    [Header("Properties")]
    [SerializeField] private GameBehaviour GlobalSpawner;

    /// <summary>
    /// Playable span in degrees, centred on +Z; the table itself is widened beyond it by
    /// _tableAngleOffset at each end.
    /// </summary>
    private float _angle = 180f;

    private const int _verticesNumberFor360 = 60;
    /// <summary>
    /// Vertices per arc row, derived from Angle by UpdateVerticesNumber; Angle 180 gives 30, and
    /// the minimum is 5.
    /// </summary>
    private int _verticesNumber = 30;

    /// <summary>
    /// Table-edge radii: the playable radii pushed out by _distToTableEdge on both sides, with the
    /// inner one kept at 0 or more.
    /// </summary>
    private float _radiusTableMin;
    private float _radiusTableMax;

    /// <summary>
    /// Playable radii between which spawner arcs and feet are placed; Depth is their difference.
    /// </summary>
    private float _radiusMin = 0.4f;
    private float _radiusMax = 0.8f;

    /// <summary>
    /// Static, so the same margin applies to every table instance.
    /// </summary>
    private static float _distToTableEdge = 0.2f;

    /// <summary>
    /// Vertical gap between the upper face at _height and the lower face of the slab.
    /// </summary>
    private const float _tableThickness = 0.1f;
    private const float _tableAngleOffset = 10f;

    /// <summary>
    /// Number of spawner arcs; GenerateSpawners loops while i &lt; this value, so a fractional 2.5
    /// gives 3 arcs, and PotsPerLine needs an entry for each.
    /// </summary>
    private float _spawnerLines = 2f;

    private float _height = 1f;

    /// <summary>
    /// Read only by GenerateTableFeet; its setter regenerates spawners alone, so the feet pick up a
    /// new value at the next mesh rebuild.
    /// </summary>
    private float _spawnerInAMeter = 3f;

    /// <summary>
    /// Fractions of Angle covered by the left arc from the min-angle end and the right arc from the
    /// max-angle end.
    /// </summary>
    private float _leftSpawnAnglePercentage = 0.5f;
    private float _rightSpawnAnglePercentage = 0.5f;

    private bool _separatedHands = true;
    public bool SeparatedHands
    {
        get => _separatedHands;
        set
        {
            if (_separatedHands == value)
                return;

            _separatedHands = value;

            // Hiding the arcs when hands are not separated; the forced update rebuilds them
            // because UpdateSpawnArcs otherwise only sets parameters.
            _spawnArcs.gameObject.SetActive(_separatedHands);

            UpdateSpawnArcs(true);
        }
    }

    /// <summary>
    /// Each pair holds a dimension captured in Awake and the material tiling seen then; walls and
    /// sides later set tiling to current dimension / captured dimension × captured tiling, so
    /// texture density stays constant, while Y keeps the captured tiling.
    /// </summary>
    private UVTiling _floorUVTilingX;
    private UVTiling _floorUVTilingY;

    private UVTiling _nearWallUVTilingX;
    private UVTiling _nearWallUVTilingY;

    private UVTiling _farWallUVTilingX;
    private UVTiling _farWallUVTilingY;

    private UVTiling _sideUVTilingX;
    private UVTiling _sideUVTilingY;
    #endregion

    #region accessors
    public float Angle
    {
        set
        {
            if (value == _angle)
                return;

            _angle = value;

            // Vertex count must be refreshed before GenerateMesh, which sizes its rows and Indices
            // from it.
            UpdateVerticesNumber();
            GenerateMesh();
            GenerateSpawners();
        }
        get => _angle;
    }
    public int VerticesNumber => _verticesNumber;

    public float SpawnerInAMeter
    {
        set
        {
            // No equality check, so every assignment rebuilds the spawners.
            _spawnerInAMeter = value;
            GenerateSpawners();
        }
        get => _spawnerInAMeter;
    }

    public float Height
    {
        set
        {
            _height = value;
            GenerateMesh();
            GenerateSpawners();
        }
        get => _height;
    }

    public float RadiusMin
    {
        set
        {
            // The check runs on the unclamped value, so assigning a value below 0.05 again still
            // rebuilds.
            if (value == _radiusMin)
                return;

            if (value < 0.05f)
            {
                Debug.LogWarning("Radius min has been set to a very little value.");
                value = 0.05f;
            }

            // Depth is read before _radiusMin changes so the depth is kept: with min 0.4 and max
            // 0.8 (depth 0.4), setting 0.6 gives max 1.0, table radii 0.4 and 1.2.
            float depth = Depth;

            _radiusMin = value;
            _radiusMax = depth + _radiusMin;

            _radiusTableMin = Mathf.Max(0f, _radiusMin - _distToTableEdge);
            _radiusTableMax = Mathf.Max(0f, _radiusMax + _distToTableEdge);

            GenerateMesh();
            GenerateSpawners();
        }
        get => _radiusMin;
    }

    public float Depth
    {
        set
        {
            if (Depth == value)
                return;

            // Only the outer radii move: with min 0.4 and depth 0.5, max becomes 0.9 and the
            // table's outer edge 1.1.
            _radiusMax = value + _radiusMin;
            _radiusTableMax = _radiusMax + _distToTableEdge;
            GenerateMesh();
            GenerateSpawners();
        }
        get => _radiusMax - _radiusMin;
    }

    public float SpawnerLines
    {
        set
        {
            if (_spawnerLines == value)
                return;

            _spawnerLines = value;
            GenerateSpawners();
        }
        get => _spawnerLines;
    }

    public float LeftSpawnAnglePercentage
    {
        get => _leftSpawnAnglePercentage;
        set
        {
            if (_leftSpawnAnglePercentage == value)
                return;

            _leftSpawnAnglePercentage = value;

            UpdateSpawnArcs();
        }
    }

    public float RightSpawnAnglePercentage
    {
        get => _rightSpawnAnglePercentage;
        set
        {
            if (_rightSpawnAnglePercentage == value)
                return;

            _rightSpawnAnglePercentage = value;

            UpdateSpawnArcs();
        }
    }

    public int[] PotsPerLine
    {
        get => _potsPerLine;
        set
        {
            _potsPerLine = value;

            GenerateSpawners();
        }
    }

    /// <summary>
    /// ToArray returns a new array, so callers cannot alter the stored flags.
    /// </summary>
    public bool[] SpawnerNumberRespect => _spawnerNumberRespect.ToArray();
    #endregion

    private void Awake()
    {
        // The inner table radius is clamped at 0; with the defaults the table radii are 0.2 and
        // 1.0.
        _radiusTableMin = Mathf.Max(0f, RadiusMin - _distToTableEdge);
        _radiusTableMax = _radiusMax + _distToTableEdge;

        // These reference values must be set before the first GenerateMesh, because the walls and
        // sides divide by them.
        _floorUVTilingX.refValue = Angle;
        _floorUVTilingX.tiling = _tableFloors.GetComponent<MeshRenderer>().material.mainTextureScale.x;
        _floorUVTilingY.refValue = _radiusTableMax - _radiusTableMin;
        _floorUVTilingY.tiling = _tableFloors.GetComponent<MeshRenderer>().material.mainTextureScale.y;

        // Wall references use degrees × radius, which is proportional to arc length;
        // GenerateNearWall and GenerateFarWall use the same product, so the ratio equals the
        // arc-length ratio.
        _nearWallUVTilingX.refValue = Angle * _radiusTableMin;
        _nearWallUVTilingX.tiling = _tableWallNear.GetComponent<MeshRenderer>().material.mainTextureScale.x;
        _nearWallUVTilingY.refValue = Height;
        _nearWallUVTilingY.tiling = _tableWallNear.GetComponent<MeshRenderer>().material.mainTextureScale.y;

        _farWallUVTilingX.refValue = Angle * _radiusTableMax;
        _farWallUVTilingX.tiling = _tableWallFar.GetComponent<MeshRenderer>().material.mainTextureScale.x;
        _farWallUVTilingY.refValue = Height;
        _farWallUVTilingY.tiling = _tableWallFar.GetComponent<MeshRenderer>().material.mainTextureScale.y;

        _sideUVTilingX.refValue = _radiusTableMax - _radiusTableMin;
        _sideUVTilingX.tiling = _tableSide1.GetComponent<MeshRenderer>().material.mainTextureScale.x;
        _sideUVTilingY.refValue = Height;
        _sideUVTilingY.tiling = _tableSide1.GetComponent<MeshRenderer>().material.mainTextureScale.y;

        UpdateVerticesNumber();
        GenerateMesh();
        GenerateSpawners();
    }

    #region helpers
    private float _tableAngleMin
    {
        get
        {
            // When the span is within 20° of a full turn, the two 10° margins would meet or
            // overlap, so the table becomes a full ring from 90° to 450°; otherwise Angle 180
            // gives a table from -10° to 190°.
            if(360 - Angle <= 20f)
                return ComputeAngle(0);
            else
                return ComputeMinAngle() - _tableAngleOffset;
        }
    }
    private float _tableAngleMax
    {
        get
        {
            if (360 - Angle <= 20f)
                return ComputeAngle(360);
            else
                return ComputeMaxAngle() + _tableAngleOffset;
        }
    }

    private float ComputeMinAngle()
    {
        return ComputeAngle(-Angle / 2);
    }
    private float ComputeMaxAngle()
    {
        return ComputeAngle(Angle / 2);
    }
    /// <summary>
    /// Adds 90° because positions use cos for x and sin for z, so 90° points along +Z and the span
    /// is centred there.
    /// </summary>
    private float ComputeAngle(float angle)
    {
        return angle + 90;
    }

    /// <summary>
    /// Clone copies each array into a new one, so GenerateMesh can offset the clone's vertices and
    /// indices without touching the original.
    /// </summary>
    private struct MeshData : ICloneable
    {
        public Vector3[] Vertices;
        public Vector3[] Normals;
        public Vector2[] Uvs;
        public int[] TriangleIndices;

        public object Clone()
        {
            MeshData cloned = new MeshData();

            cloned.Vertices = new Vector3[Vertices.Length];
            Array.Copy(Vertices, cloned.Vertices, Vertices.Length);

            cloned.Normals = new Vector3[Normals.Length];
            Array.Copy(Normals, cloned.Normals, Normals.Length);

            cloned.Uvs = new Vector2[Uvs.Length];
            Array.Copy(Uvs, cloned.Uvs, Uvs.Length);

            cloned.TriangleIndices = new int[TriangleIndices.Length];
            Array.Copy(TriangleIndices, cloned.TriangleIndices, TriangleIndices.Length);
            
            return cloned;
        }
    }

    /// <summary>
    /// Row layout of the combined vertex list built in GenerateMesh, in four rows of
    /// verticesNumber: near bottom, far bottom, near top, far top; for 30 vertices the ranges are
    /// 0–29, 30–59, 60–89 and 90–119.
    /// </summary>
    private struct Indices
    {
        public int nearBottomFirst;
        public int farBottomFirst;
        public int nearTopFirst;
        public int farTopFirst;

        public int nearBottomLast;
        public int farBottomLast;
        public int nearTopLast;
        public int farTopLast;

        public Indices (int verticesNumber)
        {
            nearBottomFirst = 0;
            farBottomFirst = verticesNumber;
            nearTopFirst = farBottomFirst+ verticesNumber;
            farTopFirst = nearTopFirst + verticesNumber;

            nearBottomLast = nearBottomFirst + verticesNumber - 1;
            farBottomLast = farBottomFirst + verticesNumber - 1;
            nearTopLast = nearTopFirst + verticesNumber - 1;
            farTopLast = farTopFirst + verticesNumber - 1;
        }
    }

    struct UVTiling
    {
        public float refValue;
        public float tiling;
    }
    #endregion

    #region generate surface
    /// <summary>
    /// Create the pending surface mesh.
    /// </summary>
    private MeshData GenerateSurface()
    {
        // Builds a flat ring strip at y 0 between the table radii: the first list holds the inner
        // row and the second the outer row, sampled at the same angles.
        List<Vector3> firstVertices = new List<Vector3>();
        List<Vector3> secondVertices = new List<Vector3>();

        float beginAngle = _tableAngleMin;
        float endAngle = _tableAngleMax;

        for (int i = 0; i < _verticesNumber; i++)
        {
            // Runs from 0 to 1 inclusive so both end angles get a vertex; this needs at least two
            // vertices, which the minimum of 5 ensures.
            float evolution = i / (_verticesNumber - 1.0f);
            float angle = Mathf.Lerp(beginAngle, endAngle, evolution);
            Vector3 v0 = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), 0, Mathf.Sin(angle * Mathf.Deg2Rad));
            Vector3 v1 = v0;
            v0 *= _radiusTableMin;
            v1 *= _radiusTableMax;
            firstVertices.Add(v0);
            secondVertices.Add(v1);
        }

        Vector3[] vertices = new Vector3[firstVertices.Count + secondVertices.Count];

        firstVertices.CopyTo(vertices, 0);
        secondVertices.CopyTo(vertices, firstVertices.Count);

        Vector3[] normals = new Vector3[vertices.Length];
        Utilities.Fill(normals, new Vector3(0, 1, 0));

        // Planar UVs taken from x and z, so the texture repeats once per unit of distance whatever
        // the table size.
        Vector2[] uvs = new Vector2[vertices.Length];
        for(int i = 0; i < vertices.Length; i++)
        {
            Vector3 v = vertices[i];
            uvs[i] = new Vector2(v.x, v.z);
        }

        // Two triangles per angular step between inner vertices i, i+1 and outer vertices i, i+1,
        // giving 2 × (n − 1) triangles.
        List<int> pendingTriangles = new List<int>();
        for (int i = 0; i < firstVertices.Count - 1; i++)
        {
            int t0 = i;
            int t1 = t0 + 1;
            int t2 = firstVertices.Count + i;
            int t3 = t2 + 1;
            pendingTriangles.Add(t1);
            pendingTriangles.Add(t2);
            pendingTriangles.Add(t0);
            pendingTriangles.Add(t3);
            pendingTriangles.Add(t2);
            pendingTriangles.Add(t1);
        }

        MeshData pendingMeshData;
        pendingMeshData.Vertices = vertices;
        pendingMeshData.Normals = normals;
        pendingMeshData.Uvs = uvs;
        pendingMeshData.TriangleIndices = pendingTriangles.ToArray();

        return pendingMeshData;
    }

    /// <summary>
    /// Create the table mesh based on the given parameters.
    /// </summary>
    private void GenerateMesh()
    {

        #region pending data
        // The original becomes the lower face at _height − _tableThickness and the clone the upper
        // face at _height.
        MeshData pendingSurface = GenerateSurface();

        MeshData pendingFloors = (MeshData)pendingSurface.Clone();

        for (int i = 0; i < pendingFloors.Vertices.Length; i++)
        {
            pendingFloors.Vertices[i] += new Vector3(0, _height, 0);
            pendingSurface.Vertices[i] += new Vector3(0, _height - _tableThickness, 0);
        }

        // Swapping the first and third index of each triangle reverses the lower face's winding,
        // so it faces the opposite way from the upper face.
        for (int i = 0; i < pendingSurface.TriangleIndices.Length; i += 3)
        {
            int m = pendingSurface.TriangleIndices[i];
            pendingSurface.TriangleIndices[i] = pendingSurface.TriangleIndices[i + 2];
            pendingSurface.TriangleIndices[i + 2] = m;
        }

        // The upper face's vertices are appended after the lower face's, so its indices are
        // shifted by the lower face's vertex count.
        for (int i = 0; i < pendingFloors.TriangleIndices.Length; i++)
            pendingFloors.TriangleIndices[i] += pendingSurface.Vertices.Length;

        // Lower face first, then upper, each inner row then outer row, which yields exactly the
        // layout Indices expects.
        List<Vector3> pendingVertices = new List<Vector3>(pendingSurface.Vertices);
        pendingVertices.AddRange(pendingFloors.Vertices);

        List<Vector3> pendingNormals = new List<Vector3>(pendingSurface.Normals);
        pendingNormals.AddRange(pendingFloors.Normals);

        List<Vector2> pendingUvs = new List<Vector2>(pendingSurface.Uvs);
        pendingUvs.AddRange(pendingFloors.Uvs);

        List<int> pendingTriangles = new List<int>(pendingSurface.TriangleIndices);
        pendingTriangles.AddRange(pendingFloors.TriangleIndices);

        Mesh pendingMesh = new Mesh();
        pendingMesh.vertices = pendingVertices.ToArray();
        pendingMesh.normals = pendingNormals.ToArray();
        pendingMesh.uv = pendingUvs.ToArray();
        pendingMesh.triangles = pendingTriangles.ToArray();
        #endregion

        #region fit this mesh to its parent

        // The previous mesh is destroyed before being replaced so meshes do not pile up across
        // rebuilds.
        Destroy(_tableFloors.GetComponent<MeshFilter>().mesh);
        _tableFloors.GetComponent<MeshFilter>().mesh = pendingMesh;

        // Removes the old feet before GenerateTableFeet creates new ones; this call must stay
        // ahead of that one.
        CleanObjectsToRegenerate();
        #endregion

        #region walls
        // The walls and sides read the combined lists and build copies, so all three see the same
        // unmodified data.
        GenerateNearWall(ref pendingVertices, ref pendingNormals, ref pendingUvs, ref pendingTriangles);
        GenerateFarWall(ref pendingVertices, ref pendingNormals, ref pendingUvs, ref pendingTriangles);
        GenerateSides(ref pendingVertices, ref pendingNormals, ref pendingUvs, ref pendingTriangles);
        #endregion
        
        #region table feet
        GenerateTableFeet();
        #endregion

        #region colliders
        // Every MeshCollider on this object is removed and one is added for the slab mesh, so the
        // collider covers the two faces but not the walls or sides.
        MeshCollider[] cols = gameObject.GetComponents<MeshCollider>();

        foreach (MeshCollider col in cols)
            Destroy(col);

        MeshCollider tableCollider = gameObject.AddComponent<MeshCollider>();
        tableCollider.sharedMesh = pendingMesh;
        #endregion
    }
    #endregion

    #region spawn arcs
    private void UpdateSpawnArcs(bool forceUpdate = false)
    {
        // The arcs sit at the table top and start at its outer edge, extending 0.4 beyond it.
        _spawnArcs.transform.localPosition = new Vector3(0, _height, 0);
        _spawnArcs.BeginAngle1 = ComputeMinAngle();
        _spawnArcs.EndAngle2 = ComputeMaxAngle();
        // With Angle 180 and both percentages 0.5, the left arc runs 0°–90° and the right arc
        // 90°–180° in this frame.
        _spawnArcs.EndAngle1 = _spawnArcs.BeginAngle1 + (LeftSpawnAnglePercentage * Angle);
        _spawnArcs.BeginAngle2 = _spawnArcs.EndAngle2 - (RightSpawnAnglePercentage * Angle);
        _spawnArcs.RadiusMin = _radiusTableMax;
        _spawnArcs.RadiusMax = _radiusTableMax + 0.4f;

        if(GlobalSpawner != null)
        {
            foreach (SpawnerBehaviour spawner in GlobalSpawner.Spawners)
            {
                // Measured from the max-angle end along the table (the table is centred on +Z) and
                // normalised by Angle: 0 at that end, 1 at the other, up to 360°. At Angle 180, a
                // middle spawner gives 90° → 0.5, so with both percentages at 0.5 both flags are set.
                float angle = Angle / 2 + Mathf.Atan2(spawner.transform.localPosition.x, spawner.transform.localPosition.z) * Mathf.Rad2Deg;
                float lerpedAngle = Mathf.InverseLerp(0, Angle, angle);
                float compLerpedAngle = 1 - lerpedAngle;

                // The 0.02 margin lets a spawner lying exactly on the boundary fraction still
                // qualify despite rounding.
                spawner.CanSpawnLeft = lerpedAngle <= (LeftSpawnAnglePercentage + 0.02f);
                spawner.CanSpawnRight = compLerpedAngle <= (RightSpawnAnglePercentage + 0.02f);
            }
        }

        // Only SeparatedHands forces UpdateArcs; the other callers only set the arc parameters.
        if (forceUpdate)
            _spawnArcs.UpdateArcs();
    }
    #endregion

    #region helpers

    /// <summary>
    /// Destroy the child objects tagged "DeleteOnRegeneration".
    /// </summary>
    private void CleanObjectsToRegenerate()
    {
        // GetComponentsInChildren includes this object's own transform and descendants at any
        // depth; with this overload, inactive children are skipped.
        Transform[] trs = gameObject.GetComponentsInChildren<Transform>();

        for (int i = 0; i < trs.Length; i++)
        {
            Transform tr = trs[i];

            if (tr.CompareTag("DeleteOnRegeneration"))
                Destroy(tr.gameObject);
        }
    }

    #endregion

    #region table feet
    /// <summary>
    /// Creates the table feet
    /// </summary>
    private void GenerateTableFeet()
    {
        // Two rows of feet are placed, along the inner and outer playable radii, with at most
        // three feet per row.
        int desiredFeet = 3;

        float beginAngle = ComputeMinAngle();
        float endAngle = ComputeMaxAngle();

        Vector3 foot = new Vector3(0, Height - _tableThickness, 0);

        // Reference radius at 1/(SpawnerLines + 1) of the depth; offset is Angle divided by how
        // many 0.3-long pieces fit on that arc. With Angle 180, radii 0.4–0.8 and 2 lines: radius
        // ≈ 0.533, arc ≈ 1.676, ceil(5.59) = 6, offset 30°.
        float middleArc = Mathf.Lerp(_radiusMin, _radiusMax, 1f / (SpawnerLines + 1));

        var offset = Angle / Mathf.CeilToInt((1.0f / 0.3f) * Angle * Mathf.Deg2Rad * middleArc);

        for (int i = 0; i < 2; i++)
        {
            beginAngle = ComputeMinAngle();
            endAngle = ComputeMaxAngle();

            float evolution = i / 1.0f;
            float radiusArc = Mathf.Lerp(_radiusMin, _radiusMax, evolution);

            // Feet count is arc length / 0.3 rounded up and clamped to 1–3; at radius 0.4 with
            // Angle 180, ceil(4.19) = 5 becomes 3.
            int feetNumber = Mathf.Clamp(Mathf.CeilToInt((1.0f / 0.3f) * Angle * Mathf.Deg2Rad * radiusArc), 1, desiredFeet);

            // When the table's end angles compare equal after Utilities.GetPositiveAngle, feet go
            // at fixed angles 30°, 150° and 270°, 120° apart, instead of between the ends.
            if (Utilities.GetPositiveAngle(_tableAngleMin) == Utilities.GetPositiveAngle(_tableAngleMax))
            {
                float[] specialAngles = new float[] { 30f, 150f, 270f };
                for(int j = 0; j < desiredFeet; j++)
                {
                    float specialAngle = specialAngles[j] * Mathf.Deg2Rad;

                    Vector3 specialFoot = new Vector3(Mathf.Cos(specialAngle) * radiusArc, Height - _tableThickness, Mathf.Sin(specialAngle) * radiusArc);

                    Instantiate(_tableFootPrefab, specialFoot, Quaternion.FromToRotation(specialFoot, transform.position), transform);
                }
            }
            else
            {
                // Each end is inset by half the offset scaled by middleArc / radiusArc, so the
                // inset arc length is equal on both rows; in the example the inner row spans
                // 20°–160° and the outer 10°–170°.
                float newBeginAngle = beginAngle + (offset / 2.0f) * middleArc / radiusArc;
                float newEndAngle = endAngle - (offset / 2.0f) * middleArc / radiusArc;

                // Twice the inset arc length is compared with 1 / SpawnerInAMeter; if it is large
                // enough, feet go at both ends plus any interior ones, otherwise one foot is
                // placed at the centre.
                if (((newEndAngle - newBeginAngle) * Mathf.Deg2Rad) * radiusArc * 2.0f >= 1.0f / SpawnerInAMeter)
                {
                    float ang = newBeginAngle * Mathf.Deg2Rad;

                    foot = new Vector3(Mathf.Cos(ang) * radiusArc, Height - _tableThickness, Mathf.Sin(ang) * radiusArc);

                    Instantiate(_tableFootPrefab, foot, Quaternion.FromToRotation(foot, transform.position), transform);


                    ang = newEndAngle * Mathf.Deg2Rad;

                    foot = new Vector3(Mathf.Cos(ang) * radiusArc, Height - _tableThickness, Mathf.Sin(ang) * radiusArc);

                    Instantiate(_tableFootPrefab, foot, Quaternion.FromToRotation(foot, transform.position), transform);

                    beginAngle = newBeginAngle;
                    endAngle = newEndAngle;

                    // Interior feet are spread evenly between the two end feet; with 3 feet that
                    // is one at the midpoint, and with 1 or 2 none are added.
                    for (int f = 1; f < feetNumber - 1; f++)
                    {
                        float feetEvo = (float)f / (feetNumber - 1);
                        ang = Mathf.Lerp(beginAngle, endAngle, feetEvo) * Mathf.Deg2Rad;

                        foot = new Vector3(Mathf.Cos(ang) * radiusArc, Height - _tableThickness, Mathf.Sin(ang) * radiusArc);

                        Instantiate(_tableFootPrefab, foot, Quaternion.FromToRotation(foot, transform.position), transform);
                    }
                }
                else
                {
                    float ang = ((newBeginAngle + newEndAngle) / 2.0f) * Mathf.Deg2Rad;

                    foot = new Vector3(Mathf.Cos(ang) * radiusArc, Height - _tableThickness, Mathf.Sin(ang) * radiusArc);

                    Instantiate(_tableFootPrefab, foot, Quaternion.FromToRotation(foot, transform.position), transform);
                }
            }
        }
    }
    #endregion

    #region sides

    /// <summary>
    /// Creates the table sides
    /// </summary>
    private void GenerateSides(ref List<Vector3> vertices, ref List<Vector3> normals, ref List<Vector2> uvs, ref List<int> triangles)
    {
        // Each side is a single quad closing one end of the slab, built from the four corner
        // vertices of the first or last column of the combined list.
        Indices indices = new Indices(_verticesNumber);
        #region first side
        List<Vector3> pendingVertices = new List<Vector3>();
        List<Vector3> pendingNormals = new List<Vector3>();
        List<Vector2> pendingUvs = new List<Vector2>();
        List<int> pendingTriangles = new List<int>();

        pendingVertices.Add(vertices[indices.nearTopFirst]);
        pendingVertices.Add(vertices[indices.nearBottomFirst]);
        pendingVertices.Add(vertices[indices.farBottomFirst]);
        pendingVertices.Add(vertices[indices.farTopFirst]);
        
        pendingNormals.Add(normals[indices.nearTopFirst]);
        pendingNormals.Add(normals[indices.nearBottomFirst]);
        pendingNormals.Add(normals[indices.farBottomFirst]);
        pendingNormals.Add(normals[indices.farTopFirst]);
        
        pendingUvs.Add(new Vector2(1, 1));
        pendingUvs.Add(new Vector2(1, 0));
        pendingUvs.Add(new Vector2(0, 0));
        pendingUvs.Add(new Vector2(0, 1));
        
        // The first side's winding is the mirror of the second's, so the two end quads face
        // opposite ways.
        pendingTriangles.Add(2);
        pendingTriangles.Add(1);
        pendingTriangles.Add(0);

        pendingTriangles.Add(3);
        pendingTriangles.Add(2);
        pendingTriangles.Add(0);

        Mesh sideMesh = new Mesh();
        sideMesh.vertices = pendingVertices.ToArray();
        sideMesh.normals = pendingNormals.ToArray();
        sideMesh.uv = pendingUvs.ToArray();
        sideMesh.triangles = pendingTriangles.ToArray();

        Destroy(_tableSide1.GetComponent<MeshFilter>().mesh);
        _tableSide1.GetComponent<MeshFilter>().mesh = sideMesh;

        // A new material copy gets X tiling scaled by the radial width: with the defaults the
        // captured width is 0.8, so raising Depth to 0.8 (width 1.2) gives 1.5 × the captured
        // tiling.
        Material mat1 = new Material(_tableSide1.GetComponent<MeshRenderer>().material);
        mat1.mainTextureScale = new Vector2(((_radiusTableMax - _radiusTableMin) / _sideUVTilingX.refValue) * _sideUVTilingX.tiling, _sideUVTilingY.tiling);
        Destroy(_tableSide1.GetComponent<MeshRenderer>().material);
        _tableSide1.GetComponent<MeshRenderer>().material = mat1;
        #endregion

        #region second side
        pendingVertices = new List<Vector3>();
        pendingNormals = new List<Vector3>();
        pendingUvs = new List<Vector2>();
        pendingTriangles = new List<int>();

        pendingVertices.Add(vertices[indices.nearTopLast]);
        pendingVertices.Add(vertices[indices.nearBottomLast]);
        pendingVertices.Add(vertices[indices.farBottomLast]);
        pendingVertices.Add(vertices[indices.farTopLast]);
        
        pendingNormals.Add(normals[indices.nearTopLast]);
        pendingNormals.Add(normals[indices.nearBottomLast]);
        pendingNormals.Add(normals[indices.farBottomLast]);
        pendingNormals.Add(normals[indices.farTopLast]);
        
        pendingUvs.Add(new Vector2(1, 1));
        pendingUvs.Add(new Vector2(1, 0));
        pendingUvs.Add(new Vector2(0, 0));
        pendingUvs.Add(new Vector2(0, 1));
        
        pendingTriangles.Add(0);
        pendingTriangles.Add(1);
        pendingTriangles.Add(2);

        pendingTriangles.Add(0);
        pendingTriangles.Add(2);
        pendingTriangles.Add(3);

        Mesh sideMesh2 = new Mesh();
        sideMesh2.vertices = pendingVertices.ToArray();
        sideMesh2.normals = pendingNormals.ToArray();
        sideMesh2.uv = pendingUvs.ToArray();
        sideMesh2.triangles = pendingTriangles.ToArray();

        Destroy(_tableSide2.GetComponent<MeshFilter>().mesh);
        _tableSide2.GetComponent<MeshFilter>().mesh = sideMesh2;

        Material mat2 = new Material(_tableSide2.GetComponent<MeshRenderer>().material);
        mat2.mainTextureScale = new Vector2(((_radiusTableMax - _radiusTableMin) / _sideUVTilingX.refValue) * _sideUVTilingX.tiling, _sideUVTilingY.tiling);
        Destroy(_tableSide2.GetComponent<MeshRenderer>().material);
        _tableSide2.GetComponent<MeshRenderer>().material = mat2;
        #endregion
    }
    #endregion

    #region walls
    /// <summary>
    /// Creates the near wall
    /// </summary>
    private void GenerateNearWall(ref List<Vector3> vertices, ref List<Vector3> normals, ref List<Vector2> uvs, ref List<int> triangles)
    {
        // The wall strip joins the near bottom row to the near top row; UVs run 0 to 1 along the
        // arc and 0 to 1 from bottom to top.
        Indices indices = new Indices(_verticesNumber);

        List<Vector3> pendingNormals = new List<Vector3>(normals);
        List<Vector3> pendingVertices = new List<Vector3>(vertices);
        List<Vector2> pendingUvs = new List<Vector2>(uvs);
        List<int> pendingTriangles = new List<int>();
        
        // The bound nearBottomLast equals n − 1, giving one quad per angular step.
        for (int i = 0; i < indices.nearBottomLast; i++)
        {
            int t0 = i;
            int t1 = t0 + 1;
            int t2 = indices.nearTopFirst + i;
            int t3 = t2 + 1;
            pendingTriangles.Add(t0);
            pendingTriangles.Add(t1);
            pendingTriangles.Add(t3);
            pendingTriangles.Add(t2);
            pendingTriangles.Add(t0);
            pendingTriangles.Add(t3);
        }
        
        for (int i = indices.nearBottomFirst; i <= indices.nearBottomLast; i++)
        {
            float evolution = (i - indices.nearBottomFirst) / (float)(indices.nearBottomLast - indices.nearBottomFirst);

            Vector2 newUv = new Vector2(evolution, 0);
            pendingUvs[i] = newUv;
        }

        for (int i = indices.nearTopFirst; i <= indices.nearTopLast; i++)
        {
            float evolution = (i - indices.nearTopFirst) / (float)(indices.nearTopLast - indices.nearTopFirst);

            Vector2 newUv = new Vector2(evolution, 1);
            pendingUvs[i] = newUv;
        }

        // Removes both far rows, the higher-indexed top row first, leaving the near rows that
        // these triangles use.
        Utilities.DeleteVerticesRange(ref pendingVertices, ref pendingNormals, ref pendingUvs, ref pendingTriangles, indices.farTopFirst, indices.farTopLast);
        Utilities.DeleteVerticesRange(ref pendingVertices, ref pendingNormals, ref pendingUvs, ref pendingTriangles, indices.farBottomFirst, indices.farBottomLast);

        Mesh wallMesh = new Mesh();
        wallMesh.vertices = pendingVertices.ToArray();
        wallMesh.normals = pendingNormals.ToArray();
        wallMesh.uv = pendingUvs.ToArray();
        wallMesh.triangles = pendingTriangles.ToArray();

        Destroy(_tableWallNear.GetComponent<MeshFilter>().mesh);
        _tableWallNear.GetComponent<MeshFilter>().mesh = wallMesh;

        Material mat = new Material(_tableWallNear.GetComponent<MeshRenderer>().material);
        // X tiling follows the inner arc: with Angle 180, the captured product is 36 at inner
        // radius 0.2, and an inner table radius of 0.4 doubles the tiling.
        mat.mainTextureScale = new Vector2((Angle * _radiusTableMin / _nearWallUVTilingX.refValue) * _nearWallUVTilingX.tiling, _nearWallUVTilingY.tiling);
        Destroy(_tableWallNear.GetComponent<MeshRenderer>().material);
        _tableWallNear.GetComponent<MeshRenderer>().material = mat;
    }

    /// <summary>
    /// Creates the far wall
    /// </summary>
    private void GenerateFarWall(ref List<Vector3> vertices, ref List<Vector3> normals, ref List<Vector2> uvs, ref List<int> triangles)
    {
        // Mirrors GenerateNearWall on the far rows with reversed winding, so the far wall faces
        // the other way; the near rows are removed instead.
        Indices indices = new Indices(_verticesNumber);

        List<Vector3> pendingVertices = new List<Vector3>(vertices);
        List<Vector3> pendingNormals = new List<Vector3>(normals);
        List<Vector2> pendingUvs = new List<Vector2>(uvs);
        List<int> pendingTriangles = new List<int>();

        for (int i = 0; i < indices.nearBottomLast; i++)
        {
            int t0 = indices.farBottomFirst + i;
            int t1 = t0 + 1;
            int t2 = indices.farTopFirst + i;
            int t3 = t2 + 1;
            pendingTriangles.Add(t3);
            pendingTriangles.Add(t1);
            pendingTriangles.Add(t0);
            pendingTriangles.Add(t3);
            pendingTriangles.Add(t0);
            pendingTriangles.Add(t2);
        }

        for (int i = indices.farBottomFirst; i <= indices.farBottomLast; i++)
        {
            float evolution = (i - indices.farBottomFirst) / (float)(indices.farBottomLast - indices.farBottomFirst);

            Vector2 newUv = new Vector2(evolution, 0);
            pendingUvs[i] = newUv;
        }

        for (int i = indices.farTopFirst; i <= indices.farTopLast; i++)
        {
            float evolution = (i - indices.farTopFirst) / (float)(indices.farTopLast - indices.farTopFirst);

            Vector2 newUv = new Vector2(evolution, 1);
            pendingUvs[i] = newUv;
        }

        Utilities.DeleteVerticesRange(ref pendingVertices, ref pendingNormals, ref pendingUvs, ref pendingTriangles, indices.nearTopFirst, indices.nearTopLast);
        Utilities.DeleteVerticesRange(ref pendingVertices, ref pendingNormals, ref pendingUvs, ref pendingTriangles, indices.nearBottomFirst, indices.nearBottomLast);

        Mesh wallMesh = new Mesh();
        wallMesh.vertices = pendingVertices.ToArray();
        wallMesh.normals = pendingNormals.ToArray();
        wallMesh.uv = pendingUvs.ToArray();
        wallMesh.triangles = pendingTriangles.ToArray();

        Destroy(_tableWallFar.GetComponent<MeshFilter>().mesh);
        _tableWallFar.GetComponent<MeshFilter>().mesh = wallMesh;

        Material mat = new Material(_tableWallFar.GetComponent<MeshRenderer>().material);
        mat.mainTextureScale = new Vector2((Angle * _radiusTableMax / _farWallUVTilingX.refValue) * _farWallUVTilingX.tiling, _farWallUVTilingY.tiling);
        Destroy(_tableWallFar.GetComponent<MeshRenderer>().material);
        _tableWallFar.GetComponent<MeshRenderer>().material = mat;
    }
    #endregion

    #region spawners
    /// <summary>
    /// The spawner radius associated to a spawning arc
    /// </summary>
    /// <param name="arcIdx">The arc index</param>
    private float ComputeArcRadius(float arcIdx)
    {
        // Arcs are spaced evenly from _radiusMin (arc 0) to _radiusMax (last arc): three lines at
        // 0.4–0.8 give 0.4, 0.6 and 0.8; a single line sits midway.
        return Mathf.Lerp(_radiusMin, _radiusMax, _spawnerLines > 1 ? arcIdx / (_spawnerLines - 1) : 0.5f);
    }

    /// <summary>
    /// Compute the maximum number of spawners that a spawning arc can contain
    /// </summary>
    /// <param name="arcRadius">The arc radius</param>
    /// <param name="minAngle">The min angle</param>
    /// <param name="maxAngle">The max angle</param>
    /// <param name="spawnerDiameter">The spawner diameter</param>
    private int ComputeMaxSpawnerNumberInArc(float arcRadius, float minAngle, float maxAngle, float spawnerDiameter)
    {
        // Arc length (radius × span in radians) divided by the spawner diameter and rounded:
        // radius 0.4, span π and diameter 0.15 give 8.38, so 8.
        return Mathf.RoundToInt(arcRadius * (maxAngle - minAngle) / spawnerDiameter);
    }

    /// <summary>
    /// Compute the spawner positions on an arc
    /// </summary>
    /// <param name="minAngle">The min angle of the arc</param>
    /// <param name="maxAngle">The max angle of the arc</param>
    /// <param name="arcIdx">The index of the arc in the global space range</param>
    /// <param name="n">The target number of spawners</param>
    private List<Vector3> GetPositionsOnArc(float minAngle, float maxAngle, int arcIdx, int n)
    {
        // A non-positive request returns before this arc's flag is written or the event is raised.
        if (n <= 0)
            return new List<Vector3>();

        List<Vector3> positions = new List<Vector3>();
        
        float y = _height;
        float r = ComputeArcRadius(arcIdx);

        int maxN = ComputeMaxSpawnerNumberInArc(r, minAngle, maxAngle, _spawnerDiameter);

        bool spawnerNumberRespect = true;
        // The request is capped to what fits, and the arc's flag records whether the full count
        // was honoured; a cap of 0 leaves the placement loop empty.
        if(maxN < n)
        {
            n = maxN;
            spawnerNumberRespect = false;
        }

        // Grows the flag array when there are more arcs than entries, so any SpawnerLines value
        // can be recorded.
        if (arcIdx >= _spawnerNumberRespect.Length)
            Array.Resize(ref _spawnerNumberRespect, arcIdx + 1);
        _spawnerNumberRespect[arcIdx] = spawnerNumberRespect;
        SpawnerNumberRespectChanged?.Invoke(_spawnerNumberRespect);

        // A single spawner goes at the arc's middle angle regardless of spacing mode.
        if (n == 1)
        {
            float angle = (maxAngle + minAngle) / 2.0f;
            positions.Add(new Vector3(Mathf.Cos(angle) * r, y, Mathf.Sin(angle) * r));
            return positions;
        }
        
        float first = minAngle;

        float separation = (maxAngle - minAngle) / (n - 1);
        float arcDist = Utilities.GetAngleDiffRad(minAngle, maxAngle) * r;

        // Even arcs long enough for one spawner put spawners at both ends with n − 1 gaps; other
        // arcs split into n cells and centre each one, staggering neighbouring rows. For span 0–π
        // with n 3: 0, π/2, π versus π/6, π/2, 5π/6.
        if(arcIdx % 2 == 0 && arcDist >= _spawnerDiameter)
        {
            separation = (maxAngle - minAngle) / (n - 1);
            first = minAngle;
        }
        else
        {
            separation = (maxAngle - minAngle) / n;
            first = minAngle + separation / 2.0f;
        }

        for (int i = 0; i < n; i++)
        {
            positions.Add(new Vector3(Mathf.Cos(first) * r, y, Mathf.Sin(first) * r));
            first += separation;
        }

        return positions;
    }

    /// <summary>
    /// Requested spawner count per arc, indexed by arc number.
    /// </summary>
    private int[] _potsPerLine = new int[] { 1, 1, 1 };
    private bool[] _spawnerNumberRespect = new bool[3];

    /// <summary>
    /// Generate the spawners
    /// </summary>
    private void GenerateSpawners()
    {
        if(GlobalSpawner != null)
        {
            // Spawning is paused before the old spawners are destroyed and restarted only after
            // the new list is assigned.
            GlobalSpawner.StopSpawnCoroutine();
        }

        // FindGameObjectsWithTag searches the whole scene for active objects, not only this
        // table's children.
        GameObject[] oldSpawners = GameObject.FindGameObjectsWithTag("Spawner");

        foreach (GameObject oldSpawner in oldSpawners)
        {
            Destroy(oldSpawner);
        }

        List<SpawnerBehaviour> newSpawners = new List<SpawnerBehaviour>();

        // Converted to radians because GetPositionsOnArc passes angles straight to Cos and Sin.
        float minAngle = ComputeMinAngle() * Mathf.Deg2Rad;
        float maxAngle = ComputeMaxAngle() * Mathf.Deg2Rad;

        for (int i = 0; i < _spawnerLines; i++)
        {
            List<Vector3> currentPositions = GetPositionsOnArc(minAngle, maxAngle, i, _potsPerLine[i]);

            foreach (Vector3 v in currentPositions)
            {
                GameObject newSpawner = Instantiate(_spawnerPrefab, v, Quaternion.FromToRotation(v, transform.position), transform);
                newSpawners.Add(newSpawner.GetComponent<SpawnerBehaviour>());
            }
        }

        if(GlobalSpawner != null)
        {
            GlobalSpawner.Spawners = newSpawners;
            GlobalSpawner.StartSpawnCoroutine();
        }

        // Refreshes the arc parameters and each new spawner's left and right flags for the new
        // layout.
        UpdateSpawnArcs();
    }
    #endregion

    private void UpdateVerticesNumber()
    {
        // Scales 60 vertices per full turn by the span, with a floor of 5: Angle 90 gives 15 and
        // Angle 30 gives 5.
        _verticesNumber = Mathf.Max(5, Mathf.RoundToInt(_verticesNumberFor360 * (Angle / 360.0f)));
    }
}
