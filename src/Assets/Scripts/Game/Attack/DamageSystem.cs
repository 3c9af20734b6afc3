/*
 * Applies hits carried by damage entities when their Damage component is added. For each one,
 * ProcessAttack checks that the victim is damageable, flags it Damaged and lowers its health. If
 * the victim is a building, every damageable player on the same side also loses the same amount.
 * An attack effect is spawned when the victim has a position and lane. The damage entity is marked
 * for destruction in every case, and Cleanup later clears the Damaged flag from every entity that
 * carries it.
 */
using System.Collections.Generic;
using Entitas;
using Assets.Scripts.Extensions;
using System;
using Assets.Scripts.Utils;

namespace Assets.Scripts.Game.Attack {
    public class DamageSystem : ReactiveSystem<GameEntity>, ICleanupSystem {
        private readonly GameContext _context = null;
        private readonly IGroup<GameEntity> _playerGroup = null;
        /// <summary>
        /// Every entity flagged Damaged; Cleanup walks this group to reset the flag.
        /// </summary>
        private readonly IGroup<GameEntity> _damagedEntities = null;

        public DamageSystem(Contexts contexts) : base(contexts.game) {
            _context = contexts.game;
            _playerGroup = contexts.game.GetGroup(GameMatcher.Player);
            _damagedEntities = contexts.game.GetGroup(GameMatcher.Damaged);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context) {
            // Fires only when Damage is first added; replacing an existing Damage value does not
            // trigger this system again.
            return context.CreateCollector(GameMatcher.Damage, GroupEvent.Added);
            }
            
            protected override bool Filter(GameEntity entity) {
                // A collected entity may have lost its Damage component before Execute runs, so it
                // is skipped here.
                return entity.hasDamage;
                }

                protected override void Execute(List<GameEntity> entities) {
                    foreach (var entity in entities) {
                        ProcessAttack(entity, entity.damage.Victim);
                        }
                        }

                        private void ProcessAttack(GameEntity entity, GameEntity victim) {
                            var damage = entity.damage;
                            // A non-damageable victim takes no damage and gets no effect, but the
                            // damage entity is still destroyed below.
                            if (victim.isDamageable) {
                                victim.isDamaged = true;
                                DamageEntity(victim, damage.Damage);

                                // A hit on a building also hurts the player entities on the
                                // building's side, found by an equal isEnemy flag.
                                if (victim.isBuilding) {
                                    foreach (var player in _playerGroup.GetEntities()) {
                                        if (player.isEnemy == victim.isEnemy && player.isDamageable) {
                                            DamageEntity(player, damage.Damage);
                                            }
                                            }
                                            }

                                            if (victim.hasPosition && victim.hasLaneNumber) {
                                                _context.CreateAttackEffect(damage.Effect, victim);
                                                }
                                                }

                                                // Destroyed whether or not the hit landed, so each
                                                // damage entity is applied at most once.
                                                entity.isDestroying = true;
                                                }

                                                private void DamageEntity(GameEntity victim, int damage) {
                                                    // Entities without Health are flagged Damaged by the
                                                    // caller but their health is not changed.
                                                    if (!victim.hasHealth) return;
                                                    var victimHealth = victim.health;
                                                    var currentHealth = victimHealth.Value - damage;
                                                    // Health is clamped at zero and MaxHealth is kept,
                                                    // e.g. 5 health hit for 8 gives -3, which is stored
                                                    // as 0.
                                                    victim.ReplaceHealth(Math.Max(currentHealth, 0), victimHealth.MaxHealth);
                                                            }

                                                            public void Cleanup() {
                                                                // GetEntities returns an array, so clearing the
                                                                // flag, which removes the entity from the group,
                                                                // does not disturb the loop.
                                                                foreach (var entity in _damagedEntities.GetEntities()) {
                                                                    entity.isDamaged = false;
                                                                    }
                                                                    }
                                                                    }
                                                                    }
