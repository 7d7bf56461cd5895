// Stand-in for DOTween: the static entry points DOTween.Init (SetCapacity), KillAll, PauseAll,
// PlayAll and DOVirtual.DelayedCall. Init's options are accepted and ignored: nothing is recycled,
// tweens on destroyed targets are always killed silently, and nothing is logged.
using DG.Tweening.Core;

namespace DG.Tweening
{
    public enum LogBehaviour
    {
        Verbose
    }

    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    public static class DOTween
    {
        public static IDOTweenInit Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
            TweenManager.EnsureUpdater();
            return new Settings();
        }

        // Kills every tween without calling its callbacks.
        public static void KillAll()
        {
            TweenManager.KillAll();
        }

        public static void PauseAll()
        {
            TweenManager.SetPlayingAll(false);
        }

        public static void PlayAll()
        {
            TweenManager.SetPlayingAll(true);
        }

        class Settings : IDOTweenInit
        {
            // Sequences are not supported, so only the tweeners' room is reserved.
            public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity)
            {
                TweenManager.SetCapacity(tweenersCapacity);
                return this;
            }
        }
    }

    public static class DOVirtual
    {
        // Calls callback once delay seconds have run out.
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return new Tween(null, 0f, () => { }, fraction => { }).SetDelay(delay).OnComplete(callback);
        }
    }
}
