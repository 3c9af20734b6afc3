// Working replacement of the part of Entitas that the game calls: system interfaces, Systems and Feature.
using System.Collections.Generic;

namespace Entitas
{
    /// <summary>
    /// Anything Systems.Add takes.
    /// </summary>
    public interface ISystem
    {
    }

    public interface IInitializeSystem : ISystem
    {
        void Initialize();
    }

    public interface IExecuteSystem : ISystem
    {
        void Execute();
    }

    public interface ICleanupSystem : ISystem
    {
        void Cleanup();
    }

    public interface ITearDownSystem : ISystem
    {
        void TearDown();
    }

    /// <summary>
    /// An execute system driven by a collector that can be switched off and on.
    /// </summary>
    public interface IReactiveSystem : IExecuteSystem
    {
        void Activate();

        void Deactivate();

        void Clear();
    }

    /// <summary>
    /// An ordered list of systems, run phase by phase in the order they were added; it is a system
    /// itself, so lists nest.
    /// </summary>
    public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
        private readonly List<IInitializeSystem> _initializeSystems = new List<IInitializeSystem>();
        private readonly List<IExecuteSystem> _executeSystems = new List<IExecuteSystem>();
        private readonly List<ICleanupSystem> _cleanupSystems = new List<ICleanupSystem>();
        private readonly List<ITearDownSystem> _tearDownSystems = new List<ITearDownSystem>();

        /// <summary>
        /// Files the system under every phase it implements; returns this list for chaining.
        /// </summary>
        public Systems Add(ISystem system)
        {
            AddIf(_initializeSystems, system);
            AddIf(_executeSystems, system);
            AddIf(_cleanupSystems, system);
            AddIf(_tearDownSystems, system);
            return this;
        }

        public void Initialize()
        {
            foreach (IInitializeSystem system in _initializeSystems)
            {
                system.Initialize();
            }
        }

        public void Execute()
        {
            foreach (IExecuteSystem system in _executeSystems)
            {
                system.Execute();
            }
        }

        public void Cleanup()
        {
            foreach (ICleanupSystem system in _cleanupSystems)
            {
                system.Cleanup();
            }
        }

        public void TearDown()
        {
            foreach (ITearDownSystem system in _tearDownSystems)
            {
                system.TearDown();
            }
        }

        /// <summary>
        /// Deactivates every reactive system here and in nested lists: they stop collecting and drop
        /// what they had collected.
        /// </summary>
        public void DeactivateReactiveSystems()
        {
            foreach (IExecuteSystem system in _executeSystems)
            {
                var reactiveSystem = system as IReactiveSystem;
                if (reactiveSystem != null)
                {
                    reactiveSystem.Deactivate();
                }
                var nested = system as Systems;
                if (nested != null)
                {
                    nested.DeactivateReactiveSystems();
                }
            }
        }

        private static void AddIf<T>(List<T> systems, ISystem system) where T : class, ISystem
        {
            var typed = system as T;
            if (typed != null)
            {
                systems.Add(typed);
            }
        }
    }

    /// <summary>
    /// A named group of systems; the name only labels it.
    /// </summary>
    public class Feature : Systems
    {
        public Feature()
        {
        }

        public Feature(string name)
        {
        }
    }
}
