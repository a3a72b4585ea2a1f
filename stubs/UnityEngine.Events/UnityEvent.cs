// Stand-in for UnityEngine.Events.UnityEvent: an event without arguments.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);

        /// <summary>
        /// Runs only code-added listeners; Unity also runs Inspector-set ones.
        /// </summary>
        public void Invoke()
        {
            foreach (var listener in Listeners<UnityAction>())
                listener();
        }
    }
}
