// Stand-in for DOTween: the list of running tweens and the hidden behaviour that updates them once
// a frame with Time.deltaTime. The behaviour lives on a "[DOTween]" object made at DOTween.Init or
// at the first tween; when the engine clears the scene (Engine.Cleared) all tweens are dropped and
// the object is made again when next needed.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent updater;
        static bool listening;

        internal static void EnsureUpdater()
        {
            if (!listening)
            {
                Engine.Cleared += Reset;
                listening = true;
            }
            if (updater == null)
            {
                GameObject holder = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                updater = holder.AddComponent<DOTweenComponent>();
            }
        }

        internal static void Add(Tween tween)
        {
            EnsureUpdater();
            tweens.Add(tween);
        }

        internal static void SetCapacity(int capacity)
        {
            if (tweens.Capacity < capacity)
            {
                tweens.Capacity = capacity;
            }
        }

        // Tweens made during this update (in callbacks) are not in the snapshot: they start next frame.
        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.killed)
                {
                    continue;
                }
                if (tween.hasTarget && tween.target == null)
                {
                    tween.killed = true;   // target destroyed: killed silently
                    continue;
                }
                if (tween.playing)
                {
                    tween.Update(deltaTime);
                }
            }
            tweens.RemoveAll(tween => tween.killed);
        }

        internal static void KillAll()
        {
            foreach (Tween tween in tweens)
            {
                tween.killed = true;
            }
            tweens.Clear();
        }

        internal static void SetPlayingAll(bool playing)
        {
            foreach (Tween tween in tweens)
            {
                tween.playing = playing;
            }
        }

        internal static void Play(UnityEngine.Object target)
        {
            foreach (Tween tween in tweens)
            {
                if (ReferenceEquals(tween.target, target))
                {
                    tween.playing = true;
                }
            }
        }

        // complete: jump to the end value and call OnComplete; otherwise kill silently.
        internal static void Kill(UnityEngine.Object target, bool complete)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.killed || !ReferenceEquals(tween.target, target))
                {
                    continue;
                }
                if (complete)
                {
                    tween.Complete();
                }
                else
                {
                    tween.killed = true;
                }
            }
            tweens.RemoveAll(tween => tween.killed);
        }

        static void Reset()
        {
            KillAll();
            updater = null;
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }
    }
}
