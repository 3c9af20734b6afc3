// Stand-in for DOTween's shortcut tweens on Unity objects: each drives one property of its target.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens of transforms, UI elements and materials, made with (endValue, duration); the target is the object tweened.
    /// </summary>
    public static class ShortcutExtensions
    {
        /// <summary>Tweens the local scale to endValue on all three axes.</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Tweens the local scale.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        /// <summary>Tweens the local scale on the x axis.</summary>
        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.localScale.x, x =>
            {
                var s = target.localScale;
                s.x = x;
                target.localScale = s;
            }, endValue, duration);
        }

        /// <summary>Tweens the local scale on the y axis.</summary>
        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.localScale.y, y =>
            {
                var s = target.localScale;
                s.y = y;
                target.localScale = s;
            }, endValue, duration);
        }

        /// <summary>Tweens the local scale on the z axis.</summary>
        public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.localScale.z, z =>
            {
                var s = target.localScale;
                s.z = z;
                target.localScale = s;
            }, endValue, duration);
        }

        /// <summary>Tweens the world position.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, () => target.position, v => target.position = v, endValue, duration);
        }

        /// <summary>Tweens the local position on the x axis.</summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.localPosition.x, x =>
            {
                var p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue, duration);
        }

        /// <summary>Tweens the local position on the y axis.</summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.localPosition.y, y =>
            {
                var p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration);
        }

        /// <summary>Tweens the world rotation to the given Euler angles.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
        }

        /// <summary>Tweens the local rotation to the given Euler angles (the mode only changes the path).</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return Make(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
        }

        /// <summary>Tweens the anchored position on the x axis.</summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return Make(target, () => target.anchoredPosition.x, x =>
            {
                var p = target.anchoredPosition;
                p.x = x;
                target.anchoredPosition = p;
            }, endValue, duration);
        }

        /// <summary>Tweens the anchored position on the y axis.</summary>
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return Make(target, () => target.anchoredPosition.y, y =>
            {
                var p = target.anchoredPosition;
                p.y = y;
                target.anchoredPosition = p;
            }, endValue, duration);
        }

        /// <summary>Tweens the colour's alpha.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Make(target, () => target.color.a, a =>
            {
                var c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        /// <summary>Tweens the colour.</summary>
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new ValueTweener<Color>(target, () => target.color, c => target.color = c, endValue, duration,
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));
        }

        /// <summary>Tweens the fill amount.</summary>
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return Make(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration);
        }

        /// <summary>Tweens the slider value.</summary>
        public static Tweener DOValue(this Slider target, float endValue, float duration)
        {
            return Make(target, () => target.value, f => target.value = f, endValue, duration);
        }

        /// <summary>Tweens the scroll position.</summary>
        public static Tweener DONormalizedPos(this ScrollRect target, Vector2 endValue, float duration)
        {
            return new ValueTweener<Vector2>(target, () => target.normalizedPosition, v => target.normalizedPosition = v, endValue, duration,
                (a, b) => a + b);
        }

        /// <summary>Tweens the material colour's alpha.</summary>
        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return Make(target, () => target.color.a, a =>
            {
                var c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        /// <summary>Completes at once every running tween of the component; returns how many.</summary>
        public static int DOComplete(this Component target)
        {
            return TweenDriver.Complete(target);
        }

        /// <summary>Completes at once every running tween of the material; returns how many.</summary>
        public static int DOComplete(this Material target)
        {
            return TweenDriver.Complete(target);
        }

        private static Tweener Make(Object target, Core.DOGetter<float> getter, Core.DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(target, getter, setter, endValue, duration, (a, b) => a + b);
        }

        private static Tweener Make(Object target, Core.DOGetter<Vector3> getter, Core.DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, getter, setter, endValue, duration, (a, b) => a + b);
        }
    }
}
