// Working replacement of the part of Entitas that the game calls: contexts, which own entities and groups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entitas
{
    /// <summary>
    /// A context as the generated Contexts class resets it.
    /// </summary>
    public interface IContext
    {
        /// <summary>
        /// Destroys every entity and restarts the creation index; groups and their listeners stay.
        /// </summary>
        void Reset();
    }

    /// <summary>
    /// A context as systems and collectors see it.
    /// </summary>
    public interface IContext<TEntity> : IContext where TEntity : class, IEntity
    {
        IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher);
    }

    /// <summary>
    /// The set of all contexts of the game.
    /// </summary>
    public interface IContexts
    {
        IContext[] allContexts { get; }
    }

    /// <summary>
    /// Describes a context; only its name is kept, for messages.
    /// </summary>
    public class ContextInfo
    {
        public readonly string name;

        public ContextInfo(string name, string[] componentNames, Type[] componentTypes)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Creates and destroys the entities of one kind and keeps one group per matcher, updated
    /// synchronously on every component change.
    /// </summary>
    public class Context<TEntity> : IContext<TEntity>, IComponentListener where TEntity : Entity, new()
    {
        private readonly int _startCreationIndex;
        private readonly ContextInfo _contextInfo;
        private readonly Stack<IComponent>[] _componentPools;
        private readonly List<Group<TEntity>>[] _groupsForIndex;
        private readonly HashSet<TEntity> _entities = new HashSet<TEntity>();
        private readonly Dictionary<IMatcher<TEntity>, Group<TEntity>> _groups =
            new Dictionary<IMatcher<TEntity>, Group<TEntity>>();
        private int _creationIndex;

        public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo)
        {
            _startCreationIndex = startCreationIndex;
            _creationIndex = startCreationIndex;
            _contextInfo = contextInfo;
            _componentPools = new Stack<IComponent>[totalComponents];
            _groupsForIndex = new List<Group<TEntity>>[totalComponents];
            for (int index = 0; index < totalComponents; index++)
            {
                _componentPools[index] = new Stack<IComponent>();
                _groupsForIndex[index] = new List<Group<TEntity>>();
            }
        }

        public TEntity CreateEntity()
        {
            var entity = new TEntity();
            entity.Initialize(_creationIndex++, _componentPools, this);
            _entities.Add(entity);
            return entity;
        }

        /// <summary>
        /// Removes all components of the entity (groups drop it, raising OnEntityRemoved), then forgets
        /// it; it can take no components after that. Throws EntitasException for an entity that is not
        /// (or no longer) in this context.
        /// </summary>
        public void DestroyEntity(TEntity entity)
        {
            if (!_entities.Remove(entity))
            {
                throw new EntitasException("Cannot destroy " + entity + " in " + this + "!",
                    "It was already destroyed or belongs to another context.");
            }
            entity.Destroy();
        }

        /// <summary>
        /// The same matcher (by component indices) always gives the same group, which starts with the
        /// matching entities already there.
        /// </summary>
        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher)
        {
            Group<TEntity> group;
            if (!_groups.TryGetValue(matcher, out group))
            {
                group = new Group<TEntity>(matcher);
                foreach (TEntity entity in _entities)
                {
                    group.HandleEntitySilently(entity);
                }
                _groups.Add(matcher, group);
                foreach (int index in matcher.indices)
                {
                    _groupsForIndex[index].Add(group);
                }
            }
            return group;
        }

        public void Reset()
        {
            foreach (TEntity entity in _entities.OrderBy(e => e.creationIndex).ToArray())
            {
                DestroyEntity(entity);
            }
            _creationIndex = _startCreationIndex;
        }

        void IComponentListener.OnComponentAdded(Entity entity, int index, IComponent component)
        {
            HandleEntity(entity, index, component);
        }

        void IComponentListener.OnComponentRemoved(Entity entity, int index, IComponent component)
        {
            HandleEntity(entity, index, component);
        }

        void IComponentListener.OnComponentReplaced(Entity entity, int index, IComponent previous, IComponent replacement)
        {
            // Groups made by a listener while this runs already hold the entity; they are skipped.
            List<Group<TEntity>> groups = _groupsForIndex[index];
            for (int i = 0, count = groups.Count; i < count; i++)
            {
                groups[i].UpdateEntity((TEntity)entity, index, previous, replacement);
            }
        }

        private void HandleEntity(Entity entity, int index, IComponent component)
        {
            List<Group<TEntity>> groups = _groupsForIndex[index];
            for (int i = 0, count = groups.Count; i < count; i++)
            {
                groups[i].HandleEntity((TEntity)entity, index, component);
            }
        }

        public override string ToString()
        {
            return _contextInfo.name;
        }
    }
}
