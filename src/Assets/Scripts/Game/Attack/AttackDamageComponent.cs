/*
 * Attack damage amount, a maximum target count and a delay, stored on an entity.
 */
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Attack
{
	[Game]
	public sealed class AttackDamageComponent : IComponent
	{
		public int AttackDamage;
		public int MaxTargets;
		public fint Delay;
	}
}
