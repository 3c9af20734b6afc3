/*
 * Pending attack on an entity. When the fixed-point Delay runs out, AttackDelaySystem turns it
 * into a damage or area-damage entity using the remaining fields.
 */
using Assets.Scripts.Domain.Model;
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Attack
{
	[Game]
	public sealed class AttackComponent : IComponent
	{
		public fint Delay;
		public int Damage;
		public int Lane;
		public fint Radius;
		public UnitTargetType AffectedTargetType;
		public GameEntity Victim;
		public Model.AttackType Effect;
	}
}
