/*
 * Screen shown while an opponent is searched for. Start creates a SearchingOpponentPresenter,
 * whose AttachView begins the search, and the presenter calls one of the three navigation methods
 * when the search ends. Each shows its target screen and closes this one; the main screen restores
 * the dock and top bar, while the splash screen hides them.
 */
using Assets.Scripts.Game.Battle.Logic;
using Assets.Scripts.Ui.Screens.Base;
using Assets.Scripts.Ui.Screens.SearchingOpponent;
using Ui; 
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class SearchingOpponentScreen : BaseUIScreen<ISearchingOpponentView>, ISearchingOpponentView
{
    private float _elapsedTime;

    private SearchingOpponentPresenter _presenter;
    
    private void Start()
    {
        base.Start();
        
       var battleStateMachine = ApplicationContext.Get().GetApplicationComponent().GetBattleStateMachine();
       _presenter = new SearchingOpponentPresenter(battleStateMachine);
       _presenter.AttachView(this);
    }

    public void GoToBattleScreen()
    {
        UiManager.ShowScreen("BattleScreen");
        Clear();
    }

    public void GoToMainScreen()
    {
        UiManager.ShowBackground();
        UiManager.ShowScreen("MainScreen");
        UiManager.ShowDock();
        UiManager.ShowTopBar();
        Clear();
    }

    public void GoToSplashScreen()
    {
        UiManager.ShowBackground();
        UiManager.ShowScreen("SplashScreen");
        UiManager.HideDock();
        UiManager.HideTopBar();
        Clear();
    }

    private void Clear()
    {
        CloseUI();
    }
}
