// Stand-in for UnityEngine.UI.Text: only the text it shows.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
