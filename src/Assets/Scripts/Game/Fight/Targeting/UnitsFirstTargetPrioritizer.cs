/*
 * Sorts an attacker's candidate targets in place and returns the same list. The comparison runs in
 * tiers, and each tier is consulted only when the earlier ones tie. First, units come before
 * buildings. Next, if the attacker has a Ground or Flying priority, targets of that transport type
 * come first. Then nearer targets come first, by squared position difference. Finally, lower
 * health comes first.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using DeterministicSimulation;

namespace Assets.Scripts.Game.Fight.Targeting
{
    public class UnitsFirstTargetPrioritizer : ITargetPrioritizer
    {
        public List<GameEntity> SortTargets(GameEntity entity, List<GameEntity> targets)
        {
            // List.Sort is not stable, so targets that tie on every tier may end up in any
            // relative order.
            targets.Sort((first, second) => CompareEntities(entity, first, second));
            return targets;
        }

        private int CompareEntities(GameEntity entity, GameEntity first, GameEntity second)
        {
            // Returning zero when an element is compared with itself keeps the comparison
            // consistent for Sort.
            if (first == second)
            {
                return 0;
            }

            var buildingsCmp = CompareBuildings(first, second);
            if (buildingsCmp != 0)
            {
                return buildingsCmp;
            }

            int unitTypeCmp = CompareUnitTransportType(entity, first, second);
            if (unitTypeCmp != 0)
            {
                return unitTypeCmp;
            }

            // Squaring discards the sign, e.g. an attacker at 5 with targets at 3 and 8 gives
            // differences 2 and -3, squares 4 and 9, so the target at 3 sorts first.
            fint firstDistance = entity.position.Value - first.position.Value;
            fint secondDistance = entity.position.Value - second.position.Value;
            firstDistance *= firstDistance;
            secondDistance *= secondDistance;

            fint lengthDifference = firstDistance - secondDistance;
            if (lengthDifference == fint.zero)
            {
                // Equal distance falls back to health, e.g. 30 against 50 gives -20, so the weaker
                // target comes first.
                return first.health.Value - second.health.Value;
            }

            // Only the sign of the squared gap matters, so even gaps under one unit keep their order.
            return lengthDifference < fint.zero ? -1 : 1;
        }

        private int CompareBuildings(GameEntity first, GameEntity second)
        {
            // Pairs where both entities are the same kind, or where neither flag is set, tie here
            // and move on to the next tier.
            if (first.isUnit && second.isBuilding)
            {
                return -1;
            }

            if (first.isBuilding && second.isUnit)
            {
                return 1;
            }

            return 0;
        }

        private int CompareUnitTransportType(GameEntity entity, GameEntity first, GameEntity second)
        {
            // No priority component, a None priority, or two targets with the same flying status
            // all tie, so distance decides.
            if (!entity.hasTargetPriority || entity.targetPriority.Priority == UnitTargetPriority.None || first.isFlying == second.isFlying)
            {
                return 0;
            }
            
            switch (entity.targetPriority.Priority)
            {
                // Ground priority puts non-flying targets first, and Flying priority does the
                // reverse; any other priority value reaches the final zero.
                case UnitTargetPriority.Ground:
                    if (!first.isFlying && second.isFlying)
                    {
                        return -1;
                    }
                    else if (first.isFlying && !second.isFlying)
                    {
                        return 1;
                    }
                    break;
                case UnitTargetPriority.Flying:
                    if (first.isFlying && !second.isFlying)
                    {
                        return -1;
                    }
                    else if (!first.isFlying && second.isFlying)
                    {
                        return 1;
                    }
                    break;
            }

            return 0;
        }
    }
}
