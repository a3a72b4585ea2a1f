// Stand-in for UnityEngine.Mesh: vertex data and the local box around the vertices.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];

        public Bounds bounds => vertices.Length == 0 ? new Bounds(Vector3.zero, Vector3.zero) : Enclose(vertices);

        // The world box around the 8 corners of the local box, placed by the transform.
        internal Bounds WorldBounds(Transform t)
        {
            Bounds b = bounds;
            Vector3 c = b.center, e = b.extents;
            Vector3[] corners = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                corners[i] = t.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
            }
            return Enclose(corners);
        }

        private static Bounds Enclose(Vector3[] points)
        {
            Bounds b = new Bounds(points[0], Vector3.zero);
            foreach (Vector3 p in points)
            {
                b.Encapsulate(p);
            }
            return b;
        }
    }
}
