// Working replacement of UniRx's inner observable and observer plumbing: keeps the Rx grammar and cuts upstream on stop.
using System;

namespace UniRx
{
    /// <summary>
    /// Observable built from a subscribe function; each subscriber is wrapped so that it sees
    /// OnNext* (OnError|OnCompleted)? and nothing after disposal.
    /// </summary>
    internal sealed class AnonymousObservable<T> : IObservable<T>
    {
        private readonly Func<IObserver<T>, IDisposable> _subscribe;

        public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe)
        {
            _subscribe = subscribe;
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            var sink = new SafeObserver<T>(observer);
            sink.SetUpstream(_subscribe(sink));
            return sink;
        }
    }

    /// <summary>
    /// Forwards to one observer until it ends or is disposed, then disposes the upstream
    /// subscription (at once if that arrives after the end).
    /// </summary>
    internal sealed class SafeObserver<T> : IObserver<T>, IDisposable
    {
        private readonly IObserver<T> _observer;
        private IDisposable _upstream;
        private bool _stopped;

        public SafeObserver(IObserver<T> observer)
        {
            _observer = observer;
        }

        public void SetUpstream(IDisposable upstream)
        {
            if (_stopped)
            {
                if (upstream != null)
                {
                    upstream.Dispose();
                }
                return;
            }
            _upstream = upstream;
        }

        public void OnNext(T value)
        {
            if (!_stopped)
            {
                _observer.OnNext(value);
            }
        }

        public void OnError(Exception error)
        {
            TryOnError(error);
        }

        /// <summary>
        /// Delivers the error unless the stream has already ended; false when it had.
        /// </summary>
        public bool TryOnError(Exception error)
        {
            if (_stopped)
            {
                return false;
            }
            _stopped = true;
            try
            {
                _observer.OnError(error);
            }
            finally
            {
                DisposeUpstream();
            }
            return true;
        }

        public void OnCompleted()
        {
            if (_stopped)
            {
                return;
            }
            _stopped = true;
            try
            {
                _observer.OnCompleted();
            }
            finally
            {
                DisposeUpstream();
            }
        }

        public void Dispose()
        {
            _stopped = true;
            DisposeUpstream();
        }

        private void DisposeUpstream()
        {
            var upstream = _upstream;
            _upstream = null;
            if (upstream != null)
            {
                upstream.Dispose();
            }
        }
    }

    /// <summary>
    /// Observer made of three callbacks.
    /// </summary>
    internal sealed class AnonymousObserver<T> : IObserver<T>
    {
        private readonly Action<T> _onNext;
        private readonly Action<Exception> _onError;
        private readonly Action _onCompleted;

        public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            _onNext = onNext;
            _onError = onError;
            _onCompleted = onCompleted;
        }

        public void OnNext(T value)
        {
            _onNext(value);
        }

        public void OnError(Exception error)
        {
            _onError(error);
        }

        public void OnCompleted()
        {
            _onCompleted();
        }
    }
}
