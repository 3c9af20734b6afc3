/*
 * Factory extension methods on GameContext that create game entities and attach their components.
 * Lanes and player buildings are also indexed in dictionaries held on the context, and each method
 * creates its dictionary the first time it is needed, so no setup call has to come first. The
 * other methods create short-lived request entities: an attack effect with a max age of one, a
 * per-tick step already marked for destruction, an attack description, and sound start or stop
 * requests.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Game.Unit;
using DeterministicSimulation;
using Entitas;
using Model;
using UnityEngine;
using Game.Lane;

namespace Assets.Scripts.Extensions
{
    public static class PoolExtensions
    {
        /// <summary>
        /// Creates a lane entity and indexes it by its number; a second lane with the same number
        /// overwrites the dictionary entry, and the earlier entity stays in the context but can no
        /// longer be found through the dictionary.
        /// </summary>
        public static GameEntity CreateLane(this GameContext context, int number, GameObject view,
            LaneView laneView)
        {
            var lane = context.CreateEntity();

            lane.AddLane(number);
            lane.AddView(view);
            lane.AddLaneView(laneView);
            // The lanes dictionary is created with the first lane, so the indexing below always
            // has a dictionary to write into.
            if (!context.hasLanes)
            {
                context.SetLanes(new Dictionary<int, GameEntity>());
            }

            context.lanes.Lanes[number] = lane;
            return lane;
        }

        /**
         * PostConditions:
         * - attackEffect.hasLaneNumber == target.hasLaneNumber
         * - attackEffect.hasLaneOffset == target.hasLaneOffset
         * - attackEffect.hasPosition == target.hasPosition
         */
        public static GameEntity CreateAttackEffect(this GameContext context, AttackType attackType, GameEntity target)
        {
            // "Blood" is also the default, so any AttackType not listed below falls back to the
            // slash effect.
            var attackEffectResource = "Blood";
            switch (attackType)
            {
                case AttackType.Slash:
                    attackEffectResource = "Blood";
                    break;
                case AttackType.Fire:
                    attackEffectResource = "Explosion";
                    break;
                case AttackType.Smash:
                    attackEffectResource = "Dust";
                    break;
                case AttackType.Spark:
                    attackEffectResource = "Sparks";
                    break;
                case AttackType.UnitSpawn:
                    attackEffectResource = "UnitSpawn";
                    break;
                case AttackType.UnitDeath:
                    attackEffectResource = "UnitDeath";
                    break;
                case AttackType.BombExplosion:
                    attackEffectResource = "CompanionExplosion";
                    break;
                case AttackType.Notes:
                    attackEffectResource = "Notes";
                    break;
            }

            var attackEffect = context.CreateEntity();
            // Starting at age zero with a max age of one, the effect is flagged for destruction by
            // MaxAgeSystem once the step deltas added by AgingSystem total one or more.
            attackEffect.AddAge(fint.zero);
            attackEffect.AddMaxAge(fint.one);
            // For example, AttackType.Fire gives the resource path "AttackEffects/Explosion".
            attackEffect.AddResource("AttackEffects/" + attackEffectResource);
            // Each location component is copied only when the target has it, which is what keeps
            // the postconditions above.
            if (target.hasLaneNumber)
            {
                attackEffect.AddLaneNumber(target.laneNumber.Lane);
            }

            if (target.hasLaneOffset)
            {
                attackEffect.AddLaneOffset(target.laneOffset.Percentage);
            }

            if (target.hasPosition)
            {
                attackEffect.AddPosition(target.position.Value);
            }

            return attackEffect;
        }

        public static GameEntity CreateStep(this GameContext context, fint simulationFixedDelta)
        {
            var step = context.CreateEntity();
            step.AddStep(simulationFixedDelta);
            // The step is marked destroying as soon as it is created; systems such as AgingSystem
            // pick it up through a collector on Step being added rather than by keeping it.
            step.isDestroying = true;
            return step;
        }

        public static GameEntity CreateBuilding(this GameContext context, fint position, bool enemy, int lane)
        {
            // The buildings dictionary is created with the first building, in the same way as the
            // lanes dictionary.
            if (!context.hasPlayerBuildings)
            {
                context.SetPlayerBuildings(new Dictionary<PlayerBuildingKey, GameEntity>());
            }

            var building = context.CreateEntity();
            building.AddPosition(position);
            // Every building gets a size of one.
            building.AddSize(fint.CreateFromInt(1));
            building.AddLaneNumber(lane);
            // Each call also creates a new GameObject named "Building" for the entity's view.
            building.AddView(new GameObject("Building"));
            building.isBuilding = true;
            building.isEnemy = enemy;
            building.isDamageable = true;
            building.isActive = true;
            // The key pairs lane with side, so there is one entry per lane per side; a second
            // building for the same lane and side replaces the earlier entry.
            context.playerBuildings.Buildings[new PlayerBuildingKey(lane, enemy)] = building;
            return building;
        }

        public static GameEntity CreateAttack(this GameContext context, GameEntity victim, int damage, int lane, fint radius, fint attackDelay, UnitTargetType targetType, AttackType attackType)
        {
            var attack = context.CreateEntity();
            attack.AddAttack(attackDelay, damage, lane, radius, targetType, victim, attackType);
            return attack;
        }

        public static GameEntity PlaySound(this GameContext context, Sound.SoundsId soundId, bool ignoreMatchFinish = false)
        {
            var sound = context.CreateEntity();
            sound.AddSound(soundId);
            sound.shouldIgnoreMatchFinish = ignoreMatchFinish;
            return sound;
        }

        public static GameEntity StopAllSounds(this GameContext context)
        {
            var sound = context.CreateEntity();
            sound.isStopAllSounds = true;
            return sound;
        }
    }
}
