// Working replacement of UniRx's Subscribe overloads that take callbacks.
using System;
using System.Runtime.ExceptionServices;

namespace UniRx
{
    /// <summary>
    /// Subscribe with callbacks. Without an onError callback an error is thrown on to whoever
    /// delivered it (the caller of Subscribe, or the frame loop, which logs it), as UniRx does.
    /// </summary>
    public static class ObservableExtensions
    {
        private static readonly Action<Exception> Rethrow = e => ExceptionDispatchInfo.Capture(e).Throw();
        private static readonly Action Nop = () => { };

        /// <summary>
        /// Subscribes with onNext; errors are thrown on.
        /// </summary>
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, Rethrow, Nop));
        }

        /// <summary>
        /// Subscribes with onNext and onError.
        /// </summary>
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, onError, Nop));
        }

        /// <summary>
        /// Subscribes with onNext and onCompleted; errors are thrown on.
        /// </summary>
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, Rethrow, onCompleted));
        }

        /// <summary>
        /// Subscribes with all three callbacks.
        /// </summary>
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, onError, onCompleted));
        }
    }
}
