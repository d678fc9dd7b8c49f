// Stand-in for DOTween (DG.Tweening): tweens, their settings and the scheduler that plays them.
// Own code written from how the game calls it. Tweens advance by Time.deltaTime once a frame from
// Engine.OnFrameUpdate; Engine.OnReset drops them all. A tween waits out its delay, then takes its
// start value (so chained delayed tweens start where the previous one ended), eases towards the
// end value, loops (Restart, Yoyo, Incremental), calls OnComplete and is killed (auto-kill).
// A tween whose target is a destroyed object is killed quietly; one whose getter/setter throws is
// killed and the exception reported as the engine reports script exceptions.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast }

    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    public abstract class Tween
    {
        /// The object the tween animates (a transform, a component...), used by Kill/IsTweening by target.
        public object target;

        internal float duration;
        internal float delay;
        internal double delayElapsed;
        internal double elapsed;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative;
        internal bool autoKill = true;
        internal bool playing = true;
        internal bool started;
        internal bool completed;
        internal bool killed;
        internal TweenCallback onComplete;

        internal Tween()
        {
            TweenScheduler.Add(this);
        }

        /// Takes the start value (and the relative end) as the tween starts.
        internal abstract void Startup();

        /// Sets the animated value: eased is the eased progress of this loop, increments the number
        /// of whole changes already added by Incremental loops.
        internal abstract void Apply(float eased, int increments);

        public bool IsPlaying()
        {
            return !killed && playing && !completed;
        }

        /// Kills the tween; with complete, first sends it to its end and calls OnComplete
        /// (a tween with infinite loops has no end and is only killed).
        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete) Complete();
            if (killed) return;
            killed = true;
        }

        /// Sends the tween to its end value and calls OnComplete (ignored for infinite loops).
        public void Complete()
        {
            if (killed || completed || loops < 0) return;
            if (!SafeStart()) return;
            elapsed = duration * loops;
            Evaluate();
        }

        /// Sends the tween back to its start value and pauses it.
        public void Rewind()
        {
            if (killed) return;
            if (started) Apply(0f, 0);
            elapsed = 0;
            delayElapsed = 0;
            completed = false;
            playing = false;
        }

        internal bool TargetGone()
        {
            var unityTarget = target as UnityEngine.Object;
            return !ReferenceEquals(unityTarget, null) && unityTarget == null;
        }

        private bool SafeStart()
        {
            if (started) return true;
            started = true;
            try
            {
                Startup();
            }
            catch (Exception e)
            {
                Fail(e);
                return false;
            }
            return !killed;
        }

        /// The getter or setter threw: the tween is killed; unless its object is simply gone
        /// (destroyed), the exception is reported as the engine reports script exceptions.
        private void Fail(Exception e)
        {
            KillQuietly();
            if (!(e is MissingReferenceException) && !TargetGone()) Engine.ReportException(e);
        }

        internal void KillQuietly()
        {
            if (killed) return;
            killed = true;
        }

        /// One frame of dt seconds.
        internal void Update(float dt)
        {
            if (killed || completed || !playing) return;
            if (TargetGone())
            {
                KillQuietly();
                return;
            }
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = (float)(delayElapsed - delay);
                delayElapsed = delay;
            }
            if (!SafeStart()) return;
            elapsed += dt;
            Evaluate();
        }

        private void Evaluate()
        {
            int loopCount = loops == 0 ? 1 : loops;
            bool finished = loopCount > 0 && (duration <= 0f || elapsed >= duration * loopCount - 0.00001f);
            int loopIndex;
            float t;
            if (finished)
            {
                loopIndex = loopCount - 1;
                t = 1f;
            }
            else if (duration <= 0f)
            {
                loopIndex = 0;
                t = 1f;
            }
            else
            {
                loopIndex = (int)(elapsed / duration);
                t = (float)((elapsed - loopIndex * (double)duration) / duration);
            }
            bool backwards = loopType == LoopType.Yoyo && loopIndex % 2 == 1;
            float eased = EaseFunctions.Evaluate(ease, backwards ? 1f - t : t);
            int increments = loopType == LoopType.Incremental ? loopIndex : 0;
            try
            {
                Apply(eased, increments);
            }
            catch (Exception e)
            {
                Fail(e);
                return;
            }
            if (finished && !killed)
            {
                completed = true;
                Invoke(onComplete);
                if (autoKill) Kill();
            }
        }

        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Engine.ReportException(e);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    /// The scheduler: every live tween, advanced once a frame in creation order.
    internal static class TweenScheduler
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static TweenScheduler()
        {
            Engine.OnFrameUpdate += Tick;
            Engine.OnReset += () => tweens.Clear();
        }

        internal static void Add(Tween tween)
        {
            tweens.Add(tween);
        }

        internal static void Tick()
        {
            if (tweens.Count == 0) return;
            float dt = Time.deltaTime;
            foreach (var tween in tweens.ToArray()) tween.Update(dt);
            tweens.RemoveAll(t => t.killed);
        }

        internal static List<Tween> Live(object target)
        {
            var found = new List<Tween>();
            if (target == null) return found;
            foreach (var tween in tweens)
                if (!tween.killed && ReferenceEquals(tween.target, target)) found.Add(tween);
            return found;
        }
    }

    /// Chained settings, typed so a chain keeps the tween's own type.
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.isRelative = isRelative;
            return t;
        }

        /// loops: -1 for infinite.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
