// Stand-in for DOTween (DG.Tweening.Core.Easing): the easing curves, from the usual textbook
// formulas (progress 0..1 in, eased progress out; Back overshoots, Elastic springs, Bounce bounces).
using System;

namespace DG.Tweening.Core.Easing
{
    internal static class EaseFunctions
    {
        /// <summary>
        /// Back eases always use this fixed overshoot, while DOTween takes it per tween through
        /// SetEase's overshoot argument, which defaults to this same value.
        /// </summary>
        private const float BackOvershoot = 1.70158f;
        private const float PiOver2 = (float)(Math.PI / 2);
        private const float TwoPi = (float)(Math.PI * 2);

        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * PiOver2);
                case Ease.OutSine: return (float)Math.Sin(t * PiOver2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutQuad: return InOut(t, x => x * x);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return Out(t, x => x * x * x);
                case Ease.InOutCubic: return InOut(t, x => x * x * x);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return Out(t, x => x * x * x * x);
                case Ease.InOutQuart: return InOut(t, x => x * x * x * x);
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: return Out(t, x => x * x * x * x * x);
                case Ease.InOutQuint: return InOut(t, x => x * x * x * x * x);
                case Ease.InExpo: return ExpoIn(t);
                case Ease.OutExpo: return Out(t, ExpoIn);
                case Ease.InOutExpo: return InOut(t, ExpoIn);
                case Ease.InCirc: return CircIn(t);
                case Ease.OutCirc: return Out(t, CircIn);
                case Ease.InOutCirc: return InOut(t, CircIn);
                case Ease.InElastic: return ElasticIn(t);
                case Ease.OutElastic: return Out(t, ElasticIn);
                case Ease.InOutElastic: return InOut(t, ElasticIn);
                case Ease.InBack: return BackIn(t);
                case Ease.OutBack: return Out(t, BackIn);
                case Ease.InOutBack: return InOut(t, BackIn);
                case Ease.InBounce: return 1f - BounceOut(1f - t);
                case Ease.OutBounce: return BounceOut(t);
                case Ease.InOutBounce: return InOut(t, x => 1f - BounceOut(1f - x));
                default: return -t * (t - 2f);
            }
        }

        // The "out" curve mirrors the "in" one; "in-out" runs "in" on the first half, "out" on the second.
        private static float Out(float t, Func<float, float> easeIn)
        {
            return 1f - easeIn(1f - t);
        }

        private static float InOut(float t, Func<float, float> easeIn)
        {
            return t < 0.5f ? easeIn(t * 2f) / 2f : 1f - easeIn((1f - t) * 2f) / 2f;
        }

        private static float ExpoIn(float t)
        {
            return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
        }

        private static float CircIn(float t)
        {
            return 1f - (float)Math.Sqrt(1f - t * t);
        }

        private static float BackIn(float t)
        {
            return t * t * ((BackOvershoot + 1f) * t - BackOvershoot);
        }

        private static float ElasticIn(float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            // The elastic period and amplitude are fixed here, while DOTween lets a tween set them
            // through SetEase's amplitude and period arguments.
            const float period = 0.3f;
            const float shift = period / 4f;
            float x = t - 1f;
            return -(float)(Math.Pow(2, 10 * x) * Math.Sin((x - shift) * TwoPi / period));
        }

        private static float BounceOut(float t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
