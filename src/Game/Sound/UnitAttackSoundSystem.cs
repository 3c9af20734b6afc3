/*
 * Plays a unit's attack sound when it becomes ready to attack. The sound id comes from its unit
 * view and is queued through the context's PlaySound extension.
 */
using System.Collections.Generic;
using Assets.Scripts.Extensions;
using Entitas;

namespace Game.Sound
{
    public class UnitAttackSoundSystem : ReactiveSystem<GameEntity>
    {
        private readonly GameContext _gameContext;

        public UnitAttackSoundSystem(Contexts contexts) : base(contexts.game)
        {
            _gameContext = contexts.game;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AttackReady.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            // Nothing plays once the match has ended. Entities without a unit view are skipped
            // because the sound id comes from that view.
            return entity.hasUnitView && entity.hasAttackReady && !_gameContext.hasMatchEnded;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            entities.ForEach(PlaySound);
        }

        private void PlaySound(GameEntity entity)
        {
            _gameContext.PlaySound(entity.unitView.View.GetAttackSoundId());
        }
    }
}
