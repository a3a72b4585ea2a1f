// Stand-in for UnityEngine.RaycastHit: what a sweep touched, where and how far along.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }
}
