/*
 * Small card tile that shows a card amount and a rarity in the rarity color. SetData only stores
 * the values and marks them dirty, and the next Update writes them to the UI once. If SetData is
 * called several times in one frame, only the last values are shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ui.Widgets.Chest
{
	public class MiniCardView : MonoBehaviour
	{
		public Text Amount;
		public Text Rarity;
		public Image Card;

		private Color _rarityColor;
		private int _cardsAmount;
		private string _rarity;
		private bool _isDirty;

		public void SetData( string rarity, Color rarityColor, int cardsAmount )
		{
			_rarity = rarity;
			_cardsAmount = cardsAmount;
			_rarityColor = rarityColor;
			_isDirty = true;
		}

		private void Update()
		{
			if ( !_isDirty )
			{
				return;
			}

			Amount.text = _cardsAmount.ToString();
			Amount.color = _rarityColor;
			Card.color = _rarityColor;
			Rarity.text = _rarity;
			_isDirty = false;
		}
	}
}
