using System;

namespace Assets.Scripts.Injection
{
    /// <summary>
    /// Makes its value at once, when the provider is created, and hands out that one value.
    /// </summary>
    public class ScopedImmediateProvider<T> : IProvider<T>
    {
        private readonly T _value;

        public ScopedImmediateProvider(Func<T> factory)
        {
            _value = factory();
        }

        public T Provide()
        {
            return _value;
        }
    }
}
