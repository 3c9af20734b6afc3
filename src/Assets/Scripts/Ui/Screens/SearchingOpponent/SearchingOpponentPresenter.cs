/*
 * Drives the opponent search: attaching a view registers this presenter with the battle state
 * machine and starts a search. State changes and errors from the machine then decide which screen
 * the view opens. Reaching Playing opens the battle; an error opens the splash screen for 400 or
 * 403 client errors and the main screen otherwise.
 */
using System;
using Assets.Scripts.Data.Exception;
using Assets.Scripts.Game.Battle.Logic;
using Assets.Scripts.Ui.Base;

namespace Assets.Scripts.Ui.Screens.SearchingOpponent
{
    public class SearchingOpponentPresenter : BasePresenter<ISearchingOpponentView>, 
        ISearchingOpponentActions, StateChangeListener<BattleState>, IOnError
    {
        private readonly BattleStateMachine _battleStateMachine;
        private const long BadRequest = 400;
        private const long Forbidden = 403;
        
        
        public SearchingOpponentPresenter(BattleStateMachine battleStateMachine)
        {
            _battleStateMachine = battleStateMachine;
        }

        public void AttachView(ISearchingOpponentView view)
        {
            base.AttachView(view);
            // Listeners are added before FindBattle so state changes and errors it raises reach
            // this presenter.
            _battleStateMachine.AddListener(this);
            _battleStateMachine.AddOnErrorListener(this);
            _battleStateMachine.FindBattle();
        }

        public void OnStateChanged(BattleState state)
        {
            switch (state)
            {
                case BattleState.Finding:
                    break;
                case BattleState.Playing:
                    // Unregisters for state changes once the battle starts, so later states do not
                    // navigate again; Finding and any other state change nothing.
                    GetView().GoToBattleScreen();
                    _battleStateMachine.RemoveListener(this);
                    break;
            }
        }

        public void CancelFindBattle()
        {
            _battleStateMachine.CancelFindBattle();
        }
        public void OnError(Exception exception)
        {
            // Stops further state changes from navigating once the error has chosen a screen.
            _battleStateMachine.RemoveListener(this);
            // This is an exact type match, so a subclass of ClientApplicationException takes the
            // else branch to the main screen. Status codes other than 400 and 403 also lead to the
            // main screen.
            if (exception.GetType() == typeof(ClientApplicationException))
            {
                var applicationException = (ClientApplicationException) exception;
                var statusCode = applicationException.StatusCode;
                if (IsClientError(statusCode))
                {
                    GetView().GoToSplashScreen();
                }
                else
                {
                    GetView().GoToMainScreen();
                }
            }
            else
            {
                GetView().GoToMainScreen();
            }
        }

        private bool IsClientError(long statusCode)
        {
            // Example: 403 and 400 return true, so the splash screen opens; 404 returns false.
            return statusCode == Forbidden  || statusCode == BadRequest;
        }
    }
}
