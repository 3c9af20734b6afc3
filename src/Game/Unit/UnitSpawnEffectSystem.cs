/*
 * Plays a unit's spawn presentation as soon as it receives a view. The view grows from zero scale
 * to its current scale over half a second. A UnitSpawn attack effect is created, and the spawn
 * sound is played.
 */
using System.Collections.Generic;
using Assets.Scripts.Extensions;
using DG.Tweening;
using Entitas;
using Game.Lane;
using Model;
using Sound;

namespace Game.Unit
{
    public class UnitSpawnEffectSystem : ReactiveSystem<GameEntity>
    {
        private readonly GameContext _gameContext;

        public UnitSpawnEffectSystem(Contexts contexts)
            : base(contexts.game)
        {
            _gameContext = contexts.game;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.View, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasView && entity.isUnit;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            entities.ForEach(SpawnUnit);
        }

        private void SpawnUnit(GameEntity entity)
        {
           // From() makes DOTween animate from scale zero toward the scale set when the view was
           // attached, which AddViewSystem resets to one.
           entity.view.GameObject.transform.DOScale(0f, 0.5f).From();

            _gameContext.CreateAttackEffect(AttackType.UnitSpawn, entity);
            // Plays the fixed SpawnUnit sound, not the unit view's own spawn sound id.
            _gameContext.PlaySound(SoundsId.SpawnUnit, false);
        }
    }
}
