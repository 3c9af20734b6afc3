/*
 * Plain IUnitStats implementation that holds every combat and placement stat of a unit exactly as
 * given, with no validation or derived values. Each property is set once in the constructor and is
 * read-only afterwards. UnitStatsBuilder.Build creates these, and UnitMultipliedStats wraps one to
 * scale Health and Damage while forwarding the rest.
 */
using System;
using DeterministicSimulation;
using Domain.Model;

namespace Assets.Scripts.Domain.Model
{
    public class UnitBaseStats : IUnitStats
    {
        /// <summary>
        /// Parameters are positional, and many neighbours share a type (several fint in a row, such
        /// as speedMultiplier and duration, or the periodic aura radius and period). A swapped
        /// argument still compiles, so UnitStatsBuilder.Build must pass its fields in exactly this
        /// order.
        /// </summary>
        public UnitBaseStats(int cost, int health, fint speed, int damage, fint attackCooldown,
            fint range, int affectedTargets, int spawnedUnits,
            fint speedMultiplier, fint duration, UnitTransportType transportType, UnitTargetType targetType,
            UnitTargetPriority targetPriority,
            fint affectedRadius, fint projectileTravelTime, fint tackleDamageMultiplier,
            fint tackleSpeedMultiplier, PlacementType placementType, fint spawnOffset,
            int periodicDamagingAuraDamage, fint periodicDamagingAuraRadius, fint periodicDamagingAuraPeriod)
        {
            // No range checks: zero or negative cost, health or damage are stored as given, so any
            // limits must be enforced by callers.
            Cost = cost;
            Health = health;
            Speed = speed;
            Damage = damage;
            AttackCooldown = attackCooldown;
            Range = range;
            AffectedTargets = affectedTargets;
            SpawnedUnits = spawnedUnits;
            SpeedMultiplier = speedMultiplier;
            Duration = duration;
            TransportType = transportType;
            TargetType = targetType;
            TargetPriority = targetPriority;
            AffectedRadius = affectedRadius;
            ProjectileTravelTime = projectileTravelTime;
            TackleDamageMultiplier = tackleDamageMultiplier;
            TackleSpeedMultiplier = tackleSpeedMultiplier;
            PlacementType = placementType;
            SpawnOffset = spawnOffset;
            PeriodicDamagingAuraDamage = periodicDamagingAuraDamage;
            PeriodicDamagingAuraRadius = periodicDamagingAuraRadius;
            PeriodicDamagingAuraPeriod = periodicDamagingAuraPeriod;
        }

        public int Cost
        {
            get; private set;
        }

        public int Health
        {
            get; private set;
        }

        public int Damage
        {
            get; private set;
        }

        public fint Speed
        {
            get; private set;
        }

        public fint AttackCooldown
        {
            get; private set;
        }

        public fint Range
        {
            get; private set;
        }

        public int AffectedTargets { get; private set; }

        public int SpawnedUnits { get; private set; }

        public fint SpeedMultiplier { get; private set; }

        public fint Duration { get; private set; }

        public UnitTransportType TransportType { get; private set; }

        public UnitTargetType TargetType { get; private set; }
        public UnitTargetPriority TargetPriority { get; private set; }

        public fint AffectedRadius { get; private set; }

        public fint ProjectileTravelTime { get; private set; }

        public fint TackleDamageMultiplier { get; private set; }

        public fint TackleSpeedMultiplier { get; private set; }

        public PlacementType PlacementType { get; private set; }

        public fint SpawnOffset { get; private set; }
        /// <summary>
        /// The three periodic aura values are independent; nothing here requires a radius or period
        /// to be set when a damage value is.
        /// </summary>
        public int PeriodicDamagingAuraDamage { get; private set; }
        public fint PeriodicDamagingAuraRadius { get; private set; }
        public fint PeriodicDamagingAuraPeriod { get; private set; }
    }
}
