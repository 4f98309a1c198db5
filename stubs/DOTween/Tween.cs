// Stand-in for DOTween (Demigiant) core: Tween/Tweener/Sequence, the DOTween manager and DOVirtual.
// Tweens really run: a hidden "[DOTween]" object's Update advances them on the engine's clock.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This enum has no Flash eases or internal values, unlike DOTween's Ease.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce }

    public enum LoopType { Restart, Yoyo, Incremental }

    public abstract class Tween
    {
        internal float duration, delay, time, at;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool active = true, playing = true, started, done, unscaled, autoKill = true;
        internal Sequence parent;
        internal object target, id;
        internal TweenCallback onStart, onUpdate, onComplete, onKill;

        internal Tween() { DOTween.Add(this); }

        internal float FullDuration => duration <= 0 ? 0 : loops < 0 ? float.PositiveInfinity : duration * loops;

        public bool IsActive() => active;
        public bool IsPlaying() => active && playing && !done;

        // Puts the tween at 'to' seconds after it was created (its delay included), firing the callbacks it passes.
        internal void Goto(float to)
        {
            if (!active || done) return;
            if (target is UnityEngine.Object o && o == null) { Kill(); return; }
            time = to;
            float t = to - delay;
            if (t < 0) return;
            if (!started) { started = true; Startup(); Fire(onStart); if (!active) return; }
            done = t >= FullDuration;
            int loop = done ? Math.Max(loops, 1) - 1 : (int)(t / duration);
            float x = done ? 1 : (t - loop * duration) / duration;
            // Only Yoyo changes the curve here, so Incremental loops replay like Restart. In
            // DOTween, each Incremental loop carries on from where the previous one ended.
            if (loopType == LoopType.Yoyo && loop % 2 == 1) x = 1 - x;
            Apply(EaseManager.Evaluate(ease, x), loop);
            Fire(onUpdate);
            if (!done) return;
            Fire(onComplete);
            if (autoKill && parent == null) Kill();
        }

        internal virtual void Startup() { }
        internal abstract void Apply(float x, int loop);

        public void Complete()
        {
            if (active && !done && !float.IsInfinity(FullDuration)) Goto(delay + FullDuration);
        }

        public void Kill(bool complete = false)
        {
            if (complete) Complete();
            if (!active) return;
            active = false;
            DOTween.tweens.Remove(this);
            if (this is Sequence s) foreach (Tween c in s.items) c.Kill();
            Fire(onKill);
        }

        internal static void Fire(TweenCallback cb)
        {
            try { cb?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void SetFrom();
    }

    // A value moved from its current value (read when the tween starts) to an end value.
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> get;
        readonly DOSetter<T> set;
        readonly Func<T, T, float, T> lerp;
        T from, to;
        bool isFrom;

        internal ValueTweener(DOGetter<T> get, DOSetter<T> set, T to, float duration, Func<T, T, float, T> lerp)
        {
            this.get = get; this.set = set; this.to = to; this.duration = duration; this.lerp = lerp;
        }

        internal override void SetFrom() { isFrom = true; from = to; to = get(); set(from); }
        internal override void Startup() { if (!isFrom) from = get(); }
        internal override void Apply(float x, int loop) => set(lerp(from, to, x));
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();
        internal float lastAt;
        int lastLoop;

        internal Sequence() { ease = Ease.Linear; }

        internal Sequence Add(float at, Tween t)
        {
            DOTween.tweens.Remove(t);
            t.parent = this; t.at = lastAt = at;
            items.Add(t);
            duration = Math.Max(duration, at + t.delay + t.FullDuration);
            return this;
        }

        internal override void Apply(float x, int loop)
        {
            if (loop != lastLoop) { lastLoop = loop; foreach (Tween c in items) c.done = false; }
            float p = x * duration;
            foreach (Tween c in items.ToArray()) if (p >= c.at) c.Goto(p - c.at);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        public static void Init()
        {
            if (runner != null) return;
            tweens.Clear(); // a runner destroyed with its world (e.g. the engine reset) takes its tweens with it
            GameObject go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<DOTweenComponent>();
        }

        internal static void Add(Tween t) { Init(); tweens.Add(t); }

        internal static void Update(float dt, float unscaledDt)
        {
            foreach (Tween t in tweens.ToArray())
                if (t.active && t.playing && !t.done) t.Goto(t.time + (t.unscaled ? unscaledDt : dt));
        }

        public static Sequence Sequence() => new Sequence();

        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> hit = tweens.FindAll(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId));
            foreach (Tween t in hit) t.Kill(complete);
            return hit.Count;
        }

        public static int KillAll(bool complete = false)
        {
            Tween[] all = tweens.ToArray();
            foreach (Tween t in all) t.Kill(complete);
            return all.Length;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            new ValueTweener<float>(getter, setter, endValue, duration, (a, b, x) => a + (b - a) * x);
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            new ValueTweener<Vector2>(getter, setter, endValue, duration, (a, b, x) => a + (b - a) * x);
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            new ValueTweener<Vector3>(getter, setter, endValue, duration, (a, b, x) => a + (b - a) * x);
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            new ValueTweener<Color>(getter, setter, endValue, duration,
                (a, b, x) => new Color(a.r + (b.r - a.r) * x, a.g + (b.g - a.g) * x, a.b + (b.b - a.b) * x, a.a + (b.a - a.a) * x));

        internal static Tweener Punch(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Tweener t = new ValueTweener<Vector3>(getter, setter, punch, duration, (origin, p, x) =>
            {
                float s = Mathf.Sin(x * Mathf.PI * (2 * vibrato + 1)) * (1 - x);
                return origin + p * (s < 0 ? s * elasticity : s);
            });
            t.ease = Ease.Linear;
            return t;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = new Sequence { delay = delay, unscaled = ignoreTimeScale };
            s.onComplete = callback;
            return s;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // The hidden runner: advances every tween once a frame.
    public sealed class DOTweenComponent : MonoBehaviour
    {
        /// <summary>
        /// Every tween advances in Update. DOTween's Late, Fixed and Manual update types have no
        /// counterpart here.
        /// </summary>
        void Update() => DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
    }
}
