/*
 * Base attack damage of an entity, as an integer value.
 */
using Entitas;

namespace Game.Attack
{
	[Game]
	public sealed class BaseAttackDamageComponent : IComponent
	{
		public int Value;
	}
}
