// Stand-in for UnityEngine.Collider: on/off, trigger flag and world bounds.
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] private bool _enabled = true;
        [SerializeField] private bool _isTrigger;

        public bool enabled { get => _enabled; set => _enabled = value; }
        public bool isTrigger { get => _isTrigger; set => _isTrigger = value; }

        // From the MeshCollider's mesh, else from the object's Renderer, else a point at the object.
        public Bounds bounds
        {
            get
            {
                Mesh mesh = (this as MeshCollider)?.sharedMesh;
                if (mesh != null)
                {
                    return mesh.WorldBounds(transform);
                }
                Renderer renderer = GetComponent<Renderer>();
                return renderer != null ? renderer.bounds : new Bounds(transform.position, Vector3.zero);
            }
        }
    }
}
