/*
 * Regenerates gems over time. Each new Step entity adds its fixed delta divided by seconds-per-gem
 * to every player gem entity, capped at the max. The work runs once per collected step, so several
 * steps in one batch each add their share.
 */
using System.Collections.Generic;
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Gem
{
    public class GemLoadSystem : Entitas.ReactiveSystem<GameEntity>
    {
        private readonly Entitas.IGroup<GameEntity> _gemGroup;
        private readonly fint _maxGems;
        private readonly fint _secondsPerGem;

        public GemLoadSystem(Contexts contexts, int maxGems, fint secondsPerGem) : base(contexts.game)
        {
            _gemGroup = contexts.game.GetGroup(GameMatcher.PlayerGem);
            _maxGems = fint.CreateFromInt(maxGems);
            _secondsPerGem = secondsPerGem;
        }

        protected override Entitas.Collector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Step.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var stepEntity in entities)
            {
                foreach (var playerGemEntity in _gemGroup.GetEntities())
                {
                    // Only values at or below the max accrue; a value already above the max is
                    // left unchanged rather than pulled down.
                    if (playerGemEntity.playerGem.Value <= _maxGems)
                    {
                        // For example, a step of 0.1 with 2 seconds per gem adds 0.05 gems.
                        var newPlayerGemValue = playerGemEntity.playerGem.Value + stepEntity.step.FixedDeltaTime/_secondsPerGem;

                        if (newPlayerGemValue > _maxGems)
                        {
                            newPlayerGemValue = _maxGems;
                        }

                        playerGemEntity.ReplacePlayerGem(newPlayerGemValue);
                    }
                }
            }
        }
    }
}
