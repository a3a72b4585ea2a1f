// Stand-in for UnityEngine.UI.Selectable: the base of the UI controls, with interactable.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }
}
