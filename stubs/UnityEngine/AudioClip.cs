// Stand-in for UnityEngine.AudioClip: a named sound, with no data here.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
