// Stand-in for the engine's Coroutine: handle of a running coroutine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Time, EndOfFrame, Child, Async }
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal Wait wait;
        internal int yieldFrame;
        internal float resumeTime;
        internal AsyncOperation op;
        internal Coroutine child;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal Coroutine() { }
    }
}
