// Stand-in for DOTween (DG.Tweening.Core): getter/setter delegates and the tweener that moves one
// value (float, int, Vector3) from its start to its end. Own code.
using System;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// Arithmetic for the tweened value types.
    internal sealed class ValueOps<T>
    {
        public Func<T, T, T> Add;
        public Func<T, T, T> Sub;
        public Func<T, float, T> Scale;
        public Func<T, T> Snap;
    }

    internal static class ValueOps
    {
        public static readonly ValueOps<float> Float = new ValueOps<float>
        {
            Add = (a, b) => a + b,
            Sub = (a, b) => a - b,
            Scale = (a, f) => a * f,
            Snap = a => (float)Math.Round(a)
        };

        public static readonly ValueOps<int> Int = new ValueOps<int>
        {
            Add = (a, b) => a + b,
            Sub = (a, b) => a - b,
            Scale = (a, f) => (int)Math.Round(a * f),
            Snap = a => a
        };

        public static readonly ValueOps<Vector3> Vector3 = new ValueOps<Vector3>
        {
            Add = (a, b) => new UnityEngine.Vector3(a.x + b.x, a.y + b.y, a.z + b.z),
            Sub = (a, b) => new UnityEngine.Vector3(a.x - b.x, a.y - b.y, a.z - b.z),
            Scale = (a, f) => new UnityEngine.Vector3(a.x * f, a.y * f, a.z * f),
            Snap = a => new UnityEngine.Vector3((float)Math.Round(a.x), (float)Math.Round(a.y), (float)Math.Round(a.z))
        };
    }

    /// value = start + change * eased (+ change per Incremental loop already done).
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly ValueOps<T> ops;
        private readonly T endValue;
        private T startValue;
        private T change;
        private T end;
        internal bool snapping;
        /// Optional: turns (start, end) into the end actually used (shortest rotation).
        internal Func<T, T, T> adjustEnd;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, ValueOps<T> ops)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.ops = ops;
        }

        internal override void Startup()
        {
            startValue = getter();
            end = isRelative ? ops.Add(startValue, endValue) : endValue;
            if (!isRelative && adjustEnd != null) end = adjustEnd(startValue, end);
            change = ops.Sub(end, startValue);
        }

        internal override void Apply(float eased, int increments)
        {
            T value;
            if (increments == 0 && eased == 1f) value = end;
            else if (increments == 0 && eased == 0f) value = startValue;
            else value = ops.Add(startValue, ops.Scale(change, eased + increments));
            if (snapping) value = ops.Snap(value);
            setter(value);
        }
    }
}
