/*
 * Counts down every aura that has a position and a lane number, and fires it when its timer runs
 * out. On a step it subtracts the fixed delta. On expiry it creates splash damage through the
 * entity factory, resets the timer to the full period, and creates a notes attack effect from the
 * aura entity. Auras lacking a position or lane number are not in the group and never tick.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Extensions;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Utils;
using DeterministicSimulation;
using Entitas;

namespace Game.Specials.PeriodicDamagingAura
{
    public class PeriodicDamagingAuraTimerSystem : ReactiveSystem<GameEntity>
    {
        private readonly IEntityFactory _entityFactory;
        private readonly IGroup<GameEntity> _auraTimerGroup;
        private readonly GameContext _gameContext;

        public PeriodicDamagingAuraTimerSystem(Contexts contexts, IEntityFactory entityFactory) : base(contexts.game)
        {
            _gameContext = contexts.game;
            _entityFactory = entityFactory;
            _auraTimerGroup = _gameContext.GetGroup(Matcher<GameEntity>.AllOf(
                GameMatcher.PeriodicDamagingAura,
                GameMatcher.PeriodicDamagingAuraTime,
                GameMatcher.Position,
                GameMatcher.LaneNumber));
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Step.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasStep;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            // Only the first collected step's delta is used, so the timers advance once per run
            // even when several steps were collected.
            fint deltaTime = entities[0].step.FixedDeltaTime;
            _auraTimerGroup.GetEntities().ForEach(entity => ProcessAuraTimer(entity, deltaTime));
        }

        private void ProcessAuraTimer(GameEntity entity, fint deltaTime)
        {
            // For example, Period 2, time 0.1 and delta 0.25 give -0.15, so the aura fires and the
            // timer becomes 2. The overshoot is dropped rather than carried over.
            fint time = entity.periodicDamagingAuraTime.Time - deltaTime;
            if (time <= fint.zero)
            {
                TriggerDamagingAura(entity);
                time = entity.periodicDamagingAura.Period;
                _gameContext.CreateAttackEffect(Model.AttackType.Notes, entity);
            }

            entity.ReplacePeriodicDamagingAuraTime(time);
        }

        /// <summary>
        /// Damage is centred on the aura's position in its lane, hits both target types, and passes
        /// on the aura entity's isEnemy flag.
        /// </summary>
        private void TriggerDamagingAura(GameEntity entity)
        {
            var auraComponent = entity.periodicDamagingAura;
            _entityFactory.CreateSplashDamage(
                auraComponent.Damage,
                entity.position.Value,
                auraComponent.Radius,
                entity.laneNumber.Lane ,
                UnitTargetType.Both,

                entity.isEnemy);
        }
    }
}
