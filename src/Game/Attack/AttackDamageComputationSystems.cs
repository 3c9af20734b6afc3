/*
 * Runs ResetAttackDamageSystem and then ApplyTackleAttackDamageSystem as one Entitas feature, in
 * that order.
 */
using Game.Specials.Tackle;
using Entitas;

namespace Game.Attack
{
	public sealed class AttackDamageComputationSystems : Entitas.Feature
	{
		public AttackDamageComputationSystems(Contexts contexts) : base("Attack damage computation systems")
		{
			Add(new ResetAttackDamageSystem(contexts));
			Add(new ApplyTackleAttackDamageSystem(contexts));
		}
	}
}
