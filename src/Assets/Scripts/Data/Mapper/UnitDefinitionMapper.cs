/*
 * Turns a unit definition response into a domain UnitDefinition by reading a loose list of named
 * features, each of which carries its value as a string. Each known name sends its value through
 * an int, fint or enum converter into one UnitStatsBuilder setter. After the loop, the builder is
 * built once and combined with the unit's name, code, arena unlock and parsed rarity. The string
 * constants are the feature names and enum texts that the switch statements compare against.
 */
using System;
using Assets.Scripts.Domain.Model;
using Data.Model.Responses;
using DeterministicSimulation;
using Domain.Mapper;
using Domain.Model;

namespace Assets.Scripts.Data.Mapper {
    public class UnitDefinitionMapper : IMapper<UnitDefinitionResponse,UnitDefinition> {
        /// <summary>
        /// Feature names are matched exactly and case-sensitively by the switch in Map, so a
        /// response name that differs in spelling or case is ignored.
        /// </summary>
        public const string CostFeatureName = "COST";
        public const string HealthFeatureName = "HEALTH";
        public const string DamageFeatureName = "DAMAGE";
        public const string SpeedFeatureName = "SPEED";
        public const string RangeFeatureName = "RANGE";
        public const string AttackCoolDownFeatureName = "COOLDOWN_ATTACK";
        public const string AffectedTargetsFeatureName = "QUANTITY_AFFECT_TARGET";
        public const string SpawnedUnitsFeatureName = "QUANTITY_SPAWN";
        public const string SpeedMultiplierFeatureName = "SPEED_MULTIPLIER";
        public const string DurationTime = "DURATION_TIME";
        public const string Transport = "TRANSPORT";
        public const string Target = "TARGET";
        public const string TargetPriority = "TARGET_PRIORITY";
        public const string AffectedRadius = "AFFECTED_RADIUS";
        public const string ProjectileTravelTime = "PROJECTILE_TRAVEL_TIME";
        public const string TackleDamageMultiplier = "TACKLE_DAMAGE_MULTIPLIER";
        public const string TackleSpeedMultiplier = "TACKLE_SPEED_MULTIPLIER";
        public const string PlacementTypeFeature = "PLACEMENT";
        public const string PeriodicDamagingAuraDamage = "PERIODIC_DAMAGING_AURA_DAMAGE";
        public const string PeriodicDamagingAuraRadius = "PERIODIC_DAMAGING_AURA_RADIUS";
        public const string PeriodicDamagingAuraPeriod = "PERIODIC_DAMAGING_AURA_PERIOD";
        /// <summary>
        /// Value texts for the TRANSPORT feature. GROUND and FLYING reappear below with the same
        /// text, which causes no clash because each set is compared only inside its own converter.
        /// </summary>
        public const string TransportGround = "GROUND";
        public const string TransportFlying = "FLYING";

        public const string TargetBoth = "BOTH";
        public const string TargetGround = "GROUND";
        public const string TargetFlying = "FLYING";

        public const string TargetPriorityNone = "NONE";
        public const string TargetPriorityGround = "GROUND";
        public const string TargetPriorityFlying = "FLYING";

        public const string PlacementTypeLane = "LANE";
        public const string PlacementTypePosition = "POSITION";

        public const string SpawnOffset = "SPAWN_OFFSET";

        public UnitDefinitionMapper() {
        }

        /// <summary>
        /// unit and unit.features must be non-null, because foreach over a null list throws.
        /// Features apply in list order, and a repeated name calls its setter again. A name that
        /// matches no case is skipped silently, so this mapper never sets that stat.
        /// </summary>
        public UnitDefinition Map(UnitDefinitionResponse unit) {
            UnitStatsBuilder statsBuilder = new UnitStatsBuilder();

            foreach (UnitFeatureResponse feature in unit.features) {
                // Cost, health, damage, affected targets, spawned units and aura damage are parsed
                // as int; speed, range, cooldown, the multipliers, duration, radii, travel time,
                // spawn offset and aura period are parsed as fint.
                switch (feature.name) {
                    case CostFeatureName:
                        statsBuilder.SetCost(GetIntProperty(feature.value));
                        break;
                    case HealthFeatureName:
                        statsBuilder.SetHealth(GetIntProperty(feature.value));
                        break;
                    case DamageFeatureName:
                        statsBuilder.SetDamage(GetIntProperty(feature.value));
                        break;
                    case SpeedFeatureName:
                        statsBuilder.SetSpeed(GetFintProperty(feature.value));
                        break;
                    case RangeFeatureName:
                        statsBuilder.SetRange(GetFintProperty(feature.value));
                        break;
                    case AttackCoolDownFeatureName:
                        statsBuilder.SetAttackCoolDown(GetFintProperty(feature.value));
                        break;
                    case AffectedTargetsFeatureName:
                        statsBuilder.SetAffectedTargets(GetIntProperty(feature.value));
                        break;
                    case SpawnedUnitsFeatureName:
                        statsBuilder.SetSpawnedUnits(GetIntProperty(feature.value));
                        break;
                    case SpeedMultiplierFeatureName:
                        statsBuilder.SetSpeedMultiplier(GetFintProperty(feature.value));
                        break;
                    case DurationTime:
                        statsBuilder.SetDuration(GetFintProperty(feature.value));
                        break;
                    case Transport:
                        // Enum-valued features never fail on unknown text: each converter below
                        // maps unknown text to a default instead of throwing.
                        statsBuilder.SetTransportType(GetTransportType(feature.value));
                        break;
                    case Target:
                        statsBuilder.SetTargetType(GetTargetType(feature.value));
                        break;
                    case TargetPriority:
                        statsBuilder.SetTargetPriority(GetTargetPriority(feature.value));
                        break;
                    case AffectedRadius:
                        statsBuilder.SetAffectedRadius(GetFintProperty(feature.value));
                        break;
                    case ProjectileTravelTime:
                        statsBuilder.SetProjectileTravelTime(GetFintProperty(feature.value));
                        break;
                    case TackleDamageMultiplier:
                        statsBuilder.SetTackleDamageMultiplier(GetFintProperty(feature.value));
                        break;
                    case TackleSpeedMultiplier:
                        statsBuilder.SetTackleSpeedMultiplier(GetFintProperty(feature.value));
                        break;
                    case PlacementTypeFeature:
                        statsBuilder.SetPlacementType(GetPlacementType(feature.value));
                        break;
                    case SpawnOffset:
                         statsBuilder.SetSpawnOffset(GetFintProperty(feature.value));
                        break;
                    case PeriodicDamagingAuraDamage:
                        statsBuilder.SetPeriodicDamagingAuraDamage(GetIntProperty(feature.value));
                        break;
                    case PeriodicDamagingAuraRadius:
                        statsBuilder.SetPeriodicDamagingAuraRadius(GetFintProperty(feature.value));
                        break;
                    case PeriodicDamagingAuraPeriod:
                        statsBuilder.SetPeriodicDamagingAuraPeriod(GetFintProperty(feature.value));
                        break;
                }
            }
            // Arguments evaluate left to right, so Build runs before the rarity is parsed; an
            // unknown rarity then throws and the built stats are discarded.
            return new UnitDefinition(unit.name, unit.code, unit.unlockAtArena, statsBuilder.Build(), ToRarityType(unit.rarity));
        }

        /// <summary>
        /// Matches an enum member name, ignoring case. A null string throws ArgumentNullException
        /// and a name with no matching member throws ArgumentException. A numeric string is
        /// accepted as the underlying value even when no member has that value.
        /// </summary>
        private static RarityType ToRarityType(string rarity) {
            return (RarityType) Enum.Parse(typeof (RarityType), rarity, true);
        }

        /// <summary>
        /// int.Parse uses the current culture: "12" gives 12, while "12.5" or an empty string
        /// throws FormatException, and a value beyond the Int32 range throws OverflowException.
        /// </summary>
        private int GetIntProperty(string value) {
            return int.Parse(value);
        }

        private fint GetFintProperty(string value) {
            return fint.CreateFromString(value);
        }

        /// <summary>
        /// Unknown or null transport text falls back to Ground rather than throwing. For example,
        /// lower-case "flying" yields Ground because the switch is case-sensitive.
        /// </summary>
        private UnitTransportType GetTransportType(string value) {
            switch (value) {
                case TransportGround:
                    return UnitTransportType.Ground;
                case TransportFlying:
                    return UnitTransportType.Flying;
                default:
                    return UnitTransportType.Ground;
            }
        }

        /// <summary>
        /// The same fallback rule applies: anything other than BOTH, GROUND or FLYING becomes
        /// UnitTargetType.Ground.
        /// </summary>
        private UnitTargetType GetTargetType(string value) {
            switch (value) {
                case TargetBoth:
                    return UnitTargetType.Both;
                case TargetGround:
                    return UnitTargetType.Ground;
                case TargetFlying:
                    return UnitTargetType.Flying;
                default:
                    return UnitTargetType.Ground;
            }
        }

        /// <summary>
        /// Unrecognized priority text becomes None, so a misspelt value silently gives no priority
        /// instead of failing.
        /// </summary>
        private UnitTargetPriority GetTargetPriority(string value){
            switch (value) {
                case TargetPriorityNone:
                    return UnitTargetPriority.None;
                case TargetPriorityGround:
                    return UnitTargetPriority.Ground;
                case TargetPriorityFlying:
                    return UnitTargetPriority.Flying;
                default:
                    return UnitTargetPriority.None;
            }
        }

        /// <summary>
        /// Unrecognized placement text becomes Lane.
        /// </summary>
        private PlacementType GetPlacementType(string value) {
            switch (value) {
                case PlacementTypeLane:
                    return PlacementType.Lane;
                case PlacementTypePosition:
                    return PlacementType.Position;
                default:
                    return PlacementType.Lane;
            }
        }
    }
}
