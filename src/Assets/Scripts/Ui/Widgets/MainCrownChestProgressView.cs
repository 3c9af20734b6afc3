using Assets.Scripts.Ui.Screens.Base;
using Domain.Model.Chest;
using Injection.Components;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Ui.Widgets
{
	/// <summary>
	/// The crown chest widget of the arena and match-over screens: a timer while the chest is
	/// locked, crown progress while crowns are short, and a chest to tap once both are done.
	/// </summary>
	public class MainCrownChestProgressView : BaseUIScreen<ICrownChestBoardView>, ICrownChestBoardView
	{
		private const string HandTutorialPrefab = "UI/Views/Tutorial/HandTutorial";

		public GameObject TimerWidget;
		public Text TimerText;
		public GameObject CrownProgressWidget;
		public Text CrownProgressText;
		public Image CrownProgressBar;
		public GameObject FullCrownsWidget;
		public GameObject NewChestAvailable;
		public Button OpenChestButton;
		public GameObject TutorialHandHolder;

		private CrownChestProgressPresenter _presenter;
		private IOpenChestListener _openChestListener;
		private bool _showNewChestAvailableWhenFull;
		private GameObject _tutorialHand;

		/// <summary>
		/// A "new chest" flag set before Start is applied here, once the presenter exists.
		/// </summary>
		private void Start()
		{
			base.Start();
			IApplicationComponent application = ApplicationContext.Get().GetApplicationComponent();
			_presenter = new CrownChestProgressPresenter(application.GetPlayerRepository(), application.GetSettingRepository(),
				application.GetChestBoardRepository(), application.GetTutorialManager());
			_presenter.AttachView(this);
			OpenChestButton.onClick.AddListener(_presenter.OpenCrownChest);
			_presenter.OnViewStart();
			if (_showNewChestAvailableWhenFull)
			{
				_presenter.SetShowNewChestAvailableWhenFull(true);
			}
		}

		/// <summary>
		/// Stops the presenter's timer, which would otherwise call this destroyed view each second.
		/// </summary>
		private void OnDestroy()
		{
			if (_presenter != null)
			{
				_presenter.Clear();
				_presenter.DetachView();
			}
		}

		/// <summary>
		/// Without a listener, a tap on the full chest does nothing.
		/// </summary>
		public void SetOpenChestListener(IOpenChestListener listener)
		{
			_openChestListener = listener;
		}

		public void SetShowNewChestAvailableWhenFull(bool show)
		{
			_showNewChestAvailableWhenFull = show;
			if (_presenter != null)
			{
				_presenter.SetShowNewChestAvailableWhenFull(show);
			}
		}

		/// <summary>
		/// Shows the time left as hours, minutes and seconds, for example 01:05:09.
		/// </summary>
		public void ShowTimerWidget(int secondsToOpen)
		{
			ShowWidget(TimerWidget);
			TimerText.text = string.Format("{0:00}:{1:00}:{2:00}", secondsToOpen / 3600, secondsToOpen / 60 % 60, secondsToOpen % 60);
		}

		public void ShowCrownProgressWidget(int currentCrowns, int maxCrowns)
		{
			ShowWidget(CrownProgressWidget);
			CrownProgressText.text = currentCrowns + "/" + maxCrowns;
			CrownProgressBar.fillAmount = (float)currentCrowns / maxCrowns;
		}

		public void ShowFullCrownsWidget(bool showNewChestAvailable)
		{
			ShowWidget(FullCrownsWidget);
			NewChestAvailable.SetActive(showNewChestAvailable);
		}

		/// <summary>
		/// The hand is created the first time it is shown and reused after that.
		/// </summary>
		public void ShowTutorialHand()
		{
			if (_tutorialHand == null)
			{
				_tutorialHand = Instantiate(Resources.Load<GameObject>(HandTutorialPrefab));
				_tutorialHand.transform.SetParent(TutorialHandHolder.transform, false);
			}

			TutorialHandHolder.SetActive(true);
		}

		public void OnOpenChest(ChestInfo chestInfo)
		{
			if (_openChestListener != null)
			{
				_openChestListener.OnOpenChest(chestInfo);
			}
		}

		/// <summary>
		/// Exactly one of the three widgets is active, and the chest can be tapped only when full.
		/// </summary>
		private void ShowWidget(GameObject widget)
		{
			TimerWidget.SetActive(widget == TimerWidget);
			CrownProgressWidget.SetActive(widget == CrownProgressWidget);
			FullCrownsWidget.SetActive(widget == FullCrownsWidget);
			OpenChestButton.interactable = widget == FullCrownsWidget;
		}
	}
}
