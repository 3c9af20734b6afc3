// Working replacement of UniRx's ReactiveProperty<T>: a value that announces its changes.
using System;
using System.Collections.Generic;

namespace UniRx
{
    /// <summary>
    /// Holds a value; a subscriber gets the current value at once and then every value that
    /// differs from the one before.
    /// </summary>
    public class ReactiveProperty<T> : IObservable<T>
    {
        private readonly Subject<T> _changes = new Subject<T>();
        private T _value;

        public ReactiveProperty(T initialValue)
        {
            _value = initialValue;
        }

        /// <summary>
        /// The current value; setting a different value notifies the subscribers.
        /// </summary>
        public T Value
        {
            get { return _value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                {
                    return;
                }
                _value = value;
                _changes.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            observer.OnNext(_value);
            return _changes.Subscribe(observer);
        }
    }
}
