// Stand-in for HOTween: HOTween.To moves a Transform's position along a path plug-in (made by
// HOPath.MakePlugVector3Path) at even speed, over the duration per loop, restarting each loop
// (Loops(-1): forever). Relative paths are offsets from the target's position when the tween is made.
// Tweens are updated once a frame with Time.deltaTime by a hidden behaviour on a "[HOTween]" object;
// a tween whose target is destroyed drops out, and Engine.Cleared drops them all.
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Path;

namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear
    }

    public interface IHOTweenComponent
    {
        void Pause();
        void Play();
    }

    public class TweenParms
    {
        internal PlugVector3Path path;
        internal bool relative;
        internal int loops = 1;

        public TweenParms Prop(string propName, PlugVector3Path plugin, bool isRelative)
        {
            path = plugin;
            relative = isRelative;
            return this;
        }

        public TweenParms Loops(int loops)
        {
            this.loops = loops < 0 ? -1 : System.Math.Max(1, loops);
            return this;
        }

        // Linear is the only ease: the path is always run at even speed.
        public TweenParms Ease(EaseType easeType)
        {
            return this;
        }
    }

    public class Tweener : IHOTweenComponent
    {
        readonly Transform target;
        readonly float duration;
        readonly int loops;
        readonly Vector3[] points;      // world positions
        readonly float[] lengths;       // path length from the first point to each point
        float elapsed;
        bool paused;
        bool finished;

        internal Tweener(Transform target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            loops = parms.loops;
            Vector3 origin = parms.relative ? target.position : Vector3.zero;
            points = new Vector3[parms.path.points.Length];
            lengths = new float[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = origin + parms.path.points[i];
                lengths[i] = i == 0 ? 0f : lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            }
        }

        internal bool Dead
        {
            get { return finished || target == null; }
        }

        public void Pause()
        {
            paused = true;
        }

        public void Play()
        {
            paused = false;
        }

        internal void Update(float deltaTime)
        {
            if (paused || points.Length == 0)
            {
                return;
            }
            elapsed += deltaTime;
            if (duration <= 0f || (loops > 0 && elapsed >= duration * loops))
            {
                finished = true;
                target.position = points[points.Length - 1];
                return;
            }
            target.position = PointAt((elapsed % duration) / duration * lengths[lengths.Length - 1]);
        }

        Vector3 PointAt(float distance)
        {
            for (int i = 1; i < points.Length; i++)
            {
                if (distance <= lengths[i] && lengths[i] > lengths[i - 1])
                {
                    float f = (distance - lengths[i - 1]) / (lengths[i] - lengths[i - 1]);
                    return points[i - 1] * (1f - f) + points[i] * f;
                }
            }
            return points[points.Length - 1];
        }
    }

    public static class HOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static HOTweenComponent updater;
        static bool listening;

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            // Only a Transform's "position" along a path is tweened here.
            EnsureUpdater();
            Tweener tween = new Tweener((Transform)target, duration, parms);
            tweens.Add(tween);
            return tween;
        }

        public static List<IHOTweenComponent> GetAllTweens()
        {
            List<IHOTweenComponent> all = new List<IHOTweenComponent>();
            foreach (Tweener tween in tweens)
            {
                if (!tween.Dead)
                {
                    all.Add(tween);
                }
            }
            return all;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (!tween.Dead)
                {
                    tween.Update(deltaTime);
                }
            }
            tweens.RemoveAll(tween => tween.Dead);
        }

        static void EnsureUpdater()
        {
            if (!listening)
            {
                Engine.Cleared += Reset;
                listening = true;
            }
            if (updater == null)
            {
                GameObject holder = new GameObject("[HOTween]");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                updater = holder.AddComponent<HOTweenComponent>();
            }
        }

        static void Reset()
        {
            tweens.Clear();
            updater = null;
        }
    }

    internal class HOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            HOTween.Update(Time.deltaTime);
        }
    }
}
