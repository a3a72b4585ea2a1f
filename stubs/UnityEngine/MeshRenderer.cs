// Stand-in for UnityEngine.MeshRenderer: a Renderer of the MeshFilter's mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
