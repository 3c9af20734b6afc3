/*
 * Keeps named ObjectPool instances of one element type, creating a pool lazily from a factory the
 * first time a name is requested.
 */
using System;
using System.Collections.Generic;
using Entitas;

namespace Assets.Scripts.Domain.Repository
{
    public class PoolRepository<T> : IPoolRepository<T>
    {
        private readonly IDictionary<string, ObjectPool<T>> _pools;

        public PoolRepository()
        {
            _pools = new Dictionary<string, ObjectPool<T>>();
        }

        public bool HasPool(string name)
        {
            return _pools.ContainsKey(name);
        }

        public ObjectPool<T> GetPool(string name)
        {
            // Throws KeyNotFoundException for an unknown name; the overload that takes a factory
            // avoids this.
            return _pools[name];
        }

        public ObjectPool<T> GetPool(string name, Func<T> factoryMethod)
        {
            // The factory is used only when the pool is first created; later calls with a
            // different factory get the existing pool back.
            if (!HasPool(name))
            {
                AddPool(name, new ObjectPool<T>(factoryMethod));
            }
            return GetPool(name);
        }

        public ObjectPool<T> AddPool(string name, ObjectPool<T> pool)
        {
            _pools[name] = pool;
            return pool;
        }

        public void Clear()
        {
            _pools.Clear();
        }
    }
}
