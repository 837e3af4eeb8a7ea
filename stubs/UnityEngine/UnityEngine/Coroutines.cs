// Stand-in for the engine's coroutine scheduler: advances coroutines per frame by what they yield.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Coroutines
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            all.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (c.done) return;
            c.child = null;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e, c.owner); more = false; }
            if (c.done) return;
            if (!more) { Finish(c); return; }
            c.yieldFrame = Time.frameCount;
            switch (c.routine.Current)
            {
                case WaitForSeconds w: c.wait = Coroutine.Wait.Time; c.resumeTime = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: c.wait = Coroutine.Wait.EndOfFrame; break;
                case AsyncOperation op: c.wait = Coroutine.Wait.Async; c.op = op; break;
                case Coroutine other:
                    if (other.done) { c.wait = Coroutine.Wait.Frame; break; }
                    c.wait = Coroutine.Wait.Child;
                    other.waiters.Add(c);
                    break;
                case IEnumerator nested:
                    c.wait = Coroutine.Wait.Child;
                    var child = new Coroutine { owner = c.owner, routine = nested };
                    child.waiters.Add(c);
                    c.child = child;
                    all.Add(child);
                    Advance(child);
                    break;
                // Any other yielded value resumes on the next frame here; Unity resumes
                // WaitForFixedUpdate after the next physics step.
                default: c.wait = Coroutine.Wait.Frame; break;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            all.Remove(c);
            foreach (var w in c.waiters.ToArray()) if (!w.done && w.wait == Coroutine.Wait.Child) Advance(w);
            c.waiters.Clear();
        }

        internal static void Stop(Coroutine c)
        {
            if (c == null || c.done) return;
            if (c.child != null) { c.child.waiters.Remove(c); Stop(c.child); }
            Finish(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            var mine = all.Where(c => ReferenceEquals(c.owner, owner)).ToArray();
            foreach (var c in mine) { c.done = true; all.Remove(c); }
            foreach (var c in mine) foreach (var w in c.waiters) if (!w.done && w.wait == Coroutine.Wait.Child) Advance(w);
        }

        internal static void Tick()
        {
            foreach (var c in all.ToArray())
            {
                if (c.done || c.yieldFrame >= Time.frameCount) continue;
                if (c.wait == Coroutine.Wait.Frame
                    || c.wait == Coroutine.Wait.Time && Time.time >= c.resumeTime
                    || c.wait == Coroutine.Wait.Async && c.op.isDone) Advance(c);
            }
        }

        internal static void EndOfFrame()
        {
            foreach (var c in all.Where(c => c.wait == Coroutine.Wait.EndOfFrame).ToArray()) Advance(c);
        }
    }
}
