using Assets.Scripts.Domain.Model;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Ui.Widgets
{
	/// <summary>
	/// One card shown when a chest opens: a portrait, the number of copies or coins won, and for
	/// units a rarity colour.
	/// </summary>
	public class RewardCardView : MonoBehaviour
	{
		public Image Portrait;
		public Text CopiesText;
		public Image RarityIndicator;

		public void SetPortrait(Sprite portrait)
		{
			Portrait.sprite = portrait;
		}

		public void SetCopiesCount(int copies)
		{
			CopiesText.text = copies.ToString();
		}

		public void SetRarity(RarityType rarity)
		{
			switch (rarity)
			{
				case RarityType.Rare:
					RarityIndicator.color = Colors.RarityRareColor;
					break;
				case RarityType.Epic:
					RarityIndicator.color = Colors.RarityEpicColor;
					break;
				case RarityType.Legendary:
					RarityIndicator.color = Colors.RarityLegendaryColor;
					break;
				default:
					RarityIndicator.color = Colors.RarityNormalColor;
					break;
			}
		}
	}
}
