// Stand-in for UnityEngine.MeshCollider: a Collider shaped by a mesh's box.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        [SerializeField] private Mesh _sharedMesh;

        public Mesh sharedMesh { get => _sharedMesh; set => _sharedMesh = value; }
    }
}
