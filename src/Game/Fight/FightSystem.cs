/*
 * Resolves attacks for entities that have targets, attack timing, attack damage and the Active
 * flag. Once neither wind-up nor cooldown remains, it creates one Attack entity per victim, up to
 * MaxTargets. It then starts the cooldown, records the victims as AttackReady and drops the
 * targets. SightSystem supplies the targets and the wind-up, and the wind-up and cooldown
 * components have to be removed elsewhere before the next attack.
 */
using Assets.Scripts.Game.Unit;
using Assets.Scripts.Utils.Log;
using System.Collections.Generic;
using DeterministicSimulation;
using Entitas;
using Game.Fight;

namespace Game.Fight
{
    public class FightSystem : IExecuteSystem
    {
        private readonly GameContext                                   _gameContext;
        private readonly IGroup<GameEntity>                            _attackersGroup;
        
        public FightSystem(Contexts contexts)
        {
            _gameContext = contexts.game;
            _attackersGroup = _gameContext.GetGroup(Matcher<GameEntity>.AllOf(
                GameMatcher.Targets,
                GameMatcher.AttackTiming,
                GameMatcher.AttackDamage,
                GameMatcher.Active));
        }

        public void Execute()
        {
            foreach (GameEntity entity in _attackersGroup.GetEntities())
            {
                ProcessEntityFight(entity);
            }
        }

        private void ProcessEntityFight(GameEntity attacker)
        {
            // Clears the previous AttackReady; since targets are removed after each attack, this
            // runs only once the attacker has new targets.
            if (attacker.hasAttackReady)
            {
                attacker.RemoveAttackReady();
            }

            if (!IsReadyForAttack(attacker))
            {
                return;
            }

            List<GameEntity> attacked = new List<GameEntity>();
            foreach (GameEntity victim in attacker.targets.Targets)
            {
                // Targets arrive in priority order, so only the first MaxTargets are hit; e.g.
                // MaxTargets 2 with three targets attacks the first two.
                if (attacked.Count < attacker.attackDamage.MaxTargets)
                {
                    AttackEntity(attacker, victim);
                    attacked.Add(victim);
                }
            }

            fint cooldown = attacker.attackTiming.CoolDown;
            // Adding the cooldown is safe only because IsReadyForAttack just confirmed that none
            // exists.
            attacker.AddAttackCoolDown(cooldown);
            attacker.AddAttackReady(attacked);
            // Removing the targets takes the attacker out of this group until SightSystem picks
            // new ones after the cooldown.
            attacker.RemoveTargets();
        }

        private void AttackEntity(GameEntity attacker, GameEntity victim)
        {
            Model.AttackType attackType;
            // Buildings get the tower attack type; every other victim gets the direct type.
            if (victim.isBuilding)
            {
                attackType = Model.AttackType.Direct_Tower;
            }
            else
            {
                attackType = Model.AttackType.Direct;
            }

            // Attackers without splash use radius zero, and those without a lane number use lane
            // 0.
            fint radius = attacker.hasSplashDamage ? attacker.splashDamage.Radius : fint.zero;
            int lane = attacker.hasLaneNumber ? attacker.laneNumber.Lane : 0;

            GameEntity attack = _gameContext.CreateEntity();
            // No damage is applied here; the Attack entity carries the delay, damage, lane,
            // radius, target type, victim and attack type for whatever processes attacks.
            attack.AddAttack(attacker.attackDamage.Delay, attacker.attackDamage.AttackDamage, lane, radius, attacker.targetType.Type, victim, attackType);
            attack.isEnemy = attacker.isEnemy;
        }

        private bool IsReadyForAttack(GameEntity attacker)
        {
            return !attacker.hasAttackWindUp && !attacker.hasAttackCoolDown;
        }
    }
}
