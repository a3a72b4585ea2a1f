// Stand-in for UnityEngine.MonoBehaviour: a script component with coroutines.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines join the engine list and step once immediately; stopping just marks them done.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Engine.Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in Engine.Coroutines)
                if (coroutine.owner == this)
                    coroutine.done = true;
        }
    }
}
