/*
 * Remaining wind-up time of an attack in progress, counted down by AttackWindUpSystem.
 */
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Attack
{
	[Game]
	public sealed class AttackWindUpComponent: IComponent
	{
		public fint CurrentTime;
	}
}
