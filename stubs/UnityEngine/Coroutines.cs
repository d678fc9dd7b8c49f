// Stand-in for Unity's coroutine scheduler and yield instructions (null, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate, AsyncOperation, WWW, nested IEnumerator, Coroutine) and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines run to their first yield when started and then advance only when Resume is called
    /// for the Update, Fixed or EndOfFrame phase. Invokes fire only from Process, each entry at
    /// most once per frame. A yielded IEnumerator runs as a child coroutine, and the parent resumes
    /// when that child finishes. AsyncOperation completes only through Complete, which ignores
    /// allowSceneActivation, whereas Unity holds a scene load at progress 0.9 while that flag is
    /// false.
    /// </summary>
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal float progressValue;
        public bool isDone { get { return done; } }
        public float progress { get { return progressValue; } }
        public bool allowSceneActivation { get; set; }

        public AsyncOperation() { allowSceneActivation = true; }

        internal void Complete()
        {
            done = true;
            progressValue = 1f;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool finished;
        internal Coroutine child;               // a nested IEnumerator run on our behalf
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal object waitFor;                // the yielded value
        internal int yieldFrame;
        internal double resumeAt;
        internal bool waitingOnCoroutine;
        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        internal enum Phase { Update, Fixed, EndOfFrame }

        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Clear() { running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.destroyed || owner.go == null || (!owner.go.activeInHierarchy && !owner.go.pending && !owner.go.isAsset))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            running.Add(c);
            Advance(c);
            return c;
        }

        static void Finish(Coroutine c)
        {
            if (c.finished) return;
            c.finished = true;
            if (c.child != null) Finish(c.child);
            running.Remove(c);
            var ws = c.waiters.ToArray();
            c.waiters.Clear();
            foreach (var w in ws) if (!w.finished && w.waitingOnCoroutine)
            {
                w.waitingOnCoroutine = false;
                w.child = null;
                Advance(w);
            }
        }

        static void Advance(Coroutine c)
        {
            while (true)
            {
                if (c.finished) return;
                if (c.owner.destroyed)
                {
                    Finish(c);
                    return;
                }
                bool more;
                try
                {
                    more = c.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.ReportException(e);
                    Finish(c);
                    return;
                }
                if (c.finished) return;      // stopped from inside
                if (!more)
                {
                    Finish(c);
                    return;
                }
                object y = c.routine.Current;
                c.waitFor = y;
                c.yieldFrame = Time.frameCount;
                var ie = y as IEnumerator;
                if (ie != null && !(y is CustomYieldInstruction))
                {
                    var child = new Coroutine { owner = c.owner, routine = ie };
                    running.Add(child);
                    c.child = child;
                    c.waitingOnCoroutine = true;
                    child.waiters.Add(c);
                    Advance(child);
                    return;   // resumed by the child's Finish (possibly already)
                }
                var co = y as Coroutine;
                if (co != null)
                {
                    if (co.finished) continue;
                    c.waitingOnCoroutine = true;
                    co.waiters.Add(c);
                    return;
                }
                var ws = y as WaitForSeconds;
                if (ws != null) c.resumeAt = Time.timeD + ws.m_Seconds;
                return;
            }
        }

        static bool IsReady(Coroutine c, Phase phase)
        {
            if (c.finished || c.waitingOnCoroutine) return false;
            object y = c.waitFor;
            if (y is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (y is WaitForFixedUpdate) return phase == Phase.Fixed;
            if (phase != Phase.Update) return false;
            if (Time.frameCount <= c.yieldFrame) return false;
            if (y is WaitForSeconds) return Time.timeD + 1e-6 >= c.resumeAt;
            var op = y as AsyncOperation;
            if (op != null) return op.isDone;
            var cy = y as CustomYieldInstruction;
            if (cy != null) return !cy.keepWaiting;
            return true;
        }

        internal static void Resume(Phase phase)
        {
            foreach (var c in running.ToArray())
            {
                if (c.finished) continue;
                if (c.owner.destroyed)
                {
                    Finish(c);
                    continue;
                }
                if (IsReady(c, phase)) Advance(c);
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine, Coroutine co, string name)
        {
            foreach (var c in running.ToArray())
            {
                if (c.finished || !ReferenceEquals(c.owner, owner)) continue;
                if ((routine != null && ReferenceEquals(c.routine, routine)) || (co != null && ReferenceEquals(c, co)) || (name != null && c.methodName == name))
                    Kill(c);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in running.ToArray())
                if (!c.finished && ReferenceEquals(c.owner, owner)) Kill(c);
        }

        // a stopped coroutine does not resume whoever waits on it (as Unity)
        static void Kill(Coroutine c)
        {
            c.finished = true;
            running.Remove(c);
            if (c.child != null) Kill(c.child);
            foreach (var w in c.waiters) if (!w.finished && ReferenceEquals(w.child, c)) Kill(w);
            c.waiters.Clear();
        }
    }

    internal static class Invokes
    {
        class Entry { public MonoBehaviour owner; public string name; public double at; public float rate; public int frame; public bool dead; }
        static readonly List<Entry> entries = new List<Entry>();

        internal static void Clear() { entries.Clear(); }

        internal static void Add(MonoBehaviour owner, string name, float time, float rate)
        {
            if (Messages.FindNoArg(owner.GetType(), name) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            entries.Add(new Entry { owner = owner, name = name, at = Time.timeD + Math.Max(0f, time), rate = rate, frame = Time.frameCount });
        }

        internal static void Cancel(MonoBehaviour owner, string name)
        {
            foreach (var e in entries) if (ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) e.dead = true;
            entries.RemoveAll(e => e.dead);
        }

        internal static void Process()
        {
            foreach (var e in entries.ToArray())
            {
                if (e.dead) continue;
                if (e.owner.destroyed)
                {
                    e.dead = true;
                    continue;
                }
                if (Time.frameCount <= e.frame || Time.timeD + 1e-6 < e.at) continue;
                if (e.rate > 0) e.at += e.rate; else e.dead = true;
                e.frame = Time.frameCount;
                Messages.Call(e.owner, e.name);
            }
            entries.RemoveAll(e => e.dead);
        }
    }
}
