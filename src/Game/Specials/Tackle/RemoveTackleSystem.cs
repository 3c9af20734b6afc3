/*
 * Ends a tackle as soon as the unit becomes ready to attack by removing its Tackle component. The
 * tackle damage and velocity multipliers apply only to entities that have Tackle, so they stop
 * along with it.
 */
using Entitas;

namespace Game.Specials.Tackle
{
    public class RemoveTackleSystem : ReactiveSystem<GameEntity>
    {
        public RemoveTackleSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AttackReady.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasAttackReady && entity.hasTackle;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
        {
            foreach (GameEntity entity in entities)
            {
                entity.RemoveTackle();
            }
        }
    }

}
