// Stand-in for UnityEngine.Events.UnityEvent<T0>: an event with 1 argument(s).
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);

        /// <summary>
        /// Runs only code-added listeners; Unity also runs Inspector-set ones.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            foreach (var listener in Listeners<UnityAction<T0>>())
                listener(arg0);
        }
    }
}
