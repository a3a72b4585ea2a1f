// Stand-in for UnityEngine.Coroutine: an iterator that the engine resumes once a frame when its wait is over.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator _routine;
        internal bool done;
        internal int lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            _routine = routine;
        }

        internal bool AtEndOfFrame => _routine.Current is WaitForEndOfFrame;

        /// <summary>Whether the current wait is over: at most once a frame, but the end of the frame it was asked in.</summary>
        internal bool Ready()
        {
            if (AtEndOfFrame)
                return true;
            if (lastFrame == Time.frameCount)
                return false;
            switch (_routine.Current)
            {
                case WaitForSeconds w: return Time.time >= w.until;
                case WaitForSecondsRealtime w: return Time.unscaledTime >= w.until;
                case Coroutine c: return c.done;
                default: return true;
            }
        }

        internal void Step()
        {
            if (done)
                return;
            if (owner == null || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            lastFrame = Time.frameCount;
            if (!_routine.MoveNext())
            {
                done = true;
                return;
            }
            if (_routine.Current is WaitForSeconds ws)
                ws.until = Time.time + ws.seconds;
            else if (_routine.Current is WaitForSecondsRealtime wr)
                wr.until = Time.unscaledTime + wr.seconds;
        }
    }
}
