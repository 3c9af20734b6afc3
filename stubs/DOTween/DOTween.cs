// Stand-in for DOTween's static entry point: makes sequences and generic value tweens.
using DG.Tweening.Core;

namespace DG.Tweening
{
    /// <summary>
    /// Makes tweens that are not tied to a shortcut target.
    /// </summary>
    public static class DOTween
    {
        /// <summary>
        /// An empty sequence; fill it with Append and Insert.
        /// </summary>
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>
        /// Tweens an int through getter and setter to endValue over duration seconds.
        /// </summary>
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new ValueTweener<int>(null, getter, setter, endValue, duration, (a, b) => a + b);
        }

        /// <summary>
        /// Tweens a float through getter and setter to endValue over duration seconds.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(null, getter, setter, endValue, duration, (a, b) => a + b);
        }
    }
}
