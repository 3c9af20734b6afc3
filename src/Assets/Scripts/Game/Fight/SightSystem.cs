/*
 * Turns collision results into combat state on every run. For each entity with Action and
 * AttackTiming that is not dead, a non-empty CollisionInfo switches it to Fight; if it is idle, it
 * also takes sorted targets and starts a wind-up. Without collisions it drops its targets and
 * walks. CollisionInfo is removed at the end, so it has to be refilled before each Execute.
 */
using System.Collections.Generic;
using Assets.Scripts.Game.Fight.Targeting;
using Assets.Scripts.Game.Unit;
using Assets.Scripts.Utils.Log;

namespace Assets.Scripts.Game.Fight
{
    public class SightSystem : Entitas.IExecuteSystem
    {
        private readonly Entitas.IGroup<GameEntity>  _group;
        private readonly ITargetPrioritizer _targetPrioritizer;

        public SightSystem(Contexts                   contexts, 
                           ITargetPrioritizer targetPrioritizer)
        {
            _group  = contexts.game.GetGroup(Entitas.Matcher<GameEntity>.AllOf(
                                                                              GameMatcher.Action,
                                                                              GameMatcher.AttackTiming));
            _targetPrioritizer = targetPrioritizer;
        }

        public void Execute()
        {
            foreach (GameEntity entity in _group.GetEntities())
            {
                ProcessEntitySight(entity);
            }
        }

        private void ProcessEntitySight(GameEntity entity)
        {
            // Dead entities keep their action and targets, but their collision info is still
            // cleared below.
            if (entity.action.Action != Action.Dead)
            {
                if (entity.hasCollisionInfo && entity.collisionInfo.Collisions.Count > 0)
                {
                    // New targets are chosen only when no wind-up, cooldown or target list is
                    // present, so an attack already under way keeps its victims.
                    if (!entity.hasAttackWindUp && !entity.hasAttackCoolDown && !entity.hasTargets)
                    {
                        List<GameEntity> victims = _targetPrioritizer.SortTargets(entity, entity.collisionInfo.Collisions);
                        entity.AddTargets(victims);
                        entity.AddAttackWindUp(entity.attackTiming.WindUp);
                    }

                    entity.ReplaceAction(Action.Fight);
                }
                else
                {
                    // Losing every collision drops the targets even during a wind-up.
                    if (entity.hasTargets)
                    {
                        entity.RemoveTargets();
                    }

                    entity.ReplaceAction(Action.Walk);
                }
            }

            // Removed on every run, dead or not, so stale collisions never carry over to the next
            // Execute.
            if (entity.hasCollisionInfo)
            {
                entity.RemoveCollisionInfo();
            }
        }
    }
}
