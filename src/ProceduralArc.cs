/*
 * Builds a flat ring-sector mesh in the XZ plane, sweeping from angle 0 to _angle between an inner
 * and an outer radius. Awake sets how many vertices each edge gets from the angle, and Start
 * builds the first mesh. The property setters rebuild the mesh when a value changes; the Angle
 * setter recomputes the vertex count first, because the count depends on the angle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mesh generateor for the arc.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class ProceduralArc : MonoBehaviour
{
    /// <summary>
    /// This is the number of vertices per edge for a full circle; smaller arcs get a proportional
    /// share.
    /// </summary>
    private const int _verticesNumberFor360 = 60;

    [SerializeField]
    [Tooltip("The angle of the arc to be created")]
    private float _angle = 180.0f;
    [SerializeField]
    [Tooltip("The minimum radius of the arc")]
    private float _radiusMin = 0.4f;
    [SerializeField]
    [Tooltip("The maximum radius of the arc")]
    private float _radiusMax = 0.8f;
    /// <summary>
    /// Both the inner and the outer edge use this count, so the mesh has twice as many vertices.
    /// </summary>
    private int _verticesNumber;

    public float Angle
    {
        get
        {
            return _angle;
        }
        set
        {
            if (_angle == value)
            {
                return;
            }

            _angle = value;
            UpdateVerticesNumber();
            GenerateMesh();
        }
    }

    public float RadiusMin
    {
        get
        {
            return _radiusMin;
        }
        set
        {
            if (_radiusMin == value)
            {
                return;
            }

            _radiusMin = value;
            GenerateMesh();
        }
    }

    public float RadiusMax
    {
        get
        {
            return _radiusMax;
        }
        set
        {
            if (_radiusMax == value)
            {
                return;
            }

            _radiusMax = value;
            GenerateMesh();
        }
    }

    private void Awake()
    {
        UpdateVerticesNumber();
    }

    private void Start()
    {
        GenerateMesh();
    }

    private void UpdateVerticesNumber()
    {
        // For example, 180° gives 60 × 0.5 = 30, and 10° rounds 1.67 to 2, which is raised to 5.
        // The floor of 5 keeps at least four segments and keeps the divisor in t from reaching
        // zero.
        _verticesNumber = Mathf.Max(5, Mathf.RoundToInt(_verticesNumberFor360 * (_angle / 360.0f)));
    }

    private void GenerateMesh()
    {
        List<Vector3> vertices1 = new List<Vector3>();
        List<Vector3> vertices2 = new List<Vector3>();

        float angle1 = 0;
        float angle2 = _angle * Mathf.Deg2Rad;

        for (int i = 0; i < _verticesNumber; i++)
        {
            // t runs from 0 to 1 inclusive, so the last vertex lands exactly on _angle.
            float t = i / ((float)_verticesNumber - 1);
            float angleRad = Mathf.Lerp(angle1, angle2, t);
            Vector3 newVertex = new Vector3(Mathf.Cos(angleRad), 0, Mathf.Sin(angleRad));
            Vector3 newVertex2 = newVertex;

            newVertex *= _radiusMin;
            newVertex2 *= _radiusMax;

            vertices1.Add(newVertex);
            vertices2.Add(newVertex2);
        }

        // Inner-edge vertices fill indices 0 to n-1 and outer-edge vertices fill n to 2n-1, and
        // the triangle indices below rely on this layout.
        Vector3[] vertices = new Vector3[vertices1.Count + vertices2.Count];
        vertices1.CopyTo(vertices, 0);
        vertices2.CopyTo(vertices, vertices1.Count);

        Vector3[] normals = new Vector3[vertices.Length];
        Utilities.Fill(normals, new Vector3(0f, 1f, 0f));

        Vector2[] uvs = new Vector2[vertices.Length];
        for (int i = 0; i < vertices.Length; i++)
        {
            Vector3 vertex = vertices[i];
            // The UVs are the raw x and z positions, so texture coordinates grow with the radius
            // instead of being normalized to 0–1.
            uvs[i] = new Vector2(vertex.x, vertex.z);
        }

        List<int> triangles = new List<int>();
        // Each pair of neighbouring angles forms a quad of two triangles, so n vertices per edge
        // give 2(n-1) triangles.
        for (int i = 0; i < vertices1.Count - 1; i++)
        {
            int topLeft = i;
            int topRight = topLeft + 1;
            int bottomLeft = vertices1.Count + i;
            int bottomRight = bottomLeft + 1;

            triangles.Add(topRight);
            triangles.Add(bottomLeft);
            triangles.Add(topLeft);

            triangles.Add(bottomRight);
            triangles.Add(bottomLeft);
            triangles.Add(topRight);
        }

        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.uv = uvs;
        mesh.triangles = triangles.ToArray();

        // The mesh currently held by the filter is destroyed before it is replaced, so repeated
        // rebuilds from the setters do not leave old meshes behind.
        Destroy(gameObject.GetComponent<MeshFilter>().mesh);
        gameObject.GetComponent<MeshFilter>().mesh = mesh;
    }

}
