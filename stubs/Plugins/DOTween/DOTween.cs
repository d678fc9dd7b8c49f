// Stand-in for DOTween (DG.Tweening): the DOTween static entry points (generic To/ToAlpha tweens,
// Kill and IsTweening by target) and the shortcut extensions the game calls on transforms and
// components. Each shortcut targets the object it is called on, so Kill/IsTweening by target work.
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(getter, setter, endValue, duration, ValueOps.Float);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new ValueTweener<int>(getter, setter, endValue, duration, ValueOps.Int);
        }

        /// Tweens only the alpha of a colour.
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(() => getter().a, a =>
            {
                Color c = getter();
                c.a = a;
                setter(c);
            }, endValue, duration, ValueOps.Float);
        }

        /// Kills every live tween with this target; returns how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            var found = TweenScheduler.Live(targetOrId);
            foreach (var tween in found) tween.Kill(complete);
            return found.Count;
        }

        /// True while a tween with this target is alive (waiting out its delay, playing or paused).
        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            foreach (var tween in TweenScheduler.Live(targetOrId))
                if (!alsoCheckIfIsPlaying || tween.IsPlaying()) return true;
            return false;
        }
    }

    public static class ShortcutExtensions
    {
        private static T Target<T>(T tween, object target) where T : Tween
        {
            tween.target = target;
            return tween;
        }

        private static Tweener Vector3Tween(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
                Vector3 endValue, float duration, bool snapping)
        {
            var tween = new ValueTweener<Vector3>(getter, setter, endValue, duration, ValueOps.Vector3);
            tween.snapping = snapping;
            return Target(tween, target);
        }

        private static Tweener FloatTween(object target, DOGetter<float> getter, DOSetter<float> setter,
                float endValue, float duration, bool snapping = false)
        {
            var tween = new ValueTweener<float>(getter, setter, endValue, duration, ValueOps.Float);
            tween.snapping = snapping;
            return Target(tween, target);
        }

        // Transform

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector3Tween(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector3Tween(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            }, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, y, p.z);
            }, endValue, duration, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector3Tween(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return RotateTween(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration, mode);
        }

        private static Tweener RotateTween(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
                Vector3 endValue, float duration, RotateMode mode)
        {
            var tween = new ValueTweener<Vector3>(getter, setter, endValue, duration, ValueOps.Vector3);
            if (mode == RotateMode.Fast)
                tween.adjustEnd = (start, end) => new Vector3(
                    start.x + ShortestDelta(start.x, end.x),
                    start.y + ShortestDelta(start.y, end.y),
                    start.z + ShortestDelta(start.z, end.z));
            return Target(tween, target);
        }

        private static float ShortestDelta(float from, float to)
        {
            float delta = (to - from) % 360f;
            if (delta > 180f) delta -= 360f;
            if (delta < -180f) delta += 360f;
            return delta;
        }

        // RectTransform

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.anchoredPosition.y, y =>
            {
                Vector2 p = target.anchoredPosition;
                target.anchoredPosition = new Vector2(p.x, y);
            }, endValue, duration, snapping);
        }

        // Fades and colours

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return FloatTween(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Target(DOTween.ToAlpha(() => target.color, c => target.color = c, endValue, duration), target);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Target(DOTween.ToAlpha(() => target.color, c => target.color = c, endValue, duration), target);
        }

        // Kill by target

        /// Kills the tweens whose target is this component (or transform); returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        /// Sends the tweens whose target is this component back to their start; returns how many.
        public static int DORewind(this Component target)
        {
            var found = TweenScheduler.Live(target);
            foreach (var tween in found) tween.Rewind();
            return found.Count;
        }
    }
}
