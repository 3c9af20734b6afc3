/*
 * Shared color palette for the UI, read by widgets such as ToggleView and the shop item view.
 * Channels are floats from 0 to 1; the x/255f forms convert byte values, so 34/255f is about
 * 0.133.
 */
using UnityEngine;

namespace Utils
{
    public static class Colors
    {
        /// <summary>
        /// The three-argument constructors leave alpha at 1.
        /// </summary>
        public static readonly Color CorrectAnswer = new Color(34/255f, 209/255f, 166/255f);
        public static readonly Color IncorrectAnswer = new Color(255/255f, 91/255f, 108/255f);
        public static readonly Color GreenColor = new Color(0.055f, 0.77f, 0.6f, 1f); 
        public static readonly Color YellowColor = new Color(1f, 0.85f, 0.54f, 1f);
        /// <summary>
        /// The stat colors carry partial alpha, so they blend with whatever lies behind them.
        /// </summary>
        public static readonly Color StatLifeColor = new Color(1f, 0.39f, 0.53f, 0.2f);
        public static readonly Color StatAttackColor = new Color(0.3f, 0.65f, 1f, 0.2f);
        public static readonly Color StatGenericColor = new Color(0.14f, 0.77f, 0.61f, 0.1f);
        public static readonly Color RarityNormalColor = new Color(0.69f, 0.69f, 0.71f, 1f);
        public static readonly Color RarityRareColor = new Color(0.29f, 0.72f, 0.95f, 1f);
        public static readonly Color RarityEpicColor = new Color(0.89f, 0.62f, 0.37f, 1f);
        public static readonly Color RarityLegendaryColor = new Color(0.78f, 0.51f, 0.96f, 1f);
        /// <summary>
        /// From here on the fields are not readonly. Any code can reassign them, and every later
        /// reader, such as each ToggleView animation, sees the new value.
        /// </summary>
        public static Color GoldenColor = new Color(1f, 0.87f, 0.48f, 1f);
        public static Color NormalBarColor = new Color(0f, 0.42f, 0.65f, 1f);
        public static Color LockedCardColor = new Color(0.29f, 0.28f, 0.52f, 1f);
        public static Color PlayerLocalColor = new Color(0.008f, 0.58f, 0.9f);
        public static Color PlayerRemoteColor = new Color(0.99f, 0.26f, 0.36f);
        public static Color WrongAge = new Color(1f, 0.47f, 0.47f, 1f) ;
        public static Color LabelColor = new Color(0.38f, 0.38f, 0.38f, 1f) ;
        public static Color LabelInvertedColor = new Color(255/255f, 255/255f, 255/255f, 1f);
        public static Color GenderColor = new Color(0.502f, 0.502f, 0.92f, 1f);
        public static Color DisabledShopItemTextColor = new Color(1f, 0.4f, 0.4f);
        public static Color DisabledShopPopUpTextColor = new Color(0.8f, 0.25f, 0.25f);
    }
}
