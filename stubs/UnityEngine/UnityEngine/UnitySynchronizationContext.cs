// Stand-in for the engine's UnitySynchronizationContext: await continuations queued here run during the next frame step.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    internal sealed class UnitySynchronizationContext : SynchronizationContext
    {
        readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state) { lock (queue) queue.Enqueue((d, state)); }
        /// <summary>
        /// Runs on the caller's thread, while Unity, when called off the main thread, queues the
        /// callback and waits.
        /// </summary>
        public override void Send(SendOrPostCallback d, object state) => d(state);
        public override SynchronizationContext CreateCopy() => this;

        internal void Run()
        {
            int n;
            lock (queue) n = queue.Count;
            for (int i = 0; i < n; i++)
            {
                (SendOrPostCallback d, object state) item;
                lock (queue) item = queue.Dequeue();
                try { item.d(item.state); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
