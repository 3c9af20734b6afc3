using Assets.Scripts.Game.Attack;
using DeterministicSimulation;
using Entitas;

namespace Game.Specials.Tackle
{
    /// <summary>
    /// Multiplies attack damage of every tackling entity on each execute; ResetAttackDamageSystem
    /// restores the base damage first, so the boost does not compound while Tackle stays on.
    /// </summary>
    public class ApplyTackleAttackDamageSystem : IExecuteSystem
    {
        private readonly IGroup<GameEntity> _tackleGroup;

        public ApplyTackleAttackDamageSystem(Contexts contexts)
        {
            _tackleGroup = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Tackle, GameMatcher.AttackDamage));
        }

        public void Execute()
        {
            foreach (GameEntity tackleEntity in _tackleGroup.GetEntities())
            {
                AttackDamageComponent attackDamage = tackleEntity.attackDamage;
                fint newAttackDamage = fint.CreateFromInt(attackDamage.AttackDamage) * tackleEntity.tackle.AttackMultiplier;
                // Rounded up; e.g. 10 damage times 1.25 gives 12.5, stored as 13.
                int newAttackDamageInt = newAttackDamage.Ceil().ToInt();
                tackleEntity.ReplaceAttackDamage(newAttackDamageInt, attackDamage.MaxTargets, attackDamage.Delay);
            }
        }
    }
}
