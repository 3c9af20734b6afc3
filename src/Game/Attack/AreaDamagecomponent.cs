/*
 * Area hit request: maximum damage, centre position, radius, lane and the unit types it can hit.
 */
using Assets.Scripts.Domain.Model;
using DeterministicSimulation;
using Entitas;

namespace Game.Attack
{
	[Game]
	public class AreaDamageComponent : IComponent
	{
		public int Damage;
		public fint Position;
		public fint Radius;
		public int Lane;
		public UnitTargetType AffectedUnitType;
	}
}
