/*
 * Keeps Entitas ObjectPool instances by name, with a GetPool overload that takes a factory method
 * for pool items, plus AddPool and Clear.
 */
using Entitas;

namespace Assets.Scripts.Domain.Repository
{
    public interface IPoolRepository<T>
    {
        bool HasPool(string name);
        
        ObjectPool<T> GetPool(string name);
        
        ObjectPool<T> GetPool(string name, System.Func<T> factoryMethod);
        
        ObjectPool<T> AddPool(string name, ObjectPool<T> pool);
        
        void Clear();
    }
}
