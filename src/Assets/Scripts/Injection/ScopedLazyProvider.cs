using System;

namespace Assets.Scripts.Injection
{
    /// <summary>
    /// Makes its value the first time it is asked for, and hands out that one value afterwards.
    /// </summary>
    public class ScopedLazyProvider<T> : IProvider<T>
    {
        private Func<T> _factory;
        private T _value;

        public ScopedLazyProvider(Func<T> factory)
        {
            _factory = factory;
        }

        public T Provide()
        {
            if (_factory != null)
            {
                _value = _factory();
                _factory = null;
            }
            return _value;
        }
    }
}
