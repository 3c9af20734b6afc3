/*
 * String tags naming the app's screens and popups, of the kind IUIManager takes as its screenTag
 * arguments.
 */
namespace Assets.Scripts.Ui
{
    public static class AppScreens
    {
        public const string SplashScreen = "SplashScreen";
        public const string MainScreen = "MainScreen";
        /// <summary>
        /// The tag is the string value, not the constant's name: this one is
        /// "PolicyAndServicePopup", StatScreen holds "UnitStatsScreen" and ShopScreen holds
        /// "ShopScreen2", so matching by name would miss them.
        /// </summary>
        public const string PolicyAndServiceScreen = "PolicyAndServicePopup";
        public const string DebugScreen = "DebugScreen";
        public const string BattleScreen = "BattleScreen";
        public const string TutorialEndPopup = "TutorialEndPopup";
        public const string MatchOverScreen = "MatchOverScreen";
        public const string StatScreen = "UnitStatsScreen";
        public const string DeckScreen = "DeckScreen";
        public const string SearchingOpponentScreen = "SearchingOpponentScreen";
        public const string VersusScreen = "VersusScreen";
        public const string BattleErrorScreen = "BattleErrorScreen";
        public const string UnitLevelUpScreen = "UnitLevelUpScreen";
        public const string PlayerLevelUpScreen = "PlayerLevelUpScreen";
        public const string OpenChestScreen = "OpenChestScreen";
        public const string ShopScreen = "ShopScreen2";
        public const string UserPreferencesPopup = "UserPreferencesPopup";
        public const string None = "";
    }
}
