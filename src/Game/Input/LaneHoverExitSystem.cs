/*
 * When a lane hover exit input appears, flags those input entities for destruction and clears the
 * card hover from every lane. It is driven by the input context, while the lanes come from the
 * game context.
 */
using System.Collections.Generic;
using Entitas;

namespace Game.Input
{
    public sealed class LaneHoverExitSystem : Entitas.ReactiveSystem<InputEntity>
    {
        private readonly Entitas.IGroup<GameEntity> _laneGroup;

        public LaneHoverExitSystem(Contexts contexts) : base(contexts.input)
        {
            _laneGroup = contexts.game.GetGroup(GameMatcher.Lane);
        }

        protected override Entitas.Collector<InputEntity> GetTrigger(Entitas.IContext<InputEntity> context)
        {
            return context.CreateCollector(InputMatcher.LaneHoverExit.Added());
        }

        protected override bool Filter(InputEntity entity)
        {
            return entity.isLaneHoverExit;
        }

        protected override void Execute(List<InputEntity> entities)
        {
            foreach (var entity in entities)
            {
                entity.isDestroying = true;
            }
            
            // One clear covers any number of exit events, so it runs once per batch after all
            // events are flagged.
            DeselectAllLanes();
        }

        private void DeselectAllLanes()
        {
            foreach (var lane in _laneGroup.GetEntities())
            {
                if (lane.hasCardHover)
                {
                    lane.RemoveCardHover();
                }
            }
        }
    }
}
