// Stand-in for DOTween's enums and delegates; eases are accepted but nothing is interpolated.
namespace DG.Tweening
{
    /// <summary>
    /// Easing curve of a tween (kept for the API; the stand-in jumps to the end value).
    /// </summary>
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InOutQuad,
        InOutCubic,
        InBack,
        OutBack,
        OutBounce
    }

    /// <summary>
    /// How a tween loops: Restart starts each loop over, Yoyo plays every other loop backwards.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// How a rotation tween turns (kept for the API).
    /// </summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    /// <summary>
    /// A tween callback.
    /// </summary>
    public delegate void TweenCallback();
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// Reads the value a tween drives.
    /// </summary>
    public delegate T DOGetter<out T>();

    /// <summary>
    /// Writes the value a tween drives.
    /// </summary>
    public delegate void DOSetter<in T>(T pNewValue);
}
