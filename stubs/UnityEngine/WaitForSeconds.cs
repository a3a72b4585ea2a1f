// Stand-in for UnityEngine.WaitForSeconds: a coroutine wait in game (scaled) time.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float seconds;
        internal float until;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
