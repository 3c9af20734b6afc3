// Working replacement of the part of Entitas that the game calls: collectors and reactive systems.
using System.Collections.Generic;

namespace Entitas
{
    /// <summary>
    /// Builds collectors on the groups of a context.
    /// </summary>
    public static class ContextExtension
    {
        public static Collector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context,
            IMatcher<TEntity> matcher, GroupEvent groupEvent = GroupEvent.Added) where TEntity : class, IEntity
        {
            return CreateCollector(context, new TriggerOnEvent<TEntity>(matcher, groupEvent));
        }

        public static Collector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context,
            params TriggerOnEvent<TEntity>[] triggers) where TEntity : class, IEntity
        {
            var groups = new IGroup<TEntity>[triggers.Length];
            var groupEvents = new GroupEvent[triggers.Length];
            for (int i = 0; i < triggers.Length; i++)
            {
                groups[i] = context.GetGroup(triggers[i].matcher);
                groupEvents[i] = triggers[i].groupEvent;
            }
            return new Collector<TEntity>(groups, groupEvents);
        }
    }

    /// <summary>
    /// Gathers the entities that entered (or left) its groups, each once, in the order they came,
    /// until cleared. It starts active.
    /// </summary>
    public class Collector<TEntity> where TEntity : class, IEntity
    {
        private readonly IGroup<TEntity>[] _groups;
        private readonly GroupEvent[] _groupEvents;
        private readonly HashSet<TEntity> _collected = new HashSet<TEntity>();

        /// <summary>
        /// groupEvents[i] says what to collect from groups[i].
        /// </summary>
        public Collector(IGroup<TEntity>[] groups, GroupEvent[] groupEvents)
        {
            if (groups.Length != groupEvents.Length)
            {
                throw new EntitasException("Cannot create a collector!",
                    "It needs one group event per group.");
            }
            _groups = groups;
            _groupEvents = groupEvents;
            Activate();
        }

        /// <summary>
        /// The collected entities, in order.
        /// </summary>
        internal List<TEntity> collectedEntities { get; } = new List<TEntity>();

        public void Activate()
        {
            for (int i = 0; i < _groups.Length; i++)
            {
                _groups[i].OnEntityAdded -= AddEntity;
                _groups[i].OnEntityRemoved -= AddEntity;
                if (_groupEvents[i] != GroupEvent.Removed)
                {
                    _groups[i].OnEntityAdded += AddEntity;
                }
                if (_groupEvents[i] != GroupEvent.Added)
                {
                    _groups[i].OnEntityRemoved += AddEntity;
                }
            }
        }

        /// <summary>
        /// Stops listening and forgets what was collected.
        /// </summary>
        public void Deactivate()
        {
            foreach (IGroup<TEntity> group in _groups)
            {
                group.OnEntityAdded -= AddEntity;
                group.OnEntityRemoved -= AddEntity;
            }
            ClearCollectedEntities();
        }

        public void ClearCollectedEntities()
        {
            _collected.Clear();
            collectedEntities.Clear();
        }

        private void AddEntity(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        {
            if (_collected.Add(entity))
            {
                collectedEntities.Add(entity);
            }
        }
    }

    /// <summary>
    /// A system that runs only on the entities its collector gathered since its last run.
    /// </summary>
    public abstract class ReactiveSystem<TEntity> : IReactiveSystem where TEntity : class, IEntity
    {
        private readonly Collector<TEntity> _collector;
        private readonly List<TEntity> _buffer = new List<TEntity>();

        /// <summary>
        /// Calls GetTrigger before the subclass constructor body runs.
        /// </summary>
        protected ReactiveSystem(IContext<TEntity> context)
        {
            _collector = GetTrigger(context);
        }

        protected abstract Collector<TEntity> GetTrigger(IContext<TEntity> context);

        /// <summary>
        /// Checked on each collected entity when the system runs; only those passing reach Execute.
        /// </summary>
        protected abstract bool Filter(TEntity entity);

        protected abstract void Execute(List<TEntity> entities);

        public void Activate()
        {
            _collector.Activate();
        }

        public void Deactivate()
        {
            _collector.Deactivate();
        }

        public void Clear()
        {
            _collector.ClearCollectedEntities();
        }

        /// <summary>
        /// Filters and clears what was collected, then calls Execute(list) if anything passed.
        /// </summary>
        public void Execute()
        {
            foreach (TEntity entity in _collector.collectedEntities)
            {
                if (Filter(entity))
                {
                    _buffer.Add(entity);
                }
            }
            _collector.ClearCollectedEntities();
            if (_buffer.Count == 0)
            {
                return;
            }
            try
            {
                Execute(_buffer);
            }
            finally
            {
                _buffer.Clear();
            }
        }
    }
}
