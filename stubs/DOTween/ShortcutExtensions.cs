// Stand-in for DOTween: the shortcut extensions that make tweens on Transform (scale, world and
// local position, rotation as a lerp of eulerAngles), SpriteRenderer (alpha) and UI Image
// (fillAmount), DOPlay on a component's tweens and DOKill on a Transform's tweens.
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return VectorTween(target, duration, () => target.localScale, value => target.localScale = value, endValue);
        }

        public static Tween DOMoveX(this Transform target, float endValue, float duration)
        {
            return FloatTween(target, duration, () => target.position.x, value => target.position = WithX(target.position, value), endValue);
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            return FloatTween(target, duration, () => target.position.y, value => target.position = WithY(target.position, value), endValue);
        }

        public static Tween DOMoveZ(this Transform target, float endValue, float duration)
        {
            return FloatTween(target, duration, () => target.position.z, value => target.position = WithZ(target.position, value), endValue);
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return FloatTween(target, duration, () => target.localPosition.x, value => target.localPosition = WithX(target.localPosition, value), endValue);
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return FloatTween(target, duration, () => target.localPosition.y, value => target.localPosition = WithY(target.localPosition, value), endValue);
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return VectorTween(target, duration, () => target.localPosition, value => target.localPosition = value, endValue);
        }

        // Lerps eulerAngles, so (0, 360, 0) from (0, 0, 0) turns a full circle.
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return VectorTween(target, duration, () => target.eulerAngles, value => target.eulerAngles = value, endValue);
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return FloatTween(target, duration, () => target.color.a, value =>
            {
                Color color = target.color;
                color.a = value;
                target.color = color;
            }, endValue);
        }

        public static Tween DOFillAmount(this Image target, float endValue, float duration)
        {
            return FloatTween(target, duration, () => target.fillAmount, value => target.fillAmount = value, endValue);
        }

        // Resumes the paused tweens whose target is this component.
        public static void DOPlay(this Component target)
        {
            TweenManager.Play(target);
        }

        // complete: the tweens jump to their end values and call OnComplete; otherwise they just stop.
        public static void DOKill(this Transform target, bool complete)
        {
            TweenManager.Kill(target, complete);
        }

        // start * (1 - e) + end * e gives exactly start at 0 and exactly end at 1.
        static Tween FloatTween(UnityEngine.Object target, float duration, System.Func<float> get, System.Action<float> set, float endValue)
        {
            float start = 0f;
            return new Tween(target, duration, () => start = get(), e => set(start * (1f - e) + endValue * e));
        }

        static Tween VectorTween(UnityEngine.Object target, float duration, System.Func<Vector3> get, System.Action<Vector3> set, Vector3 endValue)
        {
            Vector3 start = Vector3.zero;
            return new Tween(target, duration, () => start = get(), e => set(start * (1f - e) + endValue * e));
        }

        static Vector3 WithX(Vector3 v, float x)
        {
            v.x = x;
            return v;
        }

        static Vector3 WithY(Vector3 v, float y)
        {
            v.y = y;
            return v;
        }

        static Vector3 WithZ(Vector3 v, float z)
        {
            v.z = z;
            return v;
        }
    }
}
