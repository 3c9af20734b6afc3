/*
 * Destroys entities once they are flagged Destroying. There is one reactive system per context,
 * grouped under a single feature that runs the game context before the input context. Each
 * collector catches the flag being added, and destruction waits until this feature executes, so
 * flagged entities stay usable by systems that run earlier.
 */
using System.Collections.Generic;
using Entitas;

namespace Game.Destroy
{
    public sealed class DestroyingSystems : Feature
    {
        public DestroyingSystems(Contexts contexts)
        {
            Add(new GameDestroyingSystem(contexts));
            Add(new InputDestroyingSystem(contexts));
        }
    }

    public class GameDestroyingSystem : ReactiveSystem<GameEntity>
    {
        private readonly GameContext _context;

        public GameDestroyingSystem(Contexts contexts) : base(contexts.game)
        {
            _context = contexts.game;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Destroying, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            // Rechecked at execution time, so an entity whose flag was removed after being
            // collected is skipped.
            return entity.isDestroying;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (GameEntity entity in entities)
            {
                _context.DestroyEntity(entity);
            }
        }
    }

    public class InputDestroyingSystem : ReactiveSystem<InputEntity>
    {
        private readonly InputContext _context;

        public InputDestroyingSystem(Contexts contexts) : base(contexts.input)
        {
            _context = contexts.input;
        }

        protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> context)
        {
            return context.CreateCollector(InputMatcher.Destroying, GroupEvent.Added);
        }

        protected override bool Filter(InputEntity entity)
        {
            // Same recheck as the game side, applied to input entities.
            return entity.isDestroying;
        }

        protected override void Execute(List<InputEntity> entities)
        {
            foreach (InputEntity entity in entities)
            {
                _context.DestroyEntity(entity);
            }
        }
    }
}
