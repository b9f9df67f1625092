// A small working replacement for DOTween (not DOTween's code): tweens that run on scaled time,
// advanced each frame by a hidden MonoBehaviour that the first tween creates. Start values are taken
// when a tween starts (after its delay); the end value is set exactly on completion, then OnComplete.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween's Ease has many more values and starts with Unset, so these five have other numeric
    /// values here.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, InQuart, InOutQuart }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal object target;
        internal bool started, completed, inSequence;

        internal abstract void Begin();
        internal abstract void Apply(float eased);

        /// <summary>Moves the tween to t seconds after it was created; true once complete.</summary>
        internal virtual bool Goto(float t)
        {
            if (completed) return true;
            if (t < delay) return false;
            if (!started) { started = true; Begin(); }
            var p = duration <= 0 ? 1 : Math.Min(1, (t - delay) / duration);
            Apply(p >= 1 ? 1 : Evaluate(ease, p));
            if (p < 1) return false;
            completed = true;
            onComplete?.Invoke();
            return true;
        }

        static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InQuad: return p * p;
                case Ease.InQuart: return p * p * p * p;
                case Ease.InOutQuart: return p < 0.5f ? 8 * p * p * p * p : 1 - 8 * (1 - p) * (1 - p) * (1 - p) * (1 - p);
                default: return 1 - (1 - p) * (1 - p);
            }
        }
    }

    public abstract class Tweener : Tween { }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float lastAt;

        public Sequence Append(Tween t) { lastAt = duration; return Insert(lastAt, t); }
        public Sequence Join(Tween t) => Insert(lastAt, t);
        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        Sequence Insert(float at, Tween t)
        {
            t.inSequence = true;
            items.Add((at, t));
            duration = Math.Max(duration, at + t.delay + t.duration);
            return this;
        }

        internal override void Begin() { }
        internal override void Apply(float eased) { }

        internal override bool Goto(float t)
        {
            foreach (var (at, tween) in items)
                if (t >= at) tween.Goto(t - at);
            return base.Goto(t);
        }
    }

    public static partial class DOTween
    {
        static List<Tween> tweens = new List<Tween>();
        static GameObject driver;

        class Driver : MonoBehaviour
        {
            void Update() => DOTween.Update(Time.deltaTime);
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (driver == null)
            {
                driver = new GameObject("[DOTween]");
                driver.AddComponent<Driver>();
            }
            tweens.Add(tween);
            return tween;
        }

        static void Update(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                bool done = t.inSequence || t.target is UnityEngine.Object o && o == null;
                if (!done)
                {
                    t.elapsed += deltaTime;
                    try { done = t.Goto(t.elapsed); }
                    catch (Exception e) { Console.Error.WriteLine(e); done = true; }
                }
                if (done) tweens.Remove(t);
            }
        }

        public static Sequence Sequence() => Add(new Sequence());

        /// <summary>True while a tween on that target has not completed.</summary>
        public static bool IsTweening(object targetOrId) => tweens.Exists(t => t.target == targetOrId && !t.completed);

        /// <summary>
        /// DOTween's overload returns TweenerCore&lt;Vector3, Vector3, VectorOptions&gt;, while
        /// this stub returns a plain Tweener.
        /// </summary>
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Create(getter, setter, (s, e) => Lerp(s, endValue, e), duration, null);

        internal static TweenerCore<T, T, object> Create<T>(DOGetter<T> getter, DOSetter<T> setter, Func<T, float, T> evaluate, float duration, object target) =>
            Add(new TweenerCore<T, T, object> { getter = getter, setter = setter, evaluate = evaluate, duration = duration, target = target });

        internal static float Lerp(float a, float b, float e) => e >= 1 ? b : a + (b - a) * e;
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float e) => new Vector3(Lerp(a.x, b.x, e), Lerp(a.y, b.y, e), Lerp(a.z, b.z, e));
    }

    public static partial class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        public TPlugOptions plugOptions;
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal Func<T1, float, T1> evaluate;
        T1 start;

        internal override void Begin() => start = getter();
        internal override void Apply(float eased) => setter(evaluate(start, eased));
    }
}
