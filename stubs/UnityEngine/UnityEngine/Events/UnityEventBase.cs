// Stand-in for the engine's UnityEventBase: the ordered runtime listener list of a UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> listeners = new List<Delegate>();

        protected void Add(Delegate d) => listeners.Add(d);
        public void RemoveAllListeners() => listeners.Clear();

        protected void InvokeAll(Action<Delegate> call)
        {
            foreach (var d in listeners.ToArray()) call(d);
        }
    }
}
