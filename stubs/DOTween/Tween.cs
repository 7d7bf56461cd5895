// Stand-in for DOTween: the tween itself, its settings (SetEase, SetDelay, SetLoops, OnStart,
// OnComplete, chained as extension methods) and the easing curves. A tween reads its start value
// at the first update after its delay, calls OnStart, eases towards its end value (restarting from
// the start value on each loop) and calls OnComplete after its last loop.
// Default ease when none is set: Ease.OutQuad (as in DOTween).
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
        InCirc,
        OutCubic,
        InOutBack,
        OutBounce
    }

    public enum RotateMode
    {
        FastBeyond360
    }

    public class Tween
    {
        internal readonly UnityEngine.Object target;   // null for DOVirtual calls
        internal readonly bool hasTarget;
        internal readonly float duration;
        internal float delay;
        internal int loops = 1;                         // -1: forever
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal bool playing = true;
        internal bool killed;

        readonly System.Action begin;                   // reads the start value
        readonly System.Action<float> apply;            // sets the value at an eased fraction: 0 start, 1 end
        bool started;
        float time;                                     // seconds played, the delay included

        internal Tween(UnityEngine.Object target, float duration, System.Action begin, System.Action<float> apply)
        {
            this.target = target;
            hasTarget = (object)target != null;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            TweenManager.Add(this);
        }

        internal void Update(float deltaTime)
        {
            time += deltaTime;
            if (time < delay)
            {
                return;
            }
            if (!started)
            {
                started = true;
                begin();
                onStart?.Invoke();
                if (killed)
                {
                    return;
                }
            }
            float played = time - delay;
            if (duration <= 0f || (loops > 0 && played >= duration * loops))
            {
                Complete();
                return;
            }
            apply(EaseCurves.Evaluate(ease, (played % duration) / duration));
        }

        // Jumps to the end value, kills the tween and calls OnComplete.
        internal void Complete()
        {
            if (!started)
            {
                started = true;
                begin();
            }
            killed = true;
            apply(1f);
            onComplete?.Invoke();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        // Each loop restarts from the start value; -1 loops forever.
        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.loops = loops < 0 ? -1 : System.Math.Max(1, loops);
            return tween;
        }

        public static T OnStart<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onStart = action;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    // Standard easing formulas: fraction of time (0..1) to fraction of the way (0 at 0, 1 at 1).
    internal static class EaseCurves
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InCirc:
                    return 1f - Mathf.Sqrt(1f - t * t);
                case Ease.OutCubic:
                    t -= 1f;
                    return t * t * t + 1f;
                case Ease.InOutBack:
                    return InOutBack(t);
                case Ease.OutBounce:
                    return OutBounce(t);
                default:
                    return t * (2f - t);   // OutQuad
            }
        }

        static float InOutBack(float t)
        {
            const float s = 1.70158f * 1.525f;
            t *= 2f;
            if (t < 1f)
            {
                return 0.5f * t * t * ((s + 1f) * t - s);
            }
            t -= 2f;
            return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
        }

        static float OutBounce(float t)
        {
            if (t < 1f / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
