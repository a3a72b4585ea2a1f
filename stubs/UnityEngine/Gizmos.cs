// Stand-in for UnityEngine.Gizmos: editor drawing, no-ops here.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
