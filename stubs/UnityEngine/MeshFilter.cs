// Stand-in for UnityEngine.MeshFilter: holds the object's mesh (mesh and sharedMesh are the same here).
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        [SerializeField] private Mesh _mesh;

        public Mesh mesh { get => _mesh; set => _mesh = value; }
        public Mesh sharedMesh { get => _mesh; set => _mesh = value; }
    }
}
