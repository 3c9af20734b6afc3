/*
 * Holds the unit provider strategy attached to a game entity.
 */
using Entitas;

namespace Assets.Scripts.Game.Deck
{
	[Game]
	public class DeckComponent : IComponent
	{
		public global::Domain.Model.IUnitProviderStrategy UnitProviderStrategy;
	}
}
