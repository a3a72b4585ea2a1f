// Stand-in for UnityEngine.Renderer: material slot and world bounds of the object's mesh.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool _enabled = true;
        [SerializeField] private Material _material;
        [System.NonSerialized] private bool _ownMaterial;

        public bool enabled { get => _enabled; set => _enabled = value; }

        public Material sharedMaterial
        {
            get => _material;
            set { _material = value; _ownMaterial = false; }
        }

        // Like Unity, the first read swaps the shared material for this renderer's own copy.
        public Material material
        {
            get
            {
                if (!_ownMaterial && _material != null)
                {
                    _material = new Material(_material);
                    _ownMaterial = true;
                }
                return _material;
            }
            set { _material = value; _ownMaterial = true; }
        }

        public Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                Mesh mesh = filter != null ? filter.sharedMesh : null;
                return mesh != null ? mesh.WorldBounds(transform) : new Bounds(transform.position, Vector3.zero);
            }
        }
    }
}
