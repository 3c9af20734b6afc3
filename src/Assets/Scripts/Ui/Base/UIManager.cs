/*
 * Owns the screen stack of the UI. Each screen is a prefab instance parented under this object and
 * kept in a dictionary by its tag, and every add or remove goes through a UITransaction handled by
 * Apply. Start builds the highlight views, background, initial screen, dock and top bar in a fixed
 * order. Showing a screen hides the generic popup and tutorial highlights, then raises the dock
 * and top bar above it in sibling order. Restart closes every screen and returns to InitScreen.
 */
using System.Collections.Generic;
using Assets.Scripts.Tutorial;
using Assets.Scripts.Ui.Screens.Main;
using Assets.Scripts.Ui.Screens.TopView;
using Assets.Scripts.Ui.Widgets;
using UnityEngine;
using UnityEngine.Events;
using Ui.Base;

namespace Assets.Scripts.Ui.Base {
	public class UIManager : MonoBehaviour, IUIManager {

		/// <summary>
		/// Keyed by screen tag, which is also the prefab name under UI/Screens; AddAsAChild keeps
		/// each tag at most once.
		/// </summary>
		private Dictionary<string, UIScreen> screens;

		/// <summary>
		/// Tag of the screen shown on start and after Restart; it must name a prefab under
		/// UI/Screens.
		/// </summary>
		public string InitScreen;
		public ModalText ModalText;

		[HideInInspector]
		public DockScreen Dock;
		private RectTransform _dockRectTransform;

		[HideInInspector]
		public TopBarView TopBar;
		private RectTransform _topBarRectTransform;

		private GameObject _background;
		private GameObject _genericPopUp;

		private const string BackgroundPath = "UI/Screens/DashBack";
		private const string DockPath = "UI/Screens/DockScreen";
		private const string TopBarPath = "UI/Screens/TopBar";
		private const string GenericPopUp = "UI/Screens/GenericPopup";
		private const string TutorialOverlayName = "Tutorial-overlay";
		private const string TutorialHightlightPath = "Materials/TutorialHighlight";

		/// <summary>
		/// Anchored y offsets used for hiding: the positive value moves the top bar up and the
		/// negative value moves the dock down, 200 units away from the shown position of 0.
		/// </summary>
		public const float TopBarHiddedPos = 200f;
		public const float DockHiddedPos = -200f;

		/// <summary>
		/// The dictionary is created in Awake so it exists before any Start runs, including InitUi
		/// here and any other object calling ShowScreen.
		/// </summary>
		void Awake()
		{
			screens = new Dictionary<string, UIScreen>();
		}

		private void Start() {
			InitUi();
		}

		/// <summary>
		/// A duplicate tag returns without parenting or registering the screen a second time.
		/// </summary>
		private void AddAsAChild(UIScreen uiScreen)
		{
			if (screens.ContainsKey(uiScreen.Tag))
				return;

			// worldPositionStays false keeps the prefab's local RectTransform layout relative to
			// this manager instead of preserving its world position.
			uiScreen.GetLoadedGameObject().transform.SetParent(gameObject.transform, false);
			screens.Add(uiScreen.Tag, uiScreen);
		}

		private void RemoveChild(UIScreen uiScreen)
		{
			RemoveChild(uiScreen.Tag);
		}

		private void RemoveChild(string screenTag)
		{

			// An unknown tag is ignored, so closing a screen twice does nothing.
			if (!screens.ContainsKey(screenTag))
				return;

			var screen = screens[screenTag];

			// The entry is removed before Dispose, so the tag is free at once even though Unity
			// destroys the GameObject only at the end of the frame.
			screens.Remove(screenTag);
			screen.Dispose();
		}

		private void OnDestroy()
		{
			// Destroys every open screen's GameObject together with the manager.
			foreach (var screen in screens.Values)
				screen.Dispose();
		}
		
		private void Apply(UITransaction uiTransaction)
		{
			// Any other action value changes nothing; ADD registers under the screen's own Tag,
			// not _tag.
			switch (uiTransaction._action)
			{
				case UITransactionType.ADD:
					AddAsAChild (uiTransaction._uiScreen);
					break;
				case UITransactionType.REMOVE:
					RemoveChild (uiTransaction._uiScreen);
					break;
				case UITransactionType.REMOVE_BY_TAG:
					RemoveChild (uiTransaction._tag);
					break;
			}
		}

		/// <summary>
		/// Order matters: highlight views come first because ShowScreen hides highlights through
		/// them. The initial screen is shown before the dock and top bar exist, and ShowOnTop skips
		/// them while they are null. The background is moved to the first sibling at the end so it
		/// renders behind everything created before it.
		/// </summary>
		private void InitUi()
		{
			CreateHighlightViews();
			CreateBackground();
			ShowScreen(InitScreen);
			CreateDock();
			HideDock();
			CreateTopBar();
			HideTopBar();
			ReArrangeBackground();
		}

		void ClearScreens()
		{
			// Keys are copied first because CloseScreen removes entries, and changing a Dictionary
			// while enumerating it throws.
			foreach (var key in new List<string>(screens.Keys))
			{
				CloseScreen(key);
			}
		}

		/// <summary>
		/// Reuses the already open screen for this tag or instantiates a new one, and throws if the
		/// prefab lacks the matching data component; data is set before the screen is parented.
		/// </summary>
		public UIScreen ShowScreen<TDataType>(string screenTag, TDataType data) {
			// For an open tag AddAsAChild skips the registration, but popup hiding and dock and
			// top bar reordering still run.
			var screen = screens.ContainsKey(screenTag) ? screens[screenTag] : UIScreen.CreateWithGameObject(screenTag);
			var iDataSettableUiScreen = screen.GetLoadedGameObject().GetComponent<Screens.Base.IDataSettableUIScreen<TDataType>>();

			if (iDataSettableUiScreen == null) {
				throw new System.ArgumentException("The screen \"" + screenTag + "\" doesn't implement \"IDataSettableUIScreen<"+typeof(TDataType).Name+">\"!");
			}

			iDataSettableUiScreen.SetData(data);
			return ShowScreen(screenTag, screen);
		}

		public UIScreen ShowScreen(string screenTag) {
			// An already open screen is returned as is, without hiding the popup or reordering the
			// dock and top bar.
			if (screens.ContainsKey(screenTag)) return screens[screenTag];

			return ShowScreen(screenTag, UIScreen.CreateWithGameObject(screenTag));
		}

		public UIScreen ShowScreenOnTop(string screenTag)
		{
			var screen = ShowScreen(screenTag);
			// Runs after ShowScreen raised the dock and top bar, so an active screen ends up drawn
			// above both.
			ShowOnTop(screen.GetLoadedGameObject().transform);
			return screen;
		}

		private UIScreen ShowScreen(string screenTag, UIScreen screen)
		{
			// The popup and tutorial highlights are cleared before the new screen is added, so
			// neither stays over it.
			HideGenericPopUp();
			
			GetUiHighlightView().HideHighlights();
			GetUiHighlightView().UnblockAllUIElements();
			var transaction = new UITransaction
			{
				_uiScreen = screen,
				_action = UITransactionType.ADD,
				_tag = screenTag
			};

			Apply(transaction);
			// Runs after Apply, so the dock and then the top bar become the last siblings and are
			// drawn above the new screen, with the top bar last of all.
			ReArrangeDock();
			ReArrangeTopBar();
			return screen;
		}

		public void CloseScreen(string screenTag)
		{
			var transaction = new UITransaction
			{
				_uiScreen = null,
				_action = UITransactionType.REMOVE_BY_TAG,
				_tag = screenTag
			};

			Apply(transaction);
		}

		public void CreateDock()
		{
			Dock = Instantiate(Resources.Load(DockPath) as GameObject).GetComponent<DockScreen>();
			Dock.transform.SetParent(transform, false);
			Dock.UIManager = this;
			_dockRectTransform = Dock.GetComponent<RectTransform>();
		}

		public void ShowDock()
		{
			// Only y changes; x stays as laid out.
			_dockRectTransform.anchoredPosition = new Vector2(_dockRectTransform.anchoredPosition.x, 0);
			Dock.Show();
		}

		public void HideDock()
		{
			_dockRectTransform.anchoredPosition = new Vector2(_dockRectTransform.anchoredPosition.x, DockHiddedPos);
			Dock.Hide();
		}

		public DockScreen GetDock()
		{
			return Dock;
		}

		private void ReArrangeDock()
		{
			ShowOnTop(Dock);
		}

		public void CreateTopBar()
		{
			TopBar = Instantiate(Resources.Load(TopBarPath) as GameObject).GetComponent<TopBarView>();
			TopBar.transform.SetParent(transform, false);
			_topBarRectTransform = TopBar.GetComponent<RectTransform>();
			TopBar.Init();
		}

		public void ShowTopBar()
		{
			_topBarRectTransform.anchoredPosition = new Vector2(_topBarRectTransform.anchoredPosition.x, 0);
			RefreshTopBarInfo();
		}

		public void HideTopBar()
		{
			_topBarRectTransform.anchoredPosition = new Vector2(_topBarRectTransform.anchoredPosition.x, TopBarHiddedPos);
		}

		private void ReArrangeTopBar()
		{
			ShowOnTop(TopBar);
		}

		private void ShowOnTop(Component component)
		{
			// Unity's implicit bool is false for a null or destroyed component, so calls before
			// the dock or top bar exist do nothing; inactive objects keep their order.
			if (component && component.gameObject.activeSelf)
			{
				component.transform.SetAsLastSibling();
			}
		}

		public void RefreshTopBarInfo()
		{
			TopBar.SetInfo();
		}

		private void CreateBackground()
		{
			_background = Instantiate(Resources.Load(BackgroundPath) as GameObject);
			_background.transform.SetParent(transform, false);
			HideBackground();
		}

		public void HideBackground()
		{
			_background.gameObject.SetActive(false);
		}

		public void ShowBackground()
		{
			_background.gameObject.SetActive(true);
		}

		public void ShowModalText(string key) {
			ModalText.ShowText(key);
		}

		private void ReArrangeBackground()
		{
			// In a Unity UI hierarchy the first sibling is drawn first, so the background sits
			// behind all screens.
			_background.transform.SetAsFirstSibling();
		}

		private void CreateHighlightViews()
		{
			// Requires the main camera to have a direct child named Tutorial-overlay. Both
			// highlight views use it as their background plane, and only the GameObject view gets
			// the highlight material.
			var overlay = Camera.main.transform.Find(TutorialOverlayName).gameObject;
			var uiHighlightView = GetUiHighlightView();
			uiHighlightView.SetCameraBackgroundPlane(overlay);
			var gameObjectHighlightView = GetGameObjectHighlightView();
			gameObjectHighlightView.SetCameraBackgroundPlane(overlay);
			gameObjectHighlightView.SetOverlayMaterial(Resources.Load(TutorialHightlightPath) as Material);
		}

		private UIHighlightView GetUiHighlightView()
		{
			return ApplicationContext.Get().GetApplicationComponent().GetUIHighlightView();
		}

		private GameObjectHighlightView GetGameObjectHighlightView()
		{
			return ApplicationContext.Get().GetApplicationComponent().GetGameObjectHighlightView();
		}


		public void ShowGenericPopUp(string titleKey, string bodyKey, string buttonKey, UnityAction acceptAction)
		{
			// Created on first use and reused afterwards; reparenting and SetAsLastSibling on each
			// call keep it above any screen opened since it was last shown.
			if (_genericPopUp == null)
			{
				_genericPopUp = Instantiate(Resources.Load(GenericPopUp) as GameObject);
			}
			_genericPopUp.transform.SetParent(transform, false);
			_genericPopUp.transform.SetAsLastSibling();
			_genericPopUp.SetActive(true);

			GenericPopUpView genericPopUpView = _genericPopUp.GetComponent<GenericPopUpView>();
			genericPopUpView.setTitle(titleKey);
			genericPopUpView.setBody(bodyKey);
			genericPopUpView.setAccept(buttonKey, acceptAction);
		}

		public void HideGenericPopUp()
		{
			// Before the first ShowGenericPopUp there is no instance, so this does nothing.
			if (_genericPopUp != null)
			{
				_genericPopUp.SetActive(false);
			}
		}
		
		public void Restart()
		{
			// Screens are closed first, so ShowScreen(InitScreen) finds an empty dictionary and
			// instantiates the initial screen anew.
			ClearScreens();
			HideDock();
			HideTopBar();
			HideGenericPopUp();
			Dock.Reset();
			ShowScreen(InitScreen);
		}

		public void ShowAddCoinInTopBar(int oldPlayerCoin, int newPlayerCoin)
		{
			TopBar.ShowAddCoinAnimation(oldPlayerCoin, newPlayerCoin);
		}
	}
}
