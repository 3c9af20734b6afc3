/*
 * Spawns a visual effect entity when a unit becomes ready to attack and its view defines an attack
 * effect. The new entity names its resource under the effects folder, starts at age zero with a
 * max age of one, sits at the view's projectile origin, and takes the unit's current yaw.
 */
using DeterministicSimulation;
using Entitas;
using System.Collections.Generic;

namespace Game.Unit
{
    public sealed class UnitAttackEffectSystem : ReactiveSystem<GameEntity>
    {
        private const string EffectsDirectory = "Effects/";
        private readonly GameContext _gameContext;

        public UnitAttackEffectSystem(Contexts contexts) : base(contexts.game)
        {
            _gameContext = contexts.game;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AttackReady.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            // The view is required because the effect's rotation is read from the unit's scene
            // object.
            return entity.hasAttackReady && entity.hasUnitView && entity.hasView;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            entities.ForEach(ShowAttackEffect);
        }

        private void ShowAttackEffect(GameEntity entity)
        {
            IUnitView unitView = entity.unitView.View;
            UnityEngine.GameObject entityGameObject = entity.view.GameObject;
            if (!unitView.HasAttackEffect())
            {
                return;
            }

            GameEntity effectEntity = _gameContext.CreateEntity();
            effectEntity.AddResource(EffectsDirectory + unitView.GetAttackEffectName());
            effectEntity.AddAge(fint.zero);
            effectEntity.AddMaxAge(fint.one);
            effectEntity.AddWorldPosition(unitView.GetProjectileOrigin());
            // The yaw in degrees is truncated to an int, so 89.7 becomes 89.
            effectEntity.AddRotation((int)entityGameObject.transform.eulerAngles.y);
        }
    }
}
