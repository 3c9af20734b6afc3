/*
 * Read-only combat stats of a unit, mixing plain ints with fint values from
 * DeterministicSimulation, plus enums for how a unit moves, which units it may target and which it
 * prefers.
 */
using DeterministicSimulation;
using Domain.Model;

namespace Assets.Scripts.Domain.Model
{
    public interface IUnitStats
    {
        int Cost { get; }
        int Health { get; }
        int Damage { get; }
        fint Speed { get; }
        fint AttackCooldown { get; }
        fint Range { get; }
        int AffectedTargets { get; }
        int SpawnedUnits { get; }
        fint SpeedMultiplier { get; }
        fint Duration { get; }
        UnitTransportType TransportType { get; }
        UnitTargetType TargetType { get; }
        UnitTargetPriority TargetPriority { get; }
        fint AffectedRadius { get; }
        fint ProjectileTravelTime { get; }
        fint TackleDamageMultiplier { get; }
        fint TackleSpeedMultiplier { get; }
        PlacementType PlacementType { get; }
        fint SpawnOffset { get; }
        int PeriodicDamagingAuraDamage { get; }
        fint PeriodicDamagingAuraRadius { get; }
        fint PeriodicDamagingAuraPeriod { get; }
    }

    public enum UnitTransportType
    {
        /// <summary>
        /// Ground is listed first, so a default UnitTransportType is Ground.
        /// </summary>
        Ground,
        Flying
    }

    public enum UnitTargetType
    {
        /// <summary>
        /// Both lets a unit hit ground and flying targets, and as the first member it is also the
        /// default value.
        /// </summary>
        Both,
        Ground,
        Flying
    }

    public enum UnitTargetPriority
    {
        /// <summary>
        /// None is the default and sets no preference between flying and ground targets.
        /// </summary>
        None,
        Flying,
        Ground
    }
}
