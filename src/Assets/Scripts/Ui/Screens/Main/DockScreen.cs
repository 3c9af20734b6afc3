/*
 * Runs the bottom dock bar: Start builds three navigation buttons from a prefab, and presses
 * switch between full screens through the assigned UIManager. Each press goes through
 * OnButtonPressed, which ignores the already-active button, swaps the on and off animations and
 * refreshes the cards-button hint. The Show*Screen handlers then open the new screen and close the
 * one recorded in _currentScreen. The shop is refused with a modal reminder until the tutorial is
 * finished. UIManager must be set from outside before screen switching works, and Show and Hide do
 * nothing until Start has run.
 */
using Assets.Scripts.Localization;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Widgets;
using Garvotor.Tutorial;
using Injection.Components;
using System.Collections.Generic;
using UnityEngine;
using Sound;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Ui.Screens.Main
{
    public class DockScreen : MonoBehaviour
    {
        public Sprite IconMainMenu;
        public Sprite IconCardsMenu;
        public Sprite IconShopMenu;

        /// <summary>
        /// Button ids are the keys of _buttons; calling AddButton again with an existing id
        /// replaces that entry.
        /// </summary>
        public const int MainButton = 0;
        public const int CardsButton = 1;
        public const int ShopButton = 2;

        private Dictionary<int, Button> _buttons = new Dictionary<int, Button>();
        /// <summary>
        /// The button currently shown as active; Start sets it to the main button.
        /// </summary>
        private Button _lastPressed;
        private Transform _parent;
        private GameObject _buttonPrefab;
        private UIManager _uiManager;
        /// <summary>
        /// Name of the screen now open, which ShowScreen closes when another opens.
        /// </summary>
        private string _currentScreen;
        private DockBtnSelected _cardsMenuItem;
        private ITutorialManager _tutorialManager;
        /// <summary>
        /// Set only at the end of Start, after the buttons exist; Show and Hide check it first.
        /// </summary>
        private bool _isReady;

        private const string PathIconObject = "IconHolder/Icon";
        private const string PathTitleObject = "BtnTxt";
        private const string PathDockButtonPrefab = "UI/Screens/DockBtnSelected";
        private const string PathDockContentObject = "DockContent";
        private const string PathDockLastObject = "DockBackRight";

        private const string ButtonAnimationOn = "DeckBtnOn";
        private const string ButtonAnimationOff = "DeckBtnOff";
        private const string ButtonAnimationIdleOff = "DeckBtnIdleOff";

        private ISoundManager _soundFxManager;
        private const string ShopTutorialReminderKey = "TID_shop_tutorial_reminder";

        public void Start()
        {
            IApplicationComponent component = ApplicationContext.Get().GetApplicationComponent();
            _tutorialManager = component.GetTutorialManager();
            _parent = transform.Find(PathDockContentObject);
            _buttonPrefab = (GameObject)Resources.Load(PathDockButtonPrefab);
            // Each button is inserted just before DockBackRight, so adding cards, then main, then
            // shop leaves them in that order to the left of it.
            _cardsMenuItem = AddButton(CardsButton, ShowDeckScreen, IconCardsMenu, "champions").GetComponent<DockBtnSelected>();
            AddButton(MainButton, ShowMainScreen, IconMainMenu, "stadium");
            AddButton(ShopButton, ShowShopScreen, IconShopMenu, "shop");
            // The main button starts in the on state, matching the initial "MainScreen" value of
            // _currentScreen.
            GetButton(MainButton).animator.Play(ButtonAnimationOn);
            _currentScreen = "MainScreen";
            _lastPressed = GetButton(MainButton);
            _soundFxManager = ApplicationContext.Get().GetApplicationComponent().GetSoundFxManager();
            _isReady = true;
        }

        public UIManager UIManager
        {
            get
            {
                return _uiManager;
            }
            set
            {
                _uiManager = value;
            }
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an id that was never added, so
        /// this needs Start to have run.
        /// </summary>
        public Button GetButton(int id)
        {
            return _buttons[id];
        }

        /// <summary>
        /// Adds the caller's callback before the shared press sound and starts the button idle-off.
        /// It sets the icon, localizes the title through the "dock_option" template value, and
        /// places the button just before DockBackRight.
        /// </summary>
        public GameObject AddButton(int id, UnityAction callback, Sprite icon, string title)
        {
            var buttonGo = GameObject.Instantiate(_buttonPrefab);
            buttonGo.transform.SetParent(_parent, false);
            buttonGo.transform.localScale = Vector3.one;
            _buttons[id] = buttonGo.GetComponent<Button>();
            _buttons[id].onClick.AddListener(callback);
            _buttons[id].onClick.AddListener(OnCommonButtonPressed);
            _buttons[id].animator.Play(ButtonAnimationIdleOff);
            buttonGo.transform.Find(PathIconObject).GetComponent<Image>().sprite = icon;
            Dictionary<string, object> data = new Dictionary<string, object>()
            {
                { "dock_option", title }
            };
            LocalizationHelper.RefreshTemplateLabel(buttonGo.transform.Find(PathTitleObject).GetComponent<LabelLocalization>(), data);
            buttonGo.transform.SetSiblingIndex(_parent.Find(PathDockLastObject).GetSiblingIndex());
            return buttonGo;
        }

        /// <summary>
        /// Returns false and changes nothing when the button is already active. Otherwise it plays
        /// the on animation, turns the previous button off, records the new one and refreshes the
        /// hint, and callers open a screen only on true.
        /// </summary>
        public bool OnButtonPressed(Button btn)
        {
            if (btn == _lastPressed)
            {
                return false;
            }

            var anim = btn.GetComponent<Animator>();
            anim.Play(ButtonAnimationOn);
            // Unity's bool conversion is false for a null or destroyed button, so no off animation
            // is played then.
            if (_lastPressed)
            {
                _lastPressed.GetComponent<Animator>().Play(ButtonAnimationOff);
            }
            _lastPressed = btn;
            RefreshTutorial();
            return true;
        }

        public void ShowMainScreen()
        {
            if (!OnButtonPressed(GetButton(MainButton)))
            {
                return;
            }
            ShowScreen("MainScreen");
        }

        public void ShowDeckScreen()
        {
            if (!OnButtonPressed(GetButton(CardsButton)))
            {
                return;
            }
            ShowScreen("DeckScreen");
        }

        /// <summary>
        /// The tutorial check comes before OnButtonPressed, so a refused tap leaves the active
        /// button and its animation unchanged.
        /// </summary>
        public void ShowShopScreen()
        {
            if (!_tutorialManager.HasFinishedTutorial())
            {
                UIManager.ShowModalText(ShopTutorialReminderKey);
                return;
            }

            if (OnButtonPressed(GetButton(ShopButton)))
            {
                ShowScreen("ShopScreen2");
            }
        }

        private void OnCommonButtonPressed()
        {
            _soundFxManager.Play(SoundsId.UiPressButton);
        }

        /// <summary>
        /// Opens the new screen before closing the old one, then records the new name for the next
        /// switch.
        /// </summary>
        private void ShowScreen(string screenName)
        {
            _uiManager.ShowScreen(screenName);
            _uiManager.CloseScreen(_currentScreen);
            _currentScreen = screenName;
        }

        /// <summary>
        /// The cards-button hint shows only while the cards button is not active and the tutorial
        /// manager asks for the deck hint.
        /// </summary>
        private void RefreshTutorial()
        {
            var showHint = _lastPressed != GetButton(CardsButton);
            var dock = _cardsMenuItem.GetComponent<DockBtnSelected>();
            dock.SetActive(showHint && _tutorialManager.ShowDeckHint());
        }

        public void Show()
        {
            if (_isReady)
            {
                RefreshTutorial();
            }
        }

        public void Hide()
        {
            if (!_isReady)
            {
                return;
            }

            var dock = _cardsMenuItem.GetComponent<DockBtnSelected>();
            dock.SetActive(false);
        }

        /// <summary>
        /// Marks main as the active button and resets the screen name without opening or closing
        /// any screen; if main is already active, OnButtonPressed leaves the animations as they
        /// are.
        /// </summary>
        public void Reset()
        {
            OnButtonPressed(GetButton(MainButton));
            _currentScreen = "MainScreen";
        }
    }
}
