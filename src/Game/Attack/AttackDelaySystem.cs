/*
 * Counts down pending Attack entities and resolves each one once its delay is used up. An attack
 * with a positive radius and a positioned victim becomes an AreaDamage centred on the victim; any
 * other becomes a single Damage on the victim. Either way the attack entity is marked for
 * destruction. The new entity copies the attacker's isEnemy flag, which AreaDamageSystem uses to
 * skip the attacker's own side.
 */
using System.Collections.Generic;
using Assets.Scripts.Game.Attack;
using DeterministicSimulation;
using Entitas;

namespace Game.Attack
{
    public class AttackDelaySystem : ReactiveSystem<GameEntity>
    {
        private readonly GameContext _context;
        
        public AttackDelaySystem(Contexts contexts) : base(contexts.game)
        {
            _context = contexts.game;
        }

        private void ProcessAttack(GameEntity entity)
        {
            var attackComponent = entity.attack;
            var victim = entity.attack.Victim;
            if (attackComponent.Delay <= fint.zero)
            {
                GameEntity damageEntity = _context.CreateEntity();
                damageEntity.isEnemy = entity.isEnemy;
                
                // Without a victim position there is no centre, so even an attack with a radius
                // falls back to single-target damage.
                if (attackComponent.Radius > fint.zero && victim.hasPosition)
                {
                    damageEntity.AddAreaDamage(attackComponent.Damage, victim.position.Value, attackComponent.Radius, 
                        attackComponent.Lane, attackComponent.AffectedTargetType);
                }
                else
                {
                    damageEntity.AddDamage(attackComponent.Damage, attackComponent.Victim, attackComponent.Effect);
                }

                entity.isDestroying = true;
            }
            else
            {
                // ReplaceAttack puts the entity back into the collector, so the countdown
                // continues on the next run. Example: Delay 0.1 with a 0.05 step goes to 0.05,
                // then 0, and resolves on the run after, since zero counts as expired.
                var timer = attackComponent.Delay - _context.step.FixedDeltaTime;
                entity.ReplaceAttack(timer, attackComponent.Damage, attackComponent.Lane, attackComponent.Radius, 
                    attackComponent.AffectedTargetType, victim, attackComponent.Effect);
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Attack);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasAttack;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var entity in entities)
            {
                ProcessAttack(entity);
            }
        }
    }
}
