/*
 * Observer that forwards UniRx notifications to optional callbacks and first routes each non-null
 * error to an IRxHttpResolution. A counter, incremented atomically by OnError and by OnCompleted
 * when a completion callback exists, lets only the first terminal call act. Once the counter is
 * nonzero, later OnNext values are dropped.
 */
using System;
using System.Threading;
using Assets.Scripts.Data.Exception;
using UniRx;

namespace Utils.Subscriber
{
    public class ResolvedSubscriber<T> : IObserver<T>
    {
        private readonly Action<T> _onNext;
        private readonly Action<Exception> _onError;
        private readonly Action _onCompleted;

        /// <summary>
        /// Zero while running; any nonzero value means a terminal call has already been counted.
        /// </summary>
        private int _isStopped;
        private readonly IRxHttpResolution _resolution = null;
        
        public ResolvedSubscriber(IRxHttpResolution resolution) : this(resolution, null, null, null)
        {
        }

        public ResolvedSubscriber(IRxHttpResolution resolution, Action<T> onNext) : this(resolution, onNext, null, null)
        {
        }

        public ResolvedSubscriber(IRxHttpResolution resolution, Action<T> onNext, Action<Exception> onError) : this(resolution, onNext, onError, null)
        {
        }

        public ResolvedSubscriber(IRxHttpResolution resolution, Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            _resolution = resolution;
            _onNext = onNext;
            _onError = onError;
            _onCompleted = onCompleted;
        }

        public void OnNext(T value)
        {
            if (_onNext == null)
            {
                return;
            }

            if (_isStopped == 0)
            {
                _onNext(value);
            }
        }

        public void OnError(Exception error)
        {
            // Only the first counted call sees 1. For example, an OnError after a counted
            // OnCompleted reads 2, so neither the resolution nor _onError runs.
            if (Interlocked.Increment(ref _isStopped) == 1)
            {
                // A null error skips the resolution but still reaches _onError with null.
                if (error != null)
                {
                    DoOnError(error);
                }
                
                if (_onError != null)
                {
                    _onError(error);
                }
            }
        }

        private void DoOnError(Exception error)
        {
            // This is an exact type test, so a subclass of ClientApplicationException goes to
            // OnGenericException instead of OnHttpException.
            if (error.GetType() == typeof(ClientApplicationException))
            {
                _resolution.OnHttpException((ClientApplicationException) error);
            }
            else
            {
                _resolution.OnGenericException(error);
            }
        }

        public void OnCompleted()
        {
            // With no completion callback the counter is left untouched, so a later OnError still
            // runs and OnNext keeps delivering.
            if (_onCompleted == null)
            {
                return;
            }

            if (Interlocked.Increment(ref _isStopped) == 1)
            {
                _onCompleted();
            }
        }
    }
}
