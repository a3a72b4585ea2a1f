// Stand-in for UnityEngine.WaitForEndOfFrame: resumes a coroutine after the frame's updates.
namespace UnityEngine
{
    public class WaitForEndOfFrame
    {
    }
}
