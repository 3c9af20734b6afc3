// The host's placeholder prefab table, chest part: the arena's crown chest widget, the chest
// opening screen with its reward card, and the tutorial end pop-up.
using System.Linq;
using Assets.Scripts.Ui.Screens.Main;
using Ui.Screens.OpenChest;
using Ui.Screens.TutorialFinished;
using Ui.Widgets;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// The widget's texts sit in the widget each belongs to, so only the shown one prints. The
        /// chest screen has a holder for the coin card and for each card a chest can give.
        /// </summary>
        static partial void RegisterChest()
        {
            var widget = Resources.Load<ArenaView>(ScreensPath + "MainScreen").CrownChestProgressView;
            widget.TimerText.transform.SetParent(widget.TimerWidget.transform, false);
            widget.CrownProgressText.transform.SetParent(widget.CrownProgressWidget.transform, false);
            widget.CrownProgressBar.transform.SetParent(widget.CrownProgressWidget.transform, false);
            widget.NewChestAvailable.transform.SetParent(widget.FullCrownsWidget.transform, false);

            var chest = Ui(ScreensPath + "OpenChestScreen", typeof(OpenChestScreen)).GetComponent<OpenChestScreen>();
            chest.RewardHolders = Enumerable.Range(0, 7).Select(i => Child(chest.gameObject, "Reward" + i).transform).ToArray();
            chest.CardPrefab = Ui("UI/Views/Cards/RewardCard", typeof(RewardCardView)).GetComponent<RewardCardView>();
            Label(chest.Title, "TID_box_{box_type}");
            chest.Title.gameObject.SetActive(false);

            var end = Ui(ScreensPath + "TutorialEndPopup", typeof(TutorialEndPopup));
            Label(Child(end, "Title", typeof(Text)), "TID_tuto_end");
        }
    }
}
