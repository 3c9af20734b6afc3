// The host's placeholder prefabs for the deck: the deck screen with its cards and selector, the unit
// stats screen, the unit and player level-up screens, the card sprites and the portrait models.
using Assets.Scripts.Localization;
using Assets.Scripts.Ui.Screens.CardSelection;
using Assets.Scripts.Ui.Widgets;
using Ui.Screens.PlayerLevelUp;
using Ui.Screens.StatsScreen;
using Ui.Screens.UnitLevelUp;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// The units whose card sprites (named by code) and portrait models ship with the game.
        /// </summary>
        private static readonly string[] PortraitCodes =
            { "SOL", "ARC", "TRI", "GRD", "DRN", "TNK", "ITMA01", "ITMA02", "ITMA03", "ITMA04" };

        static partial void RegisterDeck()
        {
            foreach (var code in PortraitCodes)
            {
                Resources.Register("Textures/cardsArena1/" + code, new Sprite { name = code });
                Resources.CreatePrefab("Characters/Portraits/" + code).AddComponent<Animator>();
            }
            Resources.CreatePrefab("Characters/Heroes/hector").AddComponent<Animator>();

            // A card shows its portrait on the button that picks it.
            var card = DeckCard<CardView>("UI/Views/Cards/CardDeckItem");
            card.CardImage.transform.SetParent(card.CardInputButton.transform, false);
            var selector = DeckCard<SelectorCardView>("UI/Views/Cards/SelectedCardDeckItem");
            Label(Child(selector.InfoButton.gameObject, "Text", typeof(Text)), "TID_card_info");
            Label(Child(selector.UseButton.gameObject, "Text", typeof(Text)), "TID_card_use");

            var deck = Ui(ScreensPath + "DeckScreen", typeof(ScrollRect), typeof(CardSelectionView));
            var view = deck.GetComponent<CardSelectionView>();
            var content = Child(deck, "Root/Viewport/Content").transform;
            view.HandView = Child(content.gameObject, "HandView", typeof(HandView)).GetComponent<HandView>();
            view.HandView.CardSelectionView = view;
            view.AvailableGridParent.SetParent(content, false);
            view.CollectionView = deck.AddComponent<CollectionView>();
            view.CollectionView.CardSelectionView = view;
            view.ReplaceCardSlot.transform.SetParent(content, false);
            Child(view.ReplaceCardSlot, "CardHolder");
            view.ReplaceCardSlot.SetActive(false);
            view.CardsFoundText.transform.SetParent(view.CardsFoundRoot.transform, false);
            Child(view.LockedTitleModel, "titleText", typeof(Text));
            Child(view.TutorialHolder, "Hand");

            var stats = Ui(ScreensPath + "UnitStatsScreen", typeof(StatScreen)).GetComponent<StatScreen>();
            Label(stats.NameText, "TID_{code}");
            LevelLabel(stats.LevelText);
            // The language file has no unit descriptions: the label stays blank.
            Label(stats.DescriptionText, "TID_{code}_description");
            stats.DescriptionText.GetComponent<TextLocalization>().IgnoreLocalization = true;
            Label(stats.UnitTypeDescription, "TID_transport_{transport}");
            Label(stats.UnitRarityText, "TID_rarity_{rarity}");
            Child(stats.UpgradeButton.gameObject, "Bonus");
            Label(Child(stats.UpgradeButton.gameObject, "BtnLayout/BtnTxt", typeof(Text)), "TID_upgrade");
            Label(Child(stats.AddButton.gameObject, "Text", typeof(Text)), "TID_add");
            // The row prefab the screen instantiates for each stat.
            var row = stats.StatContainerPrefab = Ui("UI/Views/Stats/StatContainer");
            Label(Child(row, "TitleTxt", typeof(Text)), "TID_stat_{stat}");
            Label(Child(row, "NumTxt", typeof(Text)), "TID_{value}");
            Child(row, "UpgradeTxt", typeof(Text));
            Child(row, "Icon", typeof(Image));
            Child(row, "StatBackground", typeof(Image));

            var unitLevelUp = Ui(ScreensPath + "UnitLevelUpScreen", typeof(UnitLevelUpScreen))
                .GetComponent<UnitLevelUpScreen>();
            LevelLabel(unitLevelUp.TitleLevel);
            LevelLabel(unitLevelUp.CenterLevel);
            Label(unitLevelUp.Name, "TID_{code}");
            Label(Child(unitLevelUp.CloseButton.gameObject, "Text", typeof(Text)), "TID_accept");

            var playerLevelUp = Ui(ScreensPath + "PlayerLevelUpScreen", typeof(PlayerLevelUpScreen))
                .GetComponent<PlayerLevelUpScreen>();
            LevelLabel(playerLevelUp.Level);
            Label(Child(playerLevelUp.CloseButton.gameObject, "Text", typeof(Text)), "TID_accept");
        }

        /// <summary>
        /// A card prefab with the view and its level label.
        /// </summary>
        private static T DeckCard<T>(string path) where T : BaseCardView
        {
            var card = Ui(path, typeof(T)).GetComponent<T>();
            LevelLabel(card.LevelText);
            return card;
        }

        /// <summary>
        /// A label that shows the level the code hands it.
        /// </summary>
        private static void LevelLabel(Text text)
        {
            Label(text, "TID_level");
            text.GetComponent<TextLocalization>().ReplaceKeys = new[] { "level" };
        }
    }
}
