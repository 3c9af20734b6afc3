// Working replacement of UniRx's main-thread dispatcher: a hidden MonoBehaviour that steps timers and coroutines each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    /// <summary>
    /// Lives on a GameObject made on first use (and again after the engine is reset). Each Update
    /// steps the jobs added before this frame; a job that throws is dropped and the error logged.
    /// </summary>
    internal sealed class FrameDispatcher : MonoBehaviour
    {
        private static FrameDispatcher _instance;
        private readonly List<FrameJob> _jobs = new List<FrameJob>();

        /// <summary>
        /// Schedules the job from the next frame on; disposing the job stops it.
        /// </summary>
        public static IDisposable Add(FrameJob job)
        {
            if (_instance == null)
            {
                _instance = new GameObject("UniRx FrameDispatcher").AddComponent<FrameDispatcher>();
            }
            job.StartFrame = Time.frameCount;
            _instance._jobs.Add(job);
            return job;
        }

        private void Update()
        {
            foreach (var job in _jobs.ToArray())
            {
                if (job.Disposed || job.StartFrame == Time.frameCount)
                {
                    continue;
                }
                try
                {
                    if (!job.Step())
                    {
                        job.Dispose();
                    }
                }
                catch (Exception e)
                {
                    job.Dispose();
                    Debug.LogException(e);
                }
            }
            _jobs.RemoveAll(job => job.Disposed);
        }
    }

    /// <summary>
    /// Work done once per frame until Step returns false or the job is disposed.
    /// </summary>
    internal abstract class FrameJob : IDisposable
    {
        public int StartFrame;
        public bool Disposed;

        public abstract bool Step();

        public void Dispose()
        {
            Disposed = true;
        }
    }

    /// <summary>
    /// Counts scaled frame time and emits 0, 1, 2, ... as each due time is reached (at most once
    /// a frame); a one-shot timer completes after its first value.
    /// </summary>
    internal sealed class TimerJob : FrameJob
    {
        private const double Epsilon = 1e-6;
        private readonly IObserver<long> _observer;
        private readonly double _period;
        private readonly bool _repeat;
        private double _elapsed;
        private double _due;
        private long _count;

        public TimerJob(IObserver<long> observer, double due, double period, bool repeat)
        {
            _observer = observer;
            _due = due;
            _period = period;
            _repeat = repeat;
        }

        public override bool Step()
        {
            _elapsed += Time.deltaTime;
            if (_elapsed + Epsilon < _due)
            {
                return true;
            }
            _due += _period;
            _observer.OnNext(_count++);
            if (_repeat)
            {
                return true;
            }
            _observer.OnCompleted();
            return false;
        }
    }

    /// <summary>
    /// Steps a coroutine as the engine would: waits for an unfinished AsyncOperation, runs a
    /// yielded IEnumerator nested, and otherwise resumes on the next frame. An exception goes to
    /// onError; when that refuses it (the stream has ended) it is thrown on.
    /// </summary>
    internal sealed class CoroutineJob : FrameJob
    {
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private readonly Func<Exception, bool> _onError;

        public CoroutineJob(IEnumerator coroutine, Func<Exception, bool> onError)
        {
            _stack.Push(coroutine);
            _onError = onError;
        }

        /// <summary>
        /// Runs the coroutine up to its first yield; false when it has already ended.
        /// </summary>
        public bool Start()
        {
            return Resume();
        }

        public override bool Step()
        {
            var operation = _stack.Peek().Current as AsyncOperation;
            if (operation != null && !operation.isDone)
            {
                return true;
            }
            return Resume();
        }

        private bool Resume()
        {
            try
            {
                while (_stack.Count > 0 && !Disposed)
                {
                    var top = _stack.Peek();
                    if (!top.MoveNext())
                    {
                        _stack.Pop();
                        continue;
                    }
                    var nested = top.Current as IEnumerator;
                    if (nested == null)
                    {
                        return true;
                    }
                    _stack.Push(nested);
                }
            }
            catch (Exception e)
            {
                Dispose();
                if (!_onError(e))
                {
                    throw;
                }
            }
            return false;
        }
    }
}
