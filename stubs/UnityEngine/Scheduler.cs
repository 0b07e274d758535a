// Part of the engine stand-in (the engine is not here): runs coroutines and Invoke calls on the frame
// loop. A coroutine runs at once to its first yield; null or any other plain value resumes it next
// frame, WaitForSeconds after that many seconds of game time, a nested IEnumerator (also a
// CustomYieldInstruction such as WWW) runs inside it until it ends, a Coroutine is waited for until
// it ends. Routines stop when their object is deactivated or destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EngineStandIn
{
    internal static class Scheduler
    {
        private class PendingInvoke
        {
            public MonoBehaviour owner;
            public string methodName;
            public float time;
        }

        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine, methodName);
            routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        public static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine coroutine in routines)
            {
                if (coroutine.owner == (object)owner && coroutine.methodName == methodName)
                {
                    coroutine.done = true;
                }
            }
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in routines)
            {
                if (coroutine.owner == (object)owner)
                {
                    coroutine.done = true;
                }
            }
        }

        public static void Invoke(MonoBehaviour owner, string methodName, float delay)
        {
            invokes.Add(new PendingInvoke { owner = owner, methodName = methodName, time = Time.time + delay });
        }

        public static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (methodName == null || i.methodName == methodName));
        }

        /// <summary>Resumes the routines and calls the Invokes that are due this frame.</summary>
        public static void RunFrame()
        {
            foreach (PendingInvoke pending in invokes.ToArray())
            {
                if (pending.owner.isDestroyed)
                {
                    invokes.Remove(pending);
                }
                else if (pending.time <= Time.time && invokes.Remove(pending))
                {
                    Messages.Send(pending.owner, pending.methodName);
                }
            }
            foreach (Coroutine coroutine in routines.ToArray())
            {
                if (!coroutine.done && coroutine.resumeFrame <= Time.frameCount && coroutine.resumeTime <= Time.time
                    && (coroutine.waitFor == null || coroutine.waitFor.done))
                {
                    Step(coroutine);
                }
            }
            routines.RemoveAll(c => c.done);
        }

        /// <summary>Stops the routines and Invokes of a script whose object went inactive or was destroyed.</summary>
        public static void StopFor(MonoBehaviour owner, bool destroyed)
        {
            StopAll(owner);
            if (destroyed)
            {
                CancelInvoke(owner, null);
            }
        }

        public static void Reset()
        {
            routines.Clear();
            invokes.Clear();
        }

        // A routine waiting for one that just ended goes on in the same frame.
        private static void ResumeWaiters(Coroutine ended)
        {
            foreach (Coroutine waiting in routines.ToArray())
            {
                if (waiting.waitFor == ended && !waiting.done)
                {
                    Step(waiting);
                }
            }
        }

        private static void Step(Coroutine coroutine)
        {
            coroutine.waitFor = null;
            while (!coroutine.done)
            {
                if (coroutine.stack.Count == 0)
                {
                    coroutine.done = true;
                    ResumeWaiters(coroutine);
                    return;
                }
                IEnumerator top = coroutine.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Messages.Report(e);
                    coroutine.done = true;
                    return;
                }
                if (coroutine.done)
                {
                    return;
                }
                if (!moved)
                {
                    coroutine.stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    if (nested is CustomYieldInstruction)
                    {
                        if (nested.MoveNext())
                        {
                            coroutine.stack.Push(nested);
                            coroutine.resumeFrame = Time.frameCount + 1;
                            return;
                        }
                        continue;
                    }
                    coroutine.stack.Push(nested);
                    continue;
                }
                if (yielded is Coroutine other)
                {
                    if (other.done)
                    {
                        continue;
                    }
                    coroutine.waitFor = other;
                    return;
                }
                if (yielded is WaitForSeconds wait)
                {
                    coroutine.resumeTime = Time.time + wait.seconds;
                    coroutine.resumeFrame = Time.frameCount + 1;
                    return;
                }
                // Any other yielded value resumes the routine on the next frame; Unity instead
                // resumes a WaitForEndOfFrame at the end of the current frame.
                coroutine.resumeFrame = Time.frameCount + 1;
                return;
            }
        }
    }
}
