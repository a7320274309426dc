// Stand-in for DOTween (namespace DG.Tweening, Demigiant's tween engine): tweens, sequences,
// delayed calls and their settings, moved on the engine's simulated clock from Engine.OnTick.
// Only what the game's scripts call, written from those calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these eases exist here; DOTween defines many more.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, OutSine, InCubic, InOutBack }
    public enum RotateMode { Fast, FastBeyond360 }
    /// <summary>
    /// Only Linear exists here; DOTween also has curved path types (CatmullRom, CubicBezier).
    /// </summary>
    public enum PathType { Linear }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    /// <summary>Anything that runs on the tween clock: a tweener, a sequence or a delayed call.</summary>
    public abstract class Tween
    {
        internal float duration, elapsed;
        internal bool active = true, playing = true, started, ignoreTimeScale;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal TweenCallback onComplete;
        internal Sequence owner;
        readonly UnityEngine.Object target;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = Math.Max(0f, duration);
            TweenManager.Add(this);
        }

        /// <summary>The tween's Unity target was destroyed: it is killed, as in DOTween's safe mode.</summary>
        internal bool TargetGone { get { return !ReferenceEquals(target, null) && target == null; } }

        /// <summary>Puts the tween at time t of its own timeline (taking start values on the first call).</summary>
        internal abstract void Goto(float t);

        internal void Finish()
        {
            active = false;
            TweenManager.Invoke(onComplete);
        }

        internal virtual void DoKill(bool complete)
        {
            if (!active) return;
            if (complete) TweenManager.Step(this, duration);
            active = false;
        }
    }

    /// <summary>A tween of one value from its value when the tween first runs to an end value.</summary>
    public class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply) : base(target, duration)
        {
            this.begin = begin;
            this.apply = apply;
        }

        internal override void Goto(float t)
        {
            if (!started)
            {
                started = true;
                if (begin != null) begin();
            }
            bool done = t >= duration;
            if (apply != null) apply(done ? 1f : Easing.Evaluate(ease, t / duration));
            if (done) Finish();
        }
    }

    /// <summary>Tweens and callbacks placed on one timeline; the sequence owns what it holds.</summary>
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
        }

        readonly List<Item> items = new List<Item>();
        float lastAt;

        internal Sequence() : base(null, 0f) { }

        internal Sequence Insert(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                TweenManager.Remove(tween);
                tween.owner = this;
                duration = Math.Max(duration, at + tween.duration);
            }
            items.Add(new Item { at = at, tween = tween, callback = callback });
            lastAt = at;
            return this;
        }

        internal float End { get { return duration; } }
        internal float LastAt { get { return lastAt; } }

        internal override void Goto(float t)
        {
            started = true;
            foreach (Item item in items.ToArray())
            {
                if (!active) return;
                if (item.at > t) continue;
                if (item.tween != null)
                {
                    if (item.tween.active) TweenManager.Step(item.tween, t - item.at);
                }
                else if (item.callback != null)
                {
                    TweenCallback cb = item.callback;
                    item.callback = null; // a callback fires once
                    TweenManager.Invoke(cb);
                }
            }
            if (active && t >= duration) Finish();
        }

        internal override void DoKill(bool complete)
        {
            if (!active) return;
            base.DoKill(complete);
            foreach (Item item in items)
                if (item.tween != null) item.tween.DoKill(false);
        }
    }

    static class Easing
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2f);
                case Ease.InCubic: return t * t * t;
                case Ease.InOutBack:
                    {
                        const float s = 1.70158f * 1.525f;
                        float u = t * 2f;
                        if (u < 1f) return 0.5f * u * u * ((s + 1f) * u - s);
                        u -= 2f;
                        return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
                    }
                default: return t * (2f - t); // OutQuad
            }
        }
    }

    /// <summary>Keeps the running tweens and advances them once a frame.</summary>
    static class TweenManager
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();

        static TweenManager()
        {
            Engine.OnTick += Tick;
            Engine.OnReset += () => KillAll(false);
        }

        internal static void Add(Tween t) { s_Tweens.Add(t); }
        internal static void Remove(Tween t) { s_Tweens.Remove(t); }

        static void Tick()
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (!t.active || t.owner != null) continue;
                if (t.TargetGone) { t.active = false; continue; }
                if (!t.playing) continue;
                t.elapsed += t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                Step(t, t.elapsed);
            }
            s_Tweens.RemoveAll(t => !t.active);
        }

        /// <summary>Moves one tween to time t; a failure kills that tween only.</summary>
        internal static void Step(Tween t, float time)
        {
            if (t.TargetGone) { t.active = false; return; }
            try { t.Goto(time); }
            catch (Exception e)
            {
                t.active = false;
                Debug.LogException(e);
            }
        }

        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static int KillAll(bool complete)
        {
            Tween[] all = s_Tweens.ToArray();
            s_Tweens.Clear();
            int killed = 0;
            foreach (Tween t in all)
            {
                if (!t.active || t.owner != null) continue;
                t.DoKill(complete);
                killed++;
            }
            return killed;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
        public static int KillAll(bool complete = false) { return TweenManager.KillAll(complete); }
    }

    public static class DOVirtual
    {
        /// <summary>Calls back after the delay (on unscaled time unless told otherwise, as DOTween does).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tweener(null, delay, null, null) { ignoreTimeScale = ignoreTimeScale, onComplete = callback };
        }
    }

    /// <summary>Settings chained on a tween; each returns the tween it was given.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        /// <summary>true: the tween runs on unscaled time, so it moves while Time.timeScale is 0.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.ignoreTimeScale = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        /// <summary>Runs the tween alongside the last thing added to the sequence.</summary>
        public static Sequence Join(this Sequence s, Tween t) { return s.Insert(s.LastAt, t, null); }

        /// <summary>Calls back once everything added before it has ended.</summary>
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { return s.Insert(s.End, null, callback); }
    }

    /// <summary>Control calls; each tolerates a null tween.</summary>
    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null) t.playing = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null) t.playing = true;
            return t;
        }

        /// <summary>Stops the tween; complete: first puts it at its end and calls OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) t.DoKill(complete);
        }

        public static bool IsActive(this Tween t) { return t != null && t.active; }
        public static bool IsPlaying(this Tween t) { return t != null && t.active && t.playing; }
    }
}
