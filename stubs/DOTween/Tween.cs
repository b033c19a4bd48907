// Stand-in for DOTween (DG.Tweening): tweens, sequences and their settings, stepped by a hidden runner each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, InBounce }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal TweenCallback onComplete;
        internal bool started, killed, inSequence;
        internal float position;

        internal float FullDuration => duration * (loops < 0 ? 1 : loops);

        internal abstract void Startup();
        internal abstract void Render(float value);
        internal virtual bool TargetsAlive() => target is null || target != null;

        // Renders the tween at a time along all its loops; true once the last loop has ended.
        internal bool Goto(float to)
        {
            if (!started) { started = true; Startup(); }
            position = to;
            int loop = 0;
            float t = 1f;
            if (duration > 0f)
            {
                loop = (int)(to / duration);
                t = to / duration - loop;
            }
            bool done = loops >= 0 && to >= duration * loops;
            if (done) { loop = Math.Max(loops, 1) - 1; t = 1f; }
            float e = Evaluate(ease, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - t : t);
            Render(loopType == LoopType.Incremental ? loop + e : e);
            return done;
        }

        /// <summary>
        /// DOTween's Kill takes an optional complete argument that can jump the tween to its end
        /// first; this stub has no such argument and only marks the tween killed.
        /// </summary>
        public void Kill() { killed = true; }

        /// <summary>
        /// Both arguments are ignored because this stub has no delays.
        /// </summary>
        public void Restart(bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (killed) return;
            if (started) Goto(0f); else position = 0f;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                default: return t;
            }
        }

        private static float OutBounce(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }

    // A tween of one value: startup reads the start value, render sets the value at a progress (1 = end, past 1 for incremental loops).
    public class Tweener : Tween
    {
        private readonly Action startup;
        private readonly Action<float> render;

        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float> render)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.render = render;
            ease = Ease.OutQuad;
            TweenRunner.Add(this);
        }

        internal override void Startup() => startup();
        internal override void Render(float value) => render(value);
    }

    // Only Join is used, so every tween of a sequence starts with it.
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> items = new List<Tween>();

        internal Sequence()
        {
            ease = Ease.Linear;
            TweenRunner.Add(this);
        }

        public Sequence Join(Tween t)
        {
            t.inSequence = true;
            items.Add(t);
            duration = Math.Max(duration, t.FullDuration);
            return this;
        }

        internal override void Startup() { }

        internal override void Render(float value)
        {
            float time = value * duration;
            foreach (var t in items)
            {
                if (t.killed) continue;
                if (t.Goto(Math.Min(time, t.FullDuration)))
                {
                    t.killed = true;
                    t.onComplete?.Invoke();
                }
            }
        }

        internal override bool TargetsAlive() => items.TrueForAll(t => t.TargetsAlive());
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // Tweens play from their creation on; nothing here pauses them.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }

    // The hidden object whose Update steps every live tween by scaled time; tweens on a destroyed target stop quietly.
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner runner;
        private readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            runner.tweens.Add(t);
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            foreach (var t in tweens.ToArray())
            {
                if (t.inSequence || t.killed || !t.TargetsAlive())
                {
                    t.killed |= !t.inSequence;
                    tweens.Remove(t);
                    continue;
                }
                try
                {
                    if (t.Goto(t.position + dt) && !t.killed)
                    {
                        t.killed = true;
                        tweens.Remove(t);
                        t.onComplete?.Invoke();
                    }
                }
                catch (Exception e)
                {
                    t.killed = true;
                    tweens.Remove(t);
                    Debug.LogError("DOTween: " + e);
                }
            }
        }
    }
}
