/*
 * Request to deal flat damage to every unit of one target type in one lane.
 */
using Assets.Scripts.Domain.Model;
using Entitas;

namespace Assets.Scripts.Game.Attack
{
	[Game]
	public sealed class DamageAllUnitsComponent : IComponent
	{
		public int Damage;
		public int Lane;
		public UnitTargetType AffectedUnitType;
	}
}
