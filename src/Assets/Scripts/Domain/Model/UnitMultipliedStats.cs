/*
 * Decorates another IUnitStats: Health and Damage are scaled by a UnitStatMultiplier, and every
 * other stat is forwarded unchanged. Each value is computed on read from the wrapped object and
 * multiplier, so nothing is cached here.
 */
using System;
using DeterministicSimulation;
using Domain.Model;

namespace Assets.Scripts.Domain.Model
{
    public class UnitMultipliedStats : IUnitStats
    {
        private readonly IUnitStats _baseDefinitionStats;
        private readonly UnitStatMultiplier _unitStatsMultiplier;
        private readonly int _cost;

        public UnitMultipliedStats(IUnitStats baseDefinitionStats, UnitStatMultiplier unitStatMultiplier)
        {
            // Both dependencies are checked up front, so a missing one fails at construction
            // rather than at the first stat read.
            if (baseDefinitionStats == null)
            {
                throw new ArgumentNullException(nameof(baseDefinitionStats));
            }
            if (unitStatMultiplier == null)
            {
                throw new ArgumentNullException(nameof(unitStatMultiplier));
            }

            _baseDefinitionStats = baseDefinitionStats;
            _unitStatsMultiplier = unitStatMultiplier;
        }

        /// <summary>
        /// Cost is read from the base stats and is not multiplied.
        /// </summary>
        public int Cost => _baseDefinitionStats.Cost;

        /// <summary>
        /// An int times a float gives a float, and Convert.ToInt32 rounds it to the nearest integer
        /// with ties to even. For example, 100 health at 1.1 becomes 110, while 35 at 1.5 (52.5)
        /// becomes 52. A product outside the int range throws OverflowException.
        /// </summary>
        public int Health => Convert.ToInt32(_baseDefinitionStats.Health * this._unitStatsMultiplier.HealthMultiplier);

        /// <summary>
        /// Damage uses the same rounding: 25 at 1.5 gives 37.5, which becomes 38.
        /// </summary>
        public int Damage => Convert.ToInt32(_baseDefinitionStats.Damage * _unitStatsMultiplier.DamageMultiplier);

        public fint Speed => _baseDefinitionStats.Speed;

        public fint AttackCooldown => _baseDefinitionStats.AttackCooldown;

        public fint Range => _baseDefinitionStats.Range;

        public int AffectedTargets => _baseDefinitionStats.AffectedTargets;

        public int SpawnedUnits => _baseDefinitionStats.SpawnedUnits;

        public fint SpeedMultiplier => _baseDefinitionStats.SpeedMultiplier;

        public fint Duration => _baseDefinitionStats.Duration;

        public UnitTransportType TransportType => _baseDefinitionStats.TransportType;

        public UnitTargetType TargetType => _baseDefinitionStats.TargetType;

        public UnitTargetPriority TargetPriority => _baseDefinitionStats.TargetPriority;

        public fint AffectedRadius => _baseDefinitionStats.AffectedRadius;

     
        public fint ProjectileTravelTime => _baseDefinitionStats.ProjectileTravelTime;
         
        public fint TackleDamageMultiplier {
            get => _baseDefinitionStats.TackleDamageMultiplier;
        }

        public fint TackleSpeedMultiplier => _baseDefinitionStats.TackleSpeedMultiplier;

        public PlacementType PlacementType => _baseDefinitionStats.PlacementType;

        public fint SpawnOffset => _baseDefinitionStats.SpawnOffset;

        public int PeriodicDamagingAuraDamage => _baseDefinitionStats.PeriodicDamagingAuraDamage;

        public fint PeriodicDamagingAuraRadius => _baseDefinitionStats.PeriodicDamagingAuraRadius;

        public fint PeriodicDamagingAuraPeriod => _baseDefinitionStats.PeriodicDamagingAuraPeriod;
    }
}
