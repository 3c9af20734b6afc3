/*
 * Remaining attack cooldown time, counted down each step by AttackCoolDownSystem.
 */
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Attack
{
	[Game]
	public sealed class AttackCoolDownComponent : IComponent
	{
		public fint CurrentTime;
	}
}
