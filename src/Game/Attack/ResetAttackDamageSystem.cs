/*
 * Each frame, restores attack damage to its base value on every entity that has both AttackDamage
 * and BaseAttackDamage. This undoes any per-frame change while keeping MaxTargets and Delay as
 * they were.
 */
using Entitas;
using Assets.Scripts.Game.Attack;

namespace Game.Attack {
    public class ResetAttackDamageSystem : IExecuteSystem {
        private readonly IGroup<GameEntity> _group = null;

        public ResetAttackDamageSystem(Contexts contexts) {
            _group = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(
                GameMatcher.AttackDamage,
                GameMatcher.BaseAttackDamage
                ));
            }

            public void Execute() {
                foreach (var e in _group.GetEntities()) {
                    var attackDamage = e.attackDamage;
                    var baseAttackDamage = e.baseAttackDamage.Value;
                    // Replacing only when the value differs avoids a component replacement on
                    // every frame for unchanged entities.
                    if (attackDamage.AttackDamage != baseAttackDamage) {
                        e.ReplaceAttackDamage(baseAttackDamage, attackDamage.MaxTargets, attackDamage.Delay);
                        }
                        }
                        }
                        }
                        }
