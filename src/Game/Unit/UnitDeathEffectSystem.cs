/*
 * Plays the visual side of a unit's death. When Dying is added to a unit, its view is tweened to
 * zero scale over half a second with DOTween. A UnitDeath attack effect is also created for the
 * entity through a context extension.
 */
using System.Collections.Generic;
using Assets.Scripts.Extensions;
using DG.Tweening;
using Entitas;
using Game.Lane;
using Model;

namespace Game.Unit
{
    public class UnitDeathEffectSystem : ReactiveSystem<GameEntity>
    {
        private readonly GameContext _gameContext;

        public UnitDeathEffectSystem(Contexts contexts)
            : base(contexts.game)
        {
            _gameContext = contexts.game;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Dying, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            // Collected entities can change before the batch runs, so both flags are checked again
            // here.
            return entity.isDying && entity.isUnit;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            entities.ForEach(ShowUnitDeathEffect);
        }

        private void ShowUnitDeathEffect(GameEntity entity)
        {
            entity.view.GameObject.transform.DOScale(0f, 0.5f).SetRelative(false);

            _gameContext.CreateAttackEffect(AttackType.UnitDeath, entity);
        }
    }
}
