/*
 * A single hit to apply: damage amount, the victim entity and the attack effect.
 */
using Entitas;

namespace Assets.Scripts.Game.Attack
{
	[Game]
	public sealed class DamageComponent : IComponent
	{
		public int Damage;
		public GameEntity Victim;
		public Model.AttackType Effect;
	}
}
