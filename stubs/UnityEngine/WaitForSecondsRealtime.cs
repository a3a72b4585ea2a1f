// Stand-in for UnityEngine.WaitForSecondsRealtime: a coroutine wait in unscaled time.
namespace UnityEngine
{
    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        internal float until;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
