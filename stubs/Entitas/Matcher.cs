// Working replacement of the part of Entitas that the game calls: all-of matchers and trigger events.
using System.Linq;

namespace Entitas
{
    /// <summary>
    /// Says which entities belong to a group.
    /// </summary>
    public interface IMatcher<TEntity> where TEntity : class, IEntity
    {
        /// <summary>
        /// The component indices the matcher looks at, sorted, without repeats.
        /// </summary>
        int[] indices { get; }

        bool Matches(TEntity entity);
    }

    /// <summary>
    /// A matcher that needs all of its components.
    /// </summary>
    public interface IAllOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : class, IEntity
    {
    }

    /// <summary>
    /// Matches entities that have every one of its components. Two matchers with the same indices are
    /// equal, so they share one group in a context.
    /// </summary>
    public class Matcher<TEntity> : IAllOfMatcher<TEntity> where TEntity : class, IEntity
    {
        private readonly int[] _indices;

        private Matcher(int[] indices)
        {
            _indices = indices.Distinct().OrderBy(index => index).ToArray();
        }

        public int[] indices
        {
            get { return _indices; }
        }

        /// <summary>
        /// Component names by index, used only to print the matcher.
        /// </summary>
        public string[] componentNames { get; set; }

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices)
        {
            return new Matcher<TEntity>(indices);
        }

        /// <summary>
        /// Needs every component of every given matcher.
        /// </summary>
        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers)
        {
            var first = matchers.FirstOrDefault() as Matcher<TEntity>;
            return new Matcher<TEntity>(matchers.SelectMany(matcher => matcher.indices).ToArray())
            {
                componentNames = first == null ? null : first.componentNames
            };
        }

        public bool Matches(TEntity entity)
        {
            foreach (int index in _indices)
            {
                if (!entity.HasComponent(index))
                {
                    return false;
                }
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Matcher<TEntity>;
            return other != null && other._indices.SequenceEqual(_indices);
        }

        public override int GetHashCode()
        {
            return _indices.Aggregate(17, (hash, index) => hash * 31 + index);
        }

        public override string ToString()
        {
            return "AllOf(" + string.Join(", ", _indices.Select(index =>
                componentNames != null && index < componentNames.Length ? componentNames[index] : index.ToString())) + ")";
        }
    }

    /// <summary>
    /// Which group change a collector listens for.
    /// </summary>
    public enum GroupEvent
    {
        Added,
        Removed,
        AddedOrRemoved
    }

    /// <summary>
    /// A matcher paired with the group change to collect.
    /// </summary>
    public struct TriggerOnEvent<TEntity> where TEntity : class, IEntity
    {
        public readonly IMatcher<TEntity> matcher;
        public readonly GroupEvent groupEvent;

        public TriggerOnEvent(IMatcher<TEntity> matcher, GroupEvent groupEvent)
        {
            this.matcher = matcher;
            this.groupEvent = groupEvent;
        }
    }

    /// <summary>
    /// Turns a matcher into a trigger: matcher.Added() and the like.
    /// </summary>
    public static class TriggerOnEventMatcherExtension
    {
        public static TriggerOnEvent<TEntity> Added<TEntity>(this IMatcher<TEntity> matcher) where TEntity : class, IEntity
        {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.Added);
        }

        public static TriggerOnEvent<TEntity> Removed<TEntity>(this IMatcher<TEntity> matcher) where TEntity : class, IEntity
        {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.Removed);
        }

        public static TriggerOnEvent<TEntity> AddedOrRemoved<TEntity>(this IMatcher<TEntity> matcher) where TEntity : class, IEntity
        {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.AddedOrRemoved);
        }
    }
}
