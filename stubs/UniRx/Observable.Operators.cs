// Working replacement of the UniRx operators the game chains; errors thrown by callbacks become OnError.
using System;

namespace UniRx
{
    public static partial class Observable
    {
        /// <summary>
        /// Maps each value.
        /// </summary>
        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector)
        {
            return Create<TR>(observer => source.Subscribe(new AnonymousObserver<T>(value =>
            {
                TR result;
                try
                {
                    result = selector(value);
                }
                catch (Exception e)
                {
                    observer.OnError(e);
                    return;
                }
                observer.OnNext(result);
            }, observer.OnError, observer.OnCompleted)));
        }

        /// <summary>
        /// Subscribes to the observable made from each value and merges their values; completes
        /// when the source and every inner observable have completed.
        /// </summary>
        public static IObservable<TR> SelectMany<T, TR>(this IObservable<T> source, Func<T, IObservable<TR>> selector)
        {
            return Create<TR>(observer =>
            {
                var subscriptions = new CompositeDisposable();
                var running = 1;
                Action onCompleted = () =>
                {
                    if (--running == 0)
                    {
                        observer.OnCompleted();
                    }
                };
                subscriptions.Add(source.Subscribe(new AnonymousObserver<T>(value =>
                {
                    IObservable<TR> inner;
                    try
                    {
                        inner = selector(value);
                    }
                    catch (Exception e)
                    {
                        observer.OnError(e);
                        return;
                    }
                    running++;
                    subscriptions.Add(inner.Subscribe(new AnonymousObserver<TR>(observer.OnNext, observer.OnError, onCompleted)));
                }, observer.OnError, onCompleted)));
                return subscriptions;
            });
        }

        /// <summary>
        /// Subscribes to other once for each source value and merges the values.
        /// </summary>
        public static IObservable<TR> SelectMany<T, TR>(this IObservable<T> source, IObservable<TR> other)
        {
            return source.SelectMany(_ => other);
        }

        /// <summary>
        /// Calls onNext for each value before passing it on.
        /// </summary>
        public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext)
        {
            return Create<T>(observer => source.Subscribe(new AnonymousObserver<T>(value =>
            {
                try
                {
                    onNext(value);
                }
                catch (Exception e)
                {
                    observer.OnError(e);
                    return;
                }
                observer.OnNext(value);
            }, observer.OnError, observer.OnCompleted)));
        }

        /// <summary>
        /// Calls onError before passing the error on; an exception it throws is passed on instead.
        /// </summary>
        public static IObservable<T> DoOnError<T>(this IObservable<T> source, Action<Exception> onError)
        {
            return Create<T>(observer => source.Subscribe(new AnonymousObserver<T>(observer.OnNext, error =>
            {
                try
                {
                    onError(error);
                }
                catch (Exception e)
                {
                    observer.OnError(e);
                    return;
                }
                observer.OnError(error);
            }, observer.OnCompleted)));
        }

        /// <summary>
        /// Passes on only the values the predicate accepts.
        /// </summary>
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Create<T>(observer => source.Subscribe(new AnonymousObserver<T>(value =>
            {
                bool accepted;
                try
                {
                    accepted = predicate(value);
                }
                catch (Exception e)
                {
                    observer.OnError(e);
                    return;
                }
                if (accepted)
                {
                    observer.OnNext(value);
                }
            }, observer.OnError, observer.OnCompleted)));
        }

        /// <summary>
        /// Passes on the first count values, then completes and unsubscribes from the source.
        /// </summary>
        public static IObservable<T> Take<T>(this IObservable<T> source, int count)
        {
            return Create<T>(observer =>
            {
                if (count <= 0)
                {
                    observer.OnCompleted();
                    return null;
                }
                var left = count;
                return source.Subscribe(new AnonymousObserver<T>(value =>
                {
                    left--;
                    observer.OnNext(value);
                    if (left == 0)
                    {
                        observer.OnCompleted();
                    }
                }, observer.OnError, observer.OnCompleted));
            });
        }

        /// <summary>
        /// Passes on values while the predicate holds; completes at the first value that fails it.
        /// </summary>
        public static IObservable<T> TakeWhile<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Create<T>(observer => source.Subscribe(new AnonymousObserver<T>(value =>
            {
                bool holds;
                try
                {
                    holds = predicate(value);
                }
                catch (Exception e)
                {
                    observer.OnError(e);
                    return;
                }
                if (holds)
                {
                    observer.OnNext(value);
                }
                else
                {
                    observer.OnCompleted();
                }
            }, observer.OnError, observer.OnCompleted)));
        }

        /// <summary>
        /// Fails with a TimeoutException when dueTime of scaled frame time passes without a value;
        /// the clock restarts at each value.
        /// </summary>
        public static IObservable<T> Timeout<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Create<T>(observer =>
            {
                IDisposable timer = null;
                Action restart = () =>
                {
                    if (timer != null)
                    {
                        timer.Dispose();
                    }
                    timer = Timer(dueTime).Subscribe(new AnonymousObserver<long>(
                        _ => observer.OnError(new TimeoutException()), _ => { }, () => { }));
                };
                restart();
                var subscription = source.Subscribe(new AnonymousObserver<T>(value =>
                {
                    restart();
                    observer.OnNext(value);
                }, observer.OnError, observer.OnCompleted));
                return Disposable.Create(() =>
                {
                    timer.Dispose();
                    subscription.Dispose();
                });
            });
        }

        /// <summary>
        /// Turns notifications back into the values, error and completion they stand for.
        /// </summary>
        public static IObservable<T> Dematerialize<T>(this IObservable<Notification<T>> source)
        {
            return Create<T>(observer => source.Subscribe(new AnonymousObserver<Notification<T>>(notification =>
            {
                switch (notification.Kind)
                {
                    case NotificationKind.OnNext:
                        observer.OnNext(notification.Value);
                        break;
                    case NotificationKind.OnError:
                        observer.OnError(notification.Exception);
                        break;
                    default:
                        observer.OnCompleted();
                        break;
                }
            }, observer.OnError, observer.OnCompleted)));
        }
    }
}
