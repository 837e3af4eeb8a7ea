// Stand-in for the engine's AsyncOperation: an operation finishing over later frames, with a completed event.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> onCompleted;
        public bool isDone { get; private set; }

        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else onCompleted += value; }
            remove => onCompleted -= value;
        }

        internal void Complete()
        {
            isDone = true;
            var handlers = onCompleted;
            onCompleted = null;
            try { handlers?.Invoke(this); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
