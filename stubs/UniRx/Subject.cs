// Working replacement of UniRx's Subject<T>: a hot observable that the owner feeds by hand.
using System;
using System.Collections.Generic;

namespace UniRx
{
    /// <summary>
    /// Passes each OnNext, OnError and OnCompleted on to its current subscribers. After it ends,
    /// new subscribers get the ending at once.
    /// </summary>
    public sealed class Subject<T> : IObserver<T>, IObservable<T>
    {
        private readonly List<IObserver<T>> _observers = new List<IObserver<T>>();
        private bool _completed;
        private Exception _error;

        public void OnNext(T value)
        {
            if (_completed || _error != null)
            {
                return;
            }
            foreach (var observer in _observers.ToArray())
            {
                observer.OnNext(value);
            }
        }

        /// <summary>
        /// A null error is not rejected here, unlike UniRx, which throws ArgumentNullException; the
        /// subject then stays open.
        /// </summary>
        public void OnError(Exception error)
        {
            if (_completed || _error != null)
            {
                return;
            }
            _error = error;
            foreach (var observer in Drain())
            {
                observer.OnError(error);
            }
        }

        public void OnCompleted()
        {
            if (_completed || _error != null)
            {
                return;
            }
            _completed = true;
            foreach (var observer in Drain())
            {
                observer.OnCompleted();
            }
        }

        /// <summary>
        /// A null observer is not rejected here, unlike UniRx, which throws ArgumentNullException.
        /// </summary>
        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (_error != null)
            {
                observer.OnError(_error);
                return Disposable.Empty;
            }
            if (_completed)
            {
                observer.OnCompleted();
                return Disposable.Empty;
            }
            _observers.Add(observer);
            return Disposable.Create(() => _observers.Remove(observer));
        }

        private IObserver<T>[] Drain()
        {
            var observers = _observers.ToArray();
            _observers.Clear();
            return observers;
        }
    }
}
