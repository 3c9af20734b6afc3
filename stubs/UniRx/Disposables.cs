// Working replacement of UniRx's disposable helpers: Disposable, CompositeDisposable and AddTo.
using System;
using System.Collections.Generic;

namespace UniRx
{
    /// <summary>
    /// Ready-made disposables.
    /// </summary>
    public static class Disposable
    {
        /// <summary>
        /// A disposable that does nothing.
        /// </summary>
        public static readonly IDisposable Empty = new ActionDisposable(null);

        /// <summary>
        /// A disposable that runs the action on its first Dispose.
        /// </summary>
        internal static IDisposable Create(Action dispose)
        {
            return new ActionDisposable(dispose);
        }

        private sealed class ActionDisposable : IDisposable
        {
            private Action _dispose;

            public ActionDisposable(Action dispose)
            {
                _dispose = dispose;
            }

            public void Dispose()
            {
                var dispose = _dispose;
                _dispose = null;
                if (dispose != null)
                {
                    dispose();
                }
            }
        }
    }

    /// <summary>
    /// A group of disposables disposed together. Once disposed, whatever is added is disposed at once.
    /// </summary>
    public sealed class CompositeDisposable : IDisposable
    {
        private List<IDisposable> _items = new List<IDisposable>();
        private bool _disposed;

        /// <summary>
        /// Adds an item, or disposes it at once when the group is already disposed.
        /// </summary>
        public void Add(IDisposable item)
        {
            if (_disposed)
            {
                item.Dispose();
                return;
            }
            _items.Add(item);
        }

        /// <summary>
        /// Disposes and removes every item; the group stays usable.
        /// </summary>
        public void Clear()
        {
            var items = _items;
            _items = new List<IDisposable>();
            foreach (var item in items)
            {
                item.Dispose();
            }
        }

        /// <summary>
        /// Disposes every item and the group itself.
        /// </summary>
        public void Dispose()
        {
            _disposed = true;
            Clear();
        }
    }

    /// <summary>
    /// Extension methods on IDisposable.
    /// </summary>
    public static class DisposableExtensions
    {
        /// <summary>
        /// Adds the disposable to the group and returns it.
        /// </summary>
        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }
    }
}
