// Stand-in for UnityEngine.UI.Image: the scripts only show or hide its object.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
    }
}
