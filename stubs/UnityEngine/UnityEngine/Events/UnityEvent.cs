// Stand-in for the engine's UnityEvent: a parameterless event with runtime listeners.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void Invoke() => InvokeAll(d => ((UnityAction)d)());
    }
}
