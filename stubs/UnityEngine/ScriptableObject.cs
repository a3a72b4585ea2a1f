// Stand-in for UnityEngine.ScriptableObject: a plain Object that lives outside scenes.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
