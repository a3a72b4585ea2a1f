// Stand-in for UnityEngine.Events.UnityEventBase: a list of listeners, called in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> _listeners = new List<Delegate>();

        protected void Add(Delegate listener) => _listeners.Add(listener);

        protected T[] Listeners<T>() where T : Delegate => _listeners.ConvertAll(l => (T)l).ToArray();
    }
}
