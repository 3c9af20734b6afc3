/*
 * Creates new entities in the game and input contexts, attaching the components that other systems
 * react to: spawn and try-play requests, slots, cooldowns, delayed actions, area damage,
 * projectiles, gem changes, players and units. Each method creates at most one entity and applies
 * no game effect itself; the consuming systems do that work. PlayCard depends on the one deck
 * entity per side that CreatePlayer adds, so players must exist before cards are played. The lane
 * hover and selection methods write to the input context instead of the game context.
 */
using System;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Game.Simulation;
using Assets.Scripts.Game.Time;
using Assets.Scripts.Game.Unit;
using Assets.Scripts.Utils;
using DeterministicSimulation;
using Domain.Model;
using Entitas;
using UnityEngine;

namespace Assets.Scripts.Game.Factory
{
    public class EntityFactory : IEntityFactory
    {
        /// <summary>
        /// Prefixes joined with a unit code or projectile name to form the Resource path, e.g.
        /// "Characters/" followed by the unit's code.
        /// </summary>
        private const string CharactersDirectory  = "Characters/";
        private const string ProjectilesDirectory = "Projectiles/";

        private readonly Contexts _contexts;

        public EntityFactory(Contexts contexts)
        {
            _contexts = contexts;
        }

        /// <summary>
        /// Resolves the card code into a unit through the provider strategy of the requested side's
        /// deck and queues a SpawnUnit request; once the match has ended it returns null and
        /// creates nothing.
        /// </summary>
        public GameEntity PlayCard(string cardCode, bool isEnemy, int laneNumber, fint position)
        {
            if (_contexts.game.hasMatchEnded)
            {
                return null;
            }

            IGroup<GameEntity> group = _contexts.game.GetGroup(GameMatcher.Deck);
            GameEntity[] decks = group.GetEntities();
            // Single throws unless exactly one deck entity has the requested side, so zero or
            // duplicate decks for a side make this fail.
            GameEntity deckEntity = decks.Single(deck => deck.isEnemy == isEnemy);

            IUnit unit = deckEntity.deck.UnitProviderStrategy.GetUnit(cardCode);

            GameEntity gameEntity = _contexts.game.CreateEntity();
            gameEntity.AddSpawnUnit(unit, isEnemy, laneNumber, position);
            
            return gameEntity;
        }

        /// <summary>
        /// Records the play as a SimulationAction holding this factory instead of spawning; unlike
        /// PlayCard it does not check whether the match has ended.
        /// </summary>
        public GameEntity PlayCardAction(string carCode, bool isEnemy, int laneNumber, fint position, string userId)
        {
            GameEntity gameEntity = _contexts.game.CreateEntity();
            gameEntity.AddSimulationAction(new PlayCardAction(this, isEnemy, carCode, laneNumber, position, 0, userId ));
            return gameEntity;
        }

        public GameEntity TryPlayCard(string cardName, int cost, int cardSlotPosition, int laneNumber, fint position, bool isEnemy, string userId)
        {
            GameEntity gameEntity = _contexts.game.CreateEntity();
            // Argument order differs from the parameter list: the lane number is passed before the
            // card slot position.
            gameEntity.AddTryPlayCard(cardName, cost, laneNumber, cardSlotPosition, false, position, isEnemy, userId);
            return gameEntity;
        }

        /// <summary>
        /// Slot and cooldown share one entity here; CreateSlotCoolDown makes an entity with only
        /// the cooldown.
        /// </summary>
        public GameEntity CreateSlot(int position, IUnit unit, bool isEnemy, fint coolDownTotal, fint coolDownInitial)
        {
            GameEntity gameEntity = _contexts.game.CreateEntity();
            gameEntity.AddSlot(position, unit);
            gameEntity.AddSlotCoolDown(position, coolDownTotal, coolDownInitial);
            gameEntity.isEnemy = isEnemy;
            return gameEntity;
        }

        public GameEntity CreateSlotCoolDown(int position, fint max, fint initial, bool isEnemy)
        {
            GameEntity gameEntity = _contexts.game.CreateEntity();
            gameEntity.AddSlotCoolDown(position, max, initial);
            gameEntity.isEnemy = isEnemy;
            return gameEntity;
        }

        /// <summary>
        /// The spawn strategies pass lambdas that receive a GameContext when the delay has passed.
        /// </summary>
        public GameEntity CreateDelayedAction(fint delay, DelayedAction action)
        {
            GameEntity gameEntity = _contexts.game.CreateEntity();
            gameEntity.AddDelayedAction(delay, action);
            return gameEntity;
        }

        /// <summary>
        /// Splash damage is stored as an AreaDamage request, tagged with the side that caused it.
        /// </summary>
        public GameEntity CreateSplashDamage(int damage, fint position, fint radius, int lane, UnitTargetType targetType, bool isEnemy)
        {
            GameEntity gameEntity = _contexts.game.CreateEntity();
            gameEntity.isEnemy = isEnemy;
            gameEntity.AddAreaDamage(damage, position, radius, lane, targetType);
            return gameEntity;
        }

        public GameEntity CreateProjectile(string projectile, Vector3 from, Vector3 to, bool isEnemy, fint travelTime)
        {
            GameEntity gameEntity = _contexts.game.CreateEntity();
            gameEntity.AddResource(ProjectilesDirectory + projectile);
            // The projectile starts with an elapsed value of zero against the given travel time,
            // between the from and to points.
            gameEntity.AddProjectile(fint.zero, travelTime, from, to);
            gameEntity.isEnemy = isEnemy;
            return gameEntity;
        }

        public InputEntity LaneHover(int laneNumber, fint positionPercentage, int cardIndex)
        {
            InputEntity inputEntity = _contexts.input.CreateEntity();
            inputEntity.AddLaneHover(laneNumber, positionPercentage, cardIndex);
            return inputEntity;
        }

        public InputEntity LaneHoverExit()
        {
            InputEntity inputEntity = _contexts.input.CreateEntity();
            inputEntity.isLaneHoverExit = true;
            return inputEntity;
        }

        public InputEntity SelectLane(int laneNumber, int slotIndex, fint lanePercentage)
        {
            InputEntity inputEntity = _contexts.input.CreateEntity();
            inputEntity.AddLaneSelected(laneNumber, lanePercentage, slotIndex);
            return inputEntity;
        }

        /// <summary>
        /// Flagged for destruction when it is created, so the entity only carries the stop signal
        /// until destroying entities are cleaned up.
        /// </summary>
        public GameEntity CreateStopSimulation()
        {
            GameEntity entity = _contexts.game.CreateEntity();
            entity.isStopSimulation = true;
            entity.isDestroying = true;
            return entity;
        }

        public GameEntity ConsumeGems(int amount, bool consumedByEnemy)
        {
            // Math.Abs fixes the sign, so ConsumeGems(5) and ConsumeGems(-5) both record -5;
            // Math.Abs throws OverflowException for int.MinValue.
            return ChangeGems(-Math.Abs(amount), consumedByEnemy);
        }

        public GameEntity EarnGems(int amount, bool earnedByEnemy)
        {
            // EarnGems(5) and EarnGems(-5) both record +5.
            return ChangeGems( Math.Abs(amount), earnedByEnemy);
        }

        private GameEntity ChangeGems(int amount, bool belongsToEnemy)
        {
            GameEntity entity = _contexts.game.CreateEntity();
            entity.AddGemChange(amount);
            entity.isEnemy = belongsToEnemy;
            return entity;
        }

        /// <summary>
        /// Health starts full (current and maximum both equal health), the initial elixir becomes
        /// the PlayerGem value as fint, and the strategy goes into the Deck that PlayCard looks up
        /// by side.
        /// </summary>
        public GameEntity CreatePlayer(bool isEnemy, int initialElixir, int health, string playerId, IUnitProviderStrategy strategy)
        {
            GameEntity entity = _contexts.game.CreateEntity();
            entity.AddHealth(health , health);
            entity.AddPlayerGem(fint.CreateFromInt(initialElixir));
            entity.AddDeck(strategy);
            entity.AddPlayer(playerId);
            entity.isDamageable = true;
            entity.isEnemy = isEnemy;
            return entity;
        }

        /// <summary>
        /// Builds an active, walking unit from the unit's stats, with velocity starting equal to
        /// base velocity and a size of 1.
        /// </summary>
        public GameEntity CreateUnit(IUnit unit, fint position, bool isEnemy, int lane, float laneOffset)
        {
            IUnitStats unitStats = unit.GetStats();
            GameEntity gameEntity = _contexts.game.CreateEntity();
            gameEntity.AddResource(CharactersDirectory + unit.GetCode());
            gameEntity.AddAction(Unit.Action.Walk);
            gameEntity.AddPosition(position);
            gameEntity.AddBaseVelocity(unitStats.Speed);
            gameEntity.AddVelocity(unitStats.Speed);
            gameEntity.AddSize(fint.CreateFromInt(1));
            gameEntity.AddRange(unitStats.Range);
            gameEntity.AddLaneNumber(lane);
            gameEntity.AddLaneOffset(laneOffset);
            gameEntity.AddBaseAttackDamage(unitStats.Damage);
            // Units with zero or negative damage get no AttackDamage, and FightSystem requires
            // that component, so those units never attack.
            if (unitStats.Damage > 0)
            {
                gameEntity.AddAttackDamage(unitStats.Damage, unitStats.AffectedTargets, unitStats.ProjectileTravelTime);
            }
            // Wind-up is always one; SightSystem starts the wind-up from it and FightSystem takes
            // the cooldown from it after each attack.
            gameEntity.AddAttackTiming(fint.one, unitStats.AttackCooldown);
            gameEntity.AddHealth(unitStats.Health, unitStats.Health);
            gameEntity.AddTargetType(unitStats.TargetType);
            gameEntity.AddTargetPriority(unitStats.TargetPriority);
            gameEntity.AddSplashDamage(unitStats.AffectedRadius);
            gameEntity.isUnit = true;
            gameEntity.isActive = true;
            gameEntity.isEnemy = isEnemy;
            gameEntity.isDamageable = true;
            gameEntity.isFlying = unitStats.TransportType == UnitTransportType.Flying;

            // Tackle is added only when both multipliers are nonzero; if either is zero the unit
            // has no tackle.
            if (unitStats.TackleDamageMultiplier != fint.zero && unitStats.TackleSpeedMultiplier != fint.zero)
            {
                gameEntity.AddTackle(unitStats.TackleSpeedMultiplier, unitStats.TackleDamageMultiplier);
            }

            // Damage, period and radius must all be positive for the aura to be added.
            if (unitStats.PeriodicDamagingAuraDamage > 0 && unitStats.PeriodicDamagingAuraPeriod > fint.zero && unitStats.PeriodicDamagingAuraRadius > fint.zero)
            {
                gameEntity.AddPeriodicDamagingAura(
                    unitStats.PeriodicDamagingAuraDamage,
                    unitStats.PeriodicDamagingAuraRadius,
                    unitStats.PeriodicDamagingAuraPeriod);
            }

            return gameEntity;
        }
    }
}
