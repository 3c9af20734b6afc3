/*
 * Fluent builder for UnitBaseStats: each setter stores one value in a private field and returns
 * the same builder so calls can be chained. Build then passes all fields positionally to the
 * UnitBaseStats constructor. Any stat never set keeps its type's default, so a partly configured
 * builder still builds without error.
 */
using DeterministicSimulation;
using Domain.Model;

namespace Assets.Scripts.Domain.Model
{
    public class UnitStatsBuilder
    {
        private int _cost;
        private int _health;
        private fint _speed;
        private int _damage;
        private fint _attackCoolDown;
        private bool _isSplashDamage;
        private fint _range;
        private int _affectedTargets;
        private int _spawnedUnits;
        private fint _speedMultiplier;
        private fint _duration;
        private UnitTransportType _transportType;
        /// <summary>
        /// TargetType is the only field with a non-default starting value: units target Ground
        /// unless SetTargetType is called, while every other enum field starts at its default
        /// value.
        /// </summary>
        private UnitTargetType _targetType = UnitTargetType.Ground;
        private UnitTargetPriority _targetPriority;

        private fint _affectedRadius;
        private fint _projectileTravelTime;
        private fint _tackleDamageMultiplier;
        private fint _tackleSpeedMultiplier;
        private PlacementType _placementType;
        private fint _spawnOffset;
        private int _periodicDamagingAuraDamage;
        private fint _periodicDamagingAuraRadius;
        private fint _periodicDamagingAuraPeriod;

        /// <summary>
        /// Starts empty; no stat is required and nothing is checked at any point, so zero cost or
        /// zero health is accepted.
        /// </summary>
        public UnitStatsBuilder()
        {
        }

        /// <summary>
        /// Each setter overwrites the previous value, so calling the same setter twice keeps the
        /// last value; returning this allows chains such as new
        /// UnitStatsBuilder().SetCost(3).SetHealth(500).Build().
        /// </summary>
        public UnitStatsBuilder SetCost(int cost)
        {
            _cost = cost;
            return this;
        }

        public UnitStatsBuilder SetHealth(int health)
        {
            _health = health;
            return this;
        }

        public UnitStatsBuilder SetSpeed(fint speed)
        {
            _speed = speed;
            return this;
        }

        public UnitStatsBuilder SetDamage(int damage)
        {
            _damage = damage;
            return this;
        }

        /// <summary>
        /// Sets the value that UnitBaseStats exposes as AttackCooldown.
        /// </summary>
        public UnitStatsBuilder SetAttackCoolDown(fint attackCoolDown)
        {
            _attackCoolDown = attackCoolDown;
            return this;
        }

        public UnitStatsBuilder SetRange(fint range)
        {
            _range = range;
            return this;
        }

        public UnitStatsBuilder SetAffectedTargets(int affectedTargets)
        {
            _affectedTargets = affectedTargets;
            return this;
        }

        public UnitStatsBuilder SetSpawnedUnits(int spawnedUnits)
        {
            _spawnedUnits = spawnedUnits;
            return this;
        }

        public UnitStatsBuilder SetSpeedMultiplier(fint speedMultiplier)
        {
            _speedMultiplier = speedMultiplier;
            return this;
        }

        public UnitStatsBuilder SetDuration(fint duration)
        {
            _duration = duration;
            return this;
        }

        public UnitStatsBuilder SetTransportType(UnitTransportType transportType)
        {
            _transportType = transportType;
            return this;
        }

        /// <summary>
        /// Replaces the Ground value the field starts with.
        /// </summary>
        public UnitStatsBuilder SetTargetType(UnitTargetType targetType)
        {
            _targetType = targetType;
            return this;
        }

        public UnitStatsBuilder SetAffectedRadius(fint affectedRadius)
        {
            _affectedRadius = affectedRadius;
            return this;
        }

        /// <summary>
        /// Without this call, the priority stays at its enum default.
        /// </summary>
        public UnitStatsBuilder SetTargetPriority(UnitTargetPriority targetPriority)
        {
            _targetPriority = targetPriority;
            return this;
        }

        public UnitStatsBuilder SetProjectileTravelTime(fint projectileTravelTime)
        {
            _projectileTravelTime = projectileTravelTime;
            return this;
        }

        public UnitStatsBuilder SetTackleDamageMultiplier(fint tackleDamageMultiplier)
        {
            _tackleDamageMultiplier = tackleDamageMultiplier;
            return this;
        }

        public UnitStatsBuilder SetTackleSpeedMultiplier(fint tackleSpeedMultiplier)
        {
            _tackleSpeedMultiplier = tackleSpeedMultiplier;
            return this;
        }

        public UnitStatsBuilder SetPlacementType(PlacementType placementType)
        {
            _placementType = placementType;
            return this;
        }

        public UnitStatsBuilder SetSpawnOffset(fint spawnOffset)
        {
            _spawnOffset = spawnOffset;
            return this;
        }

        /// <summary>
        /// Sets only the aura damage; the radius and period come from the next two setters and are
        /// not required alongside it.
        /// </summary>
        public UnitStatsBuilder SetPeriodicDamagingAuraDamage(int damage)
        {
            _periodicDamagingAuraDamage = damage;
            return this;
        }


        public UnitStatsBuilder SetPeriodicDamagingAuraRadius(fint radius)
        {
            _periodicDamagingAuraRadius = radius;
            return this;
        }

        public UnitStatsBuilder SetPeriodicDamagingAuraPeriod(fint period)
        {
            _periodicDamagingAuraPeriod = period;
            return this;
        }

        /// <summary>
        /// Each call creates a new UnitBaseStats from the fields as they are at that moment, so one
        /// builder can produce several stat sets by changing some setters between Build calls. The
        /// argument order must match the UnitBaseStats constructor exactly, because adjacent
        /// parameters share types and a swap would still compile.
        /// </summary>
        public IUnitStats Build()
        {
            return new UnitBaseStats(_cost, _health, _speed, _damage, _attackCoolDown, _range, _affectedTargets,
                _spawnedUnits, _speedMultiplier, _duration, _transportType, _targetType,
                _targetPriority, _affectedRadius, _projectileTravelTime, _tackleDamageMultiplier, _tackleSpeedMultiplier,
                _placementType,
                _spawnOffset, _periodicDamagingAuraDamage, _periodicDamagingAuraRadius, _periodicDamagingAuraPeriod);
        }
    }
}
