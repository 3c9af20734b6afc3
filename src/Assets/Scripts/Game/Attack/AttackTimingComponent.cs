/*
 * Per-entity attack timing: wind-up length and cool-down length, in fixed-point time.
 */
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Attack
{
	[Game]
	public sealed class AttackTimingComponent: IComponent
	{
		public fint WindUp;
		public fint CoolDown;
	}
}
