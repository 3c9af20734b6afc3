/*
 * Advances every dome's animation by the fixed step duration each time a game entity gets a Step
 * component added. If several step entities were collected, the domes advance once for each of
 * them.
 */
using System.Collections.Generic;
using Entitas;

namespace Game.Dome
{
    public class DomeAnimationSystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _domes;

        public DomeAnimationSystem(Contexts contexts) : base(contexts.game)
        {
            _domes = contexts.game.GetGroup(GameMatcher.DomeView);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Step, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasStep;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            // The domes are fetched once per run and reused for every collected step.
            var domes = _domes.GetEntities();
            foreach (var stepEntity in entities)
            {
                // The fixed delta is converted from fint to float for the view.
                var deltaTime = stepEntity.step.FixedDeltaTime.ToFloat();
                foreach (var dome in domes)
                {
                    dome.domeView.View.UpdateDomeAnimation(deltaTime);
                }
            }
        }
    }
}
