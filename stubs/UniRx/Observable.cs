// Working replacement of UniRx's Observable factories; timers and coroutines run on the engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UniRx
{
    /// <summary>
    /// Factories and operators of UniRx. Everything is synchronous: values arrive on the thread
    /// that produces them, and time-based sources on the main thread's frame loop.
    /// </summary>
    public static partial class Observable
    {
        /// <summary>
        /// Calls subscribe for each subscriber; the disposable it returns is disposed when the
        /// subscription is disposed or the stream ends.
        /// </summary>
        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return new AnonymousObservable<T>(subscribe);
        }

        /// <summary>
        /// Emits one value at once and completes.
        /// </summary>
        public static IObservable<T> Return<T>(T value)
        {
            return Create<T>(observer =>
            {
                observer.OnNext(value);
                observer.OnCompleted();
                return null;
            });
        }

        /// <summary>
        /// Calls the factory at each subscription and subscribes to what it returns; a throwing
        /// factory becomes an error.
        /// </summary>
        public static IObservable<T> Defer<T>(Func<IObservable<T>> observableFactory)
        {
            return Create<T>(observer =>
            {
                IObservable<T> source;
                try
                {
                    source = observableFactory();
                }
                catch (Exception e)
                {
                    observer.OnError(e);
                    return null;
                }
                return source.Subscribe(observer);
            });
        }

        /// <summary>
        /// Emits 0 on the first frame at which dueTime of scaled frame time has passed, then completes.
        /// </summary>
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return Create<long>(observer => FrameDispatcher.Add(new TimerJob(observer, dueTime.TotalSeconds, 0, false)));
        }

        /// <summary>
        /// Emits 0, 1, 2, ... each time another period of scaled frame time has passed (at most one per frame).
        /// </summary>
        public static IObservable<long> Interval(TimeSpan period)
        {
            return Create<long>(observer => FrameDispatcher.Add(new TimerJob(observer, period.TotalSeconds, period.TotalSeconds, true)));
        }

        /// <summary>
        /// Runs the coroutine like StartCoroutine at each subscription; the coroutine feeds the
        /// observer itself (nothing completes for it). Disposing stops it; what it throws goes to
        /// OnError, or, once the stream has ended, is thrown on to the frame loop, which logs it.
        /// </summary>
        public static IObservable<T> FromCoroutine<T>(Func<IObserver<T>, IEnumerator> coroutine)
        {
            return Create<T>(observer =>
            {
                var sink = (SafeObserver<T>)observer;
                var job = new CoroutineJob(coroutine(sink), sink.TryOnError);
                return job.Start() ? FrameDispatcher.Add(job) : null;
            });
        }

        /// <summary>
        /// Pairs the n-th values of both sources; completes once a completed source has no value left.
        /// </summary>
        public static IObservable<TR> Zip<T1, T2, TR>(IObservable<T1> left, IObservable<T2> right, Func<T1, T2, TR> selector)
        {
            return ZipCore(new[] { left.Select(x => (object)x), right.Select(x => (object)x) },
                values => selector((T1)values[0], (T2)values[1]));
        }

        /// <summary>
        /// Combines the n-th values of three sources; completes once a completed source has no value left.
        /// </summary>
        public static IObservable<TR> Zip<T1, T2, T3, TR>(IObservable<T1> source1, IObservable<T2> source2, IObservable<T3> source3,
            Func<T1, T2, T3, TR> selector)
        {
            return ZipCore(new[] { source1.Select(x => (object)x), source2.Select(x => (object)x), source3.Select(x => (object)x) },
                values => selector((T1)values[0], (T2)values[1], (T3)values[2]));
        }

        private static IObservable<TR> ZipCore<TR>(IObservable<object>[] sources, Func<object[], TR> selector)
        {
            return Create<TR>(observer =>
            {
                var queues = new Queue<object>[sources.Length];
                var completed = new bool[sources.Length];
                var subscriptions = new CompositeDisposable();
                for (var i = 0; i < sources.Length; i++)
                {
                    queues[i] = new Queue<object>();
                }
                for (var i = 0; i < sources.Length; i++)
                {
                    var index = i;
                    subscriptions.Add(sources[i].Subscribe(new AnonymousObserver<object>(value =>
                    {
                        queues[index].Enqueue(value);
                        foreach (var queue in queues)
                        {
                            if (queue.Count == 0)
                            {
                                return;
                            }
                        }
                        var values = new object[queues.Length];
                        for (var j = 0; j < queues.Length; j++)
                        {
                            values[j] = queues[j].Dequeue();
                        }
                        TR result;
                        try
                        {
                            result = selector(values);
                        }
                        catch (Exception e)
                        {
                            observer.OnError(e);
                            return;
                        }
                        observer.OnNext(result);
                        for (var j = 0; j < queues.Length; j++)
                        {
                            if (completed[j] && queues[j].Count == 0)
                            {
                                observer.OnCompleted();
                                return;
                            }
                        }
                    }, observer.OnError, () =>
                    {
                        completed[index] = true;
                        if (queues[index].Count == 0)
                        {
                            observer.OnCompleted();
                        }
                    })));
                }
                return subscriptions;
            });
        }
    }
}
