// Stand-in for the timers the plugins keep inside themselves, shared by the plugin stand-ins: a
// frame-ticked list of delayed calls (Master Audio's delayed sounds, the billing store's answers),
// run from Engine.OnFrameUpdate and emptied by Engine.OnReset. An exception in a call is reported
// as the engine reports script exceptions.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandinPlugins
{
    internal static class PluginClock
    {
        private sealed class Pending
        {
            public float TimeLeft;
            public Action Call;
        }

        private static readonly List<Pending> pending = new List<Pending>();

        static PluginClock()
        {
            Engine.OnFrameUpdate += Tick;
            Engine.OnReset += () => pending.Clear();
        }

        /// Runs the call on the first frame at least that many seconds (of Time.deltaTime) from now.
        public static void After(float seconds, Action call)
        {
            pending.Add(new Pending { TimeLeft = seconds, Call = call });
        }

        private static void Tick()
        {
            if (pending.Count == 0) return;
            float dt = Time.deltaTime;
            var due = new List<Pending>();
            foreach (var p in pending.ToArray())
            {
                p.TimeLeft -= dt;
                if (p.TimeLeft <= 0.0001f)
                {
                    pending.Remove(p);
                    due.Add(p);
                }
            }
            foreach (var p in due)
            {
                try
                {
                    p.Call();
                }
                catch (Exception e)
                {
                    Engine.ReportException(e);
                }
            }
        }
    }
}
