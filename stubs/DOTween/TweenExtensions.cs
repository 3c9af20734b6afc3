// Stand-in for DOTween's chainable tween settings and tween control methods.
namespace DG.Tweening
{
    /// <summary>
    /// Settings chained on a tween before it runs; each returns the tween.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Sets the easing curve; the stand-in does not interpolate, so it changes nothing.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        /// <summary>
        /// Plays the tween loops times (-1: forever), restarting each loop.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return t.SetLoops(loops, LoopType.Restart);
        }

        /// <summary>
        /// Plays the tween loops times (-1: forever); an even number of yoyo loops ends at the start value.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.Loops = loops;
            t.LoopType = loopType;
            return t;
        }

        /// <summary>
        /// Waits delay seconds before the tween starts.
        /// </summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.Delay = delay;
            return t;
        }

        /// <summary>
        /// With true, the end value is the start value plus the given end value.
        /// </summary>
        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (isRelative)
            {
                t.MakeRelative();
            }
            return t;
        }

        /// <summary>
        /// With true, the tween runs on unscaled time (Time.timeScale does not slow it).
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.Unscaled = isIndependentUpdate;
            return t;
        }

        /// <summary>
        /// Sets the callback run once when the tween starts (after its delay).
        /// </summary>
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.OnStartCallback = action;
            return t;
        }

        /// <summary>
        /// Sets the callback run each frame the tween runs, after its value is set.
        /// </summary>
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.OnUpdateCallback = action;
            return t;
        }

        /// <summary>
        /// Sets the callback run when the tween completes (never for infinite loops).
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.OnCompleteCallback = action;
            return t;
        }

        /// <summary>
        /// Makes the tween go from the given value to the target's current value: the target
        /// takes the given value at once.
        /// </summary>
        public static Tweener From(this Tweener t)
        {
            t.MakeFrom();
            return t;
        }

        /// <summary>
        /// Adds the tween at the end of the sequence.
        /// </summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.Duration, t);
            return s;
        }

        /// <summary>
        /// Adds the tween at the given time of the sequence.
        /// </summary>
        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Add(atPosition, t);
            return s;
        }
    }

    /// <summary>
    /// Control of a made tween.
    /// </summary>
    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween where it is, without completing it or calling OnComplete.
        /// </summary>
        public static void Kill(this Tween t)
        {
            t.Dead = true;
        }

        /// <summary>
        /// True until the tween completes or is killed.
        /// </summary>
        public static bool IsActive(this Tween t)
        {
            return !t.Dead;
        }

        /// <summary>
        /// Puts the target back to its start value(s) and pauses the tween at its start.
        /// </summary>
        public static void Rewind(this Tween t, bool includeDelay)
        {
            if (t.Dead)
            {
                return;
            }
            t.ApplyStart();
            t.Elapsed = 0;
            t.Started = false;
            t.ReachedEnd = false;
            t.Paused = true;
        }
    }
}
