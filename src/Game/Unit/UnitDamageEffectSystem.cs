/*
 * Reacts to units flagged as damaged with a hit effect and a hit sound, each handled
 * independently. The effect needs a damage effect on the unit view and a scene object, and it
 * appears at the unit's transform position with its yaw. The sound plays unless the entity has
 * DamageFeedback.
 */
using DeterministicSimulation;
using Entitas;
using System.Collections.Generic;
using Assets.Scripts.Extensions;
using UnityEngine;

namespace Game.Unit
{
    public class UnitDamageEffectSystem : ReactiveSystem<GameEntity>
    {
        private const string EffectsDirectory = "Effects/";

        private readonly GameContext _gameContext;

        public UnitDamageEffectSystem(Contexts contexts) : base(contexts.game)
        {
            _gameContext = contexts.game;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Damaged.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.isDamaged && entity.hasUnitView;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            entities.ForEach(ProcessDamagedUnit);
        }

        private void ProcessDamagedUnit(GameEntity entity)
        {
            ShowDamageEffect(entity);
            PlayHitSound(entity);
        }

        private void ShowDamageEffect(GameEntity entity)
        {
            IUnitView unitView = entity.unitView.View;
            // A unit without a view object gets no effect but can still get the sound in
            // PlayHitSound.
            if (!unitView.HasDamageEffect() || !entity.hasView)
            {
                return;
            }

            GameEntity effectEntity = _gameContext.CreateEntity();
            Transform unitTransform = entity.view.GameObject.transform;
            effectEntity.AddResource(EffectsDirectory + unitView.GetDamageEffectName());
            effectEntity.AddAge(fint.zero);
            effectEntity.AddMaxAge(fint.one);
            effectEntity.AddWorldPosition(unitTransform.position);
            // As in the attack effect, the yaw is truncated to whole degrees.
            effectEntity.AddRotation((int)unitTransform.eulerAngles.y);
        }

        /// <summary>
        /// Skipped when DamageFeedback is present. Otherwise the id comes from the unit view and is
        /// queued through the context's PlaySound extension.
        /// </summary>
        private void PlayHitSound(GameEntity entity)
        {
            if (entity.hasDamageFeedback)
            {
                return;               
            }

            _gameContext.PlaySound(entity.unitView.View.GetDamageSoundId());
        }
    }
}
