// Part of the engine stand-in: coroutines and what they can wait on.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandIn
{
    public static class Coroutines
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
            owner.coroutines.Add(c);
            all.Add(c);
            Step(c);
            return c;
        }

        public static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (var c in owner.coroutines.ToArray())
                if (which(c)) Finish(c);
        }

        internal static void Finish(Coroutine c)
        {
            c.Done = true;
            c.Owner.coroutines.Remove(c);
            all.Remove(c);
            // Finishing a coroutine also finishes the one it waits on. Here that includes a
            // Coroutine that was started on its own and then yielded, whereas Unity stops only a
            // nested IEnumerator together with its parent.
            if (c.Child != null && !c.Child.Done) Finish(c.Child);
        }

        /// <summary>Runs the routine to its next yield and records what it waits on.</summary>
        internal static void Step(Coroutine c)
        {
            if (c.Done) return;
            bool more;
            c.LastStepFrame = Time.frameCount;
            try { more = c.Routine.MoveNext(); }
            catch (Exception ex) { Debug.LogException(ex); more = false; }
            if (!more || c.Done) { Finish(c); return; }
            var y = c.Routine.Current;
            c.Wait = y;
            c.WaitUntilTime = 0;
            c.Child = null;
            switch (y)
            {
                case WaitForSeconds w: c.WaitUntilTime = Time.time + w.seconds; break;
                case IEnumerator e: c.Child = Start(c.Owner, e, null); break;
                case Coroutine child: c.Child = child; break;
            }
        }

        /// <summary>Resumes the coroutines whose wait is over at this point of the frame.</summary>
        internal static void Resume(string phase)
        {
            foreach (var c in all.ToArray())
            {
                if (c.Done || !Ready(c, phase)) continue;
                if (phase == "update" && c.LastStepFrame == Time.frameCount) continue;
                Step(c);
            }
        }

        static bool Ready(Coroutine c, string phase)
        {
            switch (c.Wait)
            {
                case WaitForFixedUpdate _: return phase == "fixed";
                case WaitForSeconds _: return phase == "update" && Time.time >= c.WaitUntilTime;
                case AsyncOperation op: return phase == "update" && op.isDone;
                case IEnumerator _:
                case Coroutine _: return phase == "update" && (c.Child == null || c.Child.Done);
                default: return phase == "update";
            }
        }
    }
}

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal string MethodName;
        internal object Wait;
        internal float WaitUntilTime;
        internal Coroutine Child;
        internal bool Done;
        internal int LastStepFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal float progressValue;
        internal bool done;
        public bool isDone => done;
        public float progress => progressValue;
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal void Complete() { progressValue = 1f; done = true; completed?.Invoke(this); }
    }
}
