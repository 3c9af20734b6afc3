// Working replacement of the part of Entitas that the game calls: groups, the live sets of matching entities.
using System.Collections.Generic;

namespace Entitas
{
    /// <summary>
    /// Raised when an entity enters or leaves a group, with the component change that caused it.
    /// </summary>
    public delegate void GroupChanged<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        where TEntity : class, IEntity;

    /// <summary>
    /// Raised when a component of an entity in a group is replaced.
    /// </summary>
    public delegate void GroupUpdated<TEntity>(IGroup<TEntity> group, TEntity entity, int index,
        IComponent previousComponent, IComponent newComponent) where TEntity : class, IEntity;

    /// <summary>
    /// The entities of a context that match one matcher, kept up to date as components change.
    /// </summary>
    public interface IGroup<TEntity> where TEntity : class, IEntity
    {
        event GroupChanged<TEntity> OnEntityAdded;

        event GroupChanged<TEntity> OnEntityRemoved;

        event GroupUpdated<TEntity> OnEntityUpdated;

        TEntity[] GetEntities();

        TEntity GetSingleEntity();
    }

    /// <summary>
    /// A group as the context makes it. Replacing a component of a member raises OnEntityRemoved,
    /// OnEntityAdded and OnEntityUpdated, in that order, so collectors of Added see replacements too.
    /// </summary>
    public class Group<TEntity> : IGroup<TEntity> where TEntity : class, IEntity
    {
        private readonly IMatcher<TEntity> _matcher;
        private readonly HashSet<TEntity> _members = new HashSet<TEntity>();
        private readonly List<TEntity> _entities = new List<TEntity>();
        private TEntity[] _entitiesCache;

        public event GroupChanged<TEntity> OnEntityAdded;

        public event GroupChanged<TEntity> OnEntityRemoved;

        public event GroupUpdated<TEntity> OnEntityUpdated;

        public Group(IMatcher<TEntity> matcher)
        {
            _matcher = matcher;
        }

        /// <summary>
        /// The members in creation order, as an array that later changes of the group leave alone.
        /// </summary>
        public TEntity[] GetEntities()
        {
            return _entitiesCache ?? (_entitiesCache = _entities.ToArray());
        }

        /// <summary>
        /// The only member, or null for none; throws EntitasException when there are more.
        /// </summary>
        public TEntity GetSingleEntity()
        {
            if (_entities.Count > 1)
            {
                throw new EntitasException("Cannot get the single entity from " + this + "!",
                    "The group holds " + _entities.Count + " entities; it must hold at most one.");
            }
            return _entities.Count == 1 ? _entities[0] : null;
        }

        internal void HandleEntitySilently(TEntity entity)
        {
            if (_matcher.Matches(entity))
            {
                Add(entity);
            }
        }

        /// <summary>
        /// Takes in or drops the entity after a component was added or removed, raising the event.
        /// </summary>
        internal void HandleEntity(TEntity entity, int index, IComponent component)
        {
            if (_matcher.Matches(entity))
            {
                if (Add(entity) && OnEntityAdded != null)
                {
                    OnEntityAdded(this, entity, index, component);
                }
            }
            else if (_members.Remove(entity))
            {
                _entities.Remove(entity);
                _entitiesCache = null;
                if (OnEntityRemoved != null)
                {
                    OnEntityRemoved(this, entity, index, component);
                }
            }
        }

        internal void UpdateEntity(TEntity entity, int index, IComponent previous, IComponent replacement)
        {
            if (!_members.Contains(entity))
            {
                return;
            }
            if (OnEntityRemoved != null)
            {
                OnEntityRemoved(this, entity, index, previous);
            }
            if (OnEntityAdded != null)
            {
                OnEntityAdded(this, entity, index, replacement);
            }
            if (OnEntityUpdated != null)
            {
                OnEntityUpdated(this, entity, index, previous, replacement);
            }
        }

        private bool Add(TEntity entity)
        {
            if (!_members.Add(entity))
            {
                return false;
            }
            int position = _entities.Count;
            while (position > 0 && _entities[position - 1].creationIndex > entity.creationIndex)
            {
                position--;
            }
            _entities.Insert(position, entity);
            _entitiesCache = null;
            return true;
        }

        public override string ToString()
        {
            return "Group(" + _matcher + ")";
        }
    }
}
