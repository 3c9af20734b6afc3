// Working replacement of the part of Entitas that the game calls: entities and their component slots.
using System.Collections.Generic;

namespace Entitas
{
    /// <summary>
    /// Marks a class as data that an entity carries in one component slot.
    /// </summary>
    public interface IComponent
    {
    }

    /// <summary>
    /// What matchers and groups read from an entity.
    /// </summary>
    public interface IEntity
    {
        /// <summary>
        /// Counts up from the context's start index; groups list their entities in this order.
        /// </summary>
        int creationIndex { get; }

        bool HasComponent(int index);
    }

    /// <summary>
    /// Hears every component change of the entities of one context, so it can update its groups.
    /// </summary>
    internal interface IComponentListener
    {
        void OnComponentAdded(Entity entity, int index, IComponent component);

        void OnComponentRemoved(Entity entity, int index, IComponent component);

        void OnComponentReplaced(Entity entity, int index, IComponent previous, IComponent replacement);
    }

    /// <summary>
    /// One slot per component index of its context. Each change is reported at once to the context,
    /// which updates its groups (and so the collectors) before the call returns.
    /// </summary>
    public class Entity : IEntity
    {
        private IComponent[] _components;
        private Stack<IComponent>[] _componentPools;
        private IComponentListener _listener;
        private int _creationIndex;

        public int creationIndex
        {
            get { return _creationIndex; }
        }

        internal void Initialize(int creationIndex, Stack<IComponent>[] componentPools, IComponentListener listener)
        {
            _creationIndex = creationIndex;
            _componentPools = componentPools;
            _components = new IComponent[componentPools.Length];
            _listener = listener;
        }

        /// <summary>
        /// A component removed or replaced earlier at this index if there is one (its fields keep their
        /// old values), else a new one.
        /// </summary>
        public T CreateComponent<T>(int index) where T : new()
        {
            Stack<IComponent> pool = _componentPools[index];
            return pool.Count > 0 ? (T)pool.Pop() : new T();
        }

        /// <summary>
        /// Throws EntitasException if the slot is already filled or the entity was destroyed.
        /// </summary>
        public void AddComponent(int index, IComponent component)
        {
            if (_listener == null)
            {
                throw new EntitasException("Cannot add component " + index + " to " + this + "!",
                    "The entity was destroyed.");
            }
            if (HasComponent(index))
            {
                throw new EntitasException("Cannot add component " + index + " to " + this + "!",
                    "It is already there: use ReplaceComponent, or check HasComponent first.");
            }
            _components[index] = component;
            _listener.OnComponentAdded(this, index, component);
        }

        /// <summary>
        /// Adds the component when the slot is empty, else swaps it in and pools the previous one.
        /// </summary>
        public void ReplaceComponent(int index, IComponent component)
        {
            IComponent previous = _components[index];
            if (previous == null)
            {
                AddComponent(index, component);
                return;
            }
            _components[index] = component;
            _listener.OnComponentReplaced(this, index, previous, component);
            if (previous != component)
            {
                _componentPools[index].Push(previous);
            }
        }

        /// <summary>
        /// Empties the slot and pools its component; throws EntitasException if the slot is empty.
        /// </summary>
        public void RemoveComponent(int index)
        {
            IComponent previous = _components[index];
            if (previous == null)
            {
                throw new EntitasException("Cannot remove component " + index + " from " + this + "!",
                    "It is not there: check HasComponent first.");
            }
            _components[index] = null;
            _listener.OnComponentRemoved(this, index, previous);
            _componentPools[index].Push(previous);
        }

        /// <summary>
        /// Throws EntitasException if the slot is empty.
        /// </summary>
        public IComponent GetComponent(int index)
        {
            IComponent component = _components[index];
            if (component == null)
            {
                throw new EntitasException("Cannot get component " + index + " from " + this + "!",
                    "It is not there: check HasComponent first.");
            }
            return component;
        }

        public bool HasComponent(int index)
        {
            return _components[index] != null;
        }

        /// <summary>
        /// Removes every component (so every group drops the entity), then cuts it off its context.
        /// </summary>
        internal void Destroy()
        {
            for (int index = 0; index < _components.Length; index++)
            {
                if (_components[index] != null)
                {
                    RemoveComponent(index);
                }
            }
            _listener = null;
        }

        public override string ToString()
        {
            return "Entity_" + _creationIndex;
        }
    }
}
