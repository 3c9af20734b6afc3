using Assets.Scripts.Ui.Base;
using Domain.Model.Chest;

namespace Assets.Scripts.Ui.Widgets
{
	/// <summary>
	/// The crown chest widget: it shows the time left, the crowns gathered, or a full chest ready to
	/// open.
	/// </summary>
	public interface ICrownChestBoardView : BaseViewContract
	{
		void ShowTimerWidget(int secondsToOpen);

		void ShowCrownProgressWidget(int currentCrowns, int maxCrowns);

		/// <summary>
		/// The flag asks for the "new chest available" mark beside the full chest.
		/// </summary>
		void ShowFullCrownsWidget(bool showNewChestAvailable);

		void ShowTutorialHand();

		void OnOpenChest(ChestInfo chestInfo);
	}
}
