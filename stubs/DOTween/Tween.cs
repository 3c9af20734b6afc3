// Stand-in for DOTween's Tween, Tweener and Sequence: nothing is interpolated; the end value is set when the time is up.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    /// <summary>
    /// A timed change run by the frame loop. It starts the frame after it is made, calls OnStart
    /// once its delay is over and OnUpdate each frame after, and when delay + duration x loops has
    /// passed it sets its end value and completes (OnComplete), after which it is no longer active.
    /// With infinite loops (-1) it sets its end value after one loop and stays active until killed.
    /// </summary>
    public abstract class Tween
    {
        internal const double Epsilon = 1e-6;

        internal readonly UnityEngine.Object Target;
        internal float Delay;
        internal float Duration;
        internal int Loops = 1;
        internal LoopType LoopType;
        internal bool Unscaled;
        internal TweenCallback OnStartCallback;
        internal TweenCallback OnUpdateCallback;
        internal TweenCallback OnCompleteCallback;
        internal Sequence Parent;
        internal int StartFrame;
        internal double Elapsed;
        internal bool Started;
        internal bool ReachedEnd;
        internal bool Dead;
        internal bool Paused;

        internal Tween(UnityEngine.Object target, float duration)
        {
            Target = target;
            Duration = duration;
            TweenDriver.Add(this);
        }

        /// <summary>
        /// Time from the start to the end value: the delay plus one pass per loop (one for infinite loops).
        /// </summary>
        internal double EndTime
        {
            get { return Delay + (double)Duration * Math.Max(Loops, 1); }
        }

        /// <summary>
        /// True when an even number of yoyo loops brings the target back to its start value.
        /// </summary>
        internal bool EndsAtStart
        {
            get { return LoopType == LoopType.Yoyo && Loops > 0 && Loops % 2 == 0; }
        }

        /// <summary>
        /// Moves the tween to the given time since it started, firing what that time reaches.
        /// A tween whose target was destroyed dies without completing.
        /// </summary>
        internal void GoTo(double time)
        {
            if (Dropped())
            {
                return;
            }
            Elapsed = time;
            if (time + Epsilon < Delay)
            {
                return;
            }
            if (!Started)
            {
                Started = true;
                Invoke(OnStartCallback);
            }
            Advance(time - Delay);
            if (Dead || ReachedEnd || time + Epsilon < EndTime)
            {
                Invoke(OnUpdateCallback);
                return;
            }
            ReachedEnd = true;
            ApplyEnd();
            Invoke(OnUpdateCallback);
            if (Loops != -1)
            {
                Finish();
            }
        }

        /// <summary>
        /// Sets the end value at once (if not yet set) and completes.
        /// </summary>
        internal void Complete()
        {
            if (Dropped())
            {
                return;
            }
            if (!ReachedEnd)
            {
                ReachedEnd = true;
                ApplyEnd();
            }
            Finish();
        }

        /// <summary>Steps nested tweens; plain tweens have none.</summary>
        internal virtual void Advance(double time)
        {
        }

        /// <summary>Sets the value the tween ends at.</summary>
        internal abstract void ApplyEnd();

        /// <summary>Puts back the value the tween started from.</summary>
        internal abstract void ApplyStart();

        /// <summary>Makes the end value relative to the start value.</summary>
        internal virtual void MakeRelative()
        {
        }

        /// <summary>
        /// True when the tween is dead; a tween whose target was destroyed dies here.
        /// </summary>
        private bool Dropped()
        {
            if ((object)Target != null && Target == null)
            {
                Dead = true;
            }
            return Dead;
        }

        private void Finish()
        {
            Dead = true;
            Invoke(OnCompleteCallback);
        }

        private static void Invoke(TweenCallback callback)
        {
            if (callback != null)
            {
                callback();
            }
        }
    }

    /// <summary>
    /// A tween of one value of a target.
    /// </summary>
    public abstract class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration) : base(target, duration)
        {
        }

        /// <summary>Swaps start and end: the target jumps to the end value now and goes back.</summary>
        internal abstract void MakeFrom();
    }

    /// <summary>
    /// A tweener that reads its start value when made and writes the end value through a setter.
    /// </summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly Func<T, T, T> _add;
        private T _start;
        private T _end;
        private bool _isFrom;

        public ValueTweener(UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, T> add)
            : base(target, duration)
        {
            _getter = getter;
            _setter = setter;
            _add = add;
            _start = getter();
            _end = endValue;
        }

        internal override void ApplyEnd()
        {
            _setter(EndsAtStart ? _start : _end);
        }

        internal override void ApplyStart()
        {
            _setter(_start);
        }

        internal override void MakeFrom()
        {
            T current = _getter();
            _start = _end;
            _end = current;
            _isFrom = true;
            _setter(_start);
        }

        internal override void MakeRelative()
        {
            if (_isFrom)
            {
                _start = _add(_end, _start);
                _setter(_start);
            }
            else
            {
                _end = _add(_start, _end);
            }
        }
    }

    /// <summary>
    /// A group of tweens run on one timeline: each starts at its position and the sequence
    /// completes (after its children) once the last one is due.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<double, Tween>> _children = new List<KeyValuePair<double, Tween>>();

        internal Sequence() : base(null, 0f)
        {
        }

        /// <summary>
        /// Adds the tween at the given time; it then runs only through this sequence. A sequence
        /// that is already dead leaves the tween to run on its own.
        /// </summary>
        internal void Add(double position, Tween tween)
        {
            if (Dead || tween.Parent != null || tween == this)
            {
                return;
            }
            tween.Parent = this;
            double end = position + tween.EndTime;
            Duration = (float)Math.Max(Duration, end);
            var index = _children.FindIndex(child => child.Key + child.Value.EndTime > end);
            _children.Insert(index < 0 ? _children.Count : index, new KeyValuePair<double, Tween>(position, tween));
        }

        internal override void Advance(double time)
        {
            foreach (var child in _children.ToArray())
            {
                if (time + Epsilon >= child.Key)
                {
                    child.Value.GoTo(time - child.Key);
                }
            }
        }

        internal override void ApplyEnd()
        {
            foreach (var child in _children.ToArray())
            {
                child.Value.Complete();
            }
            if (EndsAtStart)
            {
                ApplyStart();
            }
        }

        internal override void ApplyStart()
        {
            for (var i = _children.Count - 1; i >= 0; i--)
            {
                _children[i].Value.ApplyStart();
            }
        }
    }
}
