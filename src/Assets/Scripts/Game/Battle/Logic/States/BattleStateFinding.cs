/*
 * Takes a battle from the start of a search to its start. On entry it loads the user and fetches
 * questions; if some arrive, it chooses a path by connector type: single-player connects directly,
 * while multiplayer asks matchmaking for an opponent under a timeout and then connects to the
 * returned server URL. Once connected, ServerInfo triggers login, an Ok login reply triggers find
 * battle with the match id, and StartBattle hands the battle info to the state machine, which
 * moves to Playing. Failures such as no questions, matchmaking errors, disconnects, login
 * rejections and connection errors all go through OnError, which cancels the search and returns to
 * None.
 */
using System;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.Connection.Connector;
using Assets.Scripts.Game.Battle.Data;
using Assets.Scripts.Utils.Log;
using Domain.Repository;
using UniRx;

namespace Assets.Scripts.Game.Battle.Logic.States
{
    public class BattleStateFinding : BattleStateLogic
    {
        private readonly IBattleConnectionClient _client;
        private readonly ISettingsRepository _settingsRepository;
        private readonly IVersionRepository _versionRepository;
        private readonly IUserRepository _userRepository;
        private readonly IFindOpponentRepository _findOpponentRepository;

        /// <summary>
        /// The match id sent whenever the client is in single-player mode.
        /// </summary>
        private const string SinglePlayerGameId = "0";
        private MatchmakingResult _matchmakingResult;
        private float _nextConnectedUpdateTime;
        private BattleInfoData _battleInfo;
        private bool _waitingFindOpponent;
        /// <summary>
        /// Extra seconds added to the server's matchmaking timeout, so the client waits a little
        /// longer than the server does.
        /// </summary>
        private const int ClientTimeout = 3;
        private User _user;
        private readonly IQuestionRepository _questionRepository;
        private IDisposable _findOpponentSubscription;

        public BattleStateFinding(IBattleConnectionClient client, IUserRepository userRepository,
            IFindOpponentRepository findOpponentRepository, ISettingsRepository settingsRepository, 
            IVersionRepository versionRepository, IQuestionRepository questionRepository)
        {
            _client = client;
            _settingsRepository = settingsRepository;
            _versionRepository = versionRepository;
            _userRepository = userRepository;
            _findOpponentRepository = findOpponentRepository;
            _questionRepository = questionRepository;
        }

        protected override void OnEnterState()
        {
            _user = _userRepository.Get();
            FetchQuestionsForBattle();
        }

        private void FetchQuestionsForBattle()
        {
            _questionRepository.FetchQuestions(_user.UserId).Subscribe(OnQuestionsLoaded, OnQuestionLoadError);
        }

        private void OnQuestionsLoaded(int questionsCount)
        {
            // With zero questions the error is raised after a 2 s UniRx delay, not at once.
            if (questionsCount == 0)
            {
                Observable.Interval(TimeSpan.FromSeconds(2.0)).Take(1).Subscribe((interval) =>
                {
                    OnError(new SystemException("Not enough questions"));
                });
            }
            else
            {
                FindOpponent();
            }
        }

        private void OnQuestionLoadError(Exception exception)
        {
            DLog.Error("Error while trying to fetch questions");
            OnError(exception);
        }

        private void FindOpponent()
        {
            // TrainingMode is set only here, before matchmaking; the switch to Singleplayer in
            // OnFindOpponentSuccess does not change it.
            stateMachine.TrainingMode = _client.ConnectorType == ConnectorType.Singleplayer;
            // Connector types other than these two start no search.
            switch (_client.ConnectorType)
            {
                case ConnectorType.Singleplayer:
                    FindSinglePlayerOpponent();
                    break;
                case ConnectorType.Multiplayer:
                    FindMultiplayerOpponent();
                    break;
            }
        }

        public void FindSinglePlayerOpponent()
        {
            DLog.Info("Finding Single Player Opponent");
            _waitingFindOpponent = false;
            _client.Connect();
        }

        private void FindMultiplayerOpponent()
        {
            DLog.Info("Finding Multi Player Opponent");
            _waitingFindOpponent = true;
            // Timeout in whole seconds; a server setting of 30 gives 33 s.
            var timeout = _settingsRepository.GetMatchSettings().MatchmakingTimeout + ClientTimeout;
            // The subscription is kept so CancelFindBattle can dispose it; a timeout reaches
            // OnError like any other matchmaking error.
            _findOpponentSubscription = _findOpponentRepository.FindOpponent(_user, _versionRepository.GetApiConfigurationVersion()).Timeout(new TimeSpan(0, 0, timeout))
                .Subscribe(OnFindOpponentSuccess, OnError);
        }

        private void OnError(Exception exception)
        {
            // Cancelling first disposes matchmaking, disconnects and returns to None, then the
            // error is logged and passed to the state machine.
            CancelFindBattle();
            DLog.Exception(exception);
            stateMachine.OnError(exception);
        }

        private void OnFindOpponentSuccess(MatchmakingResult matchmakingResult)
        {
            DLog.Info("OnFindOpponentSuccess!");
            _waitingFindOpponent = false;
            _matchmakingResult = matchmakingResult;
            DLog.InfoFormat("IS human {0}", matchmakingResult.MatchmakingOpponent.IsHuman);
            // For a non-human opponent the client is marked Singleplayer, so GetMatchId later
            // sends the single-player id, though the connection still goes to the returned URL.
            if (!matchmakingResult.MatchmakingOpponent.IsHuman)
            {
                _client.ConnectorType = ConnectorType.Singleplayer;
            }

            _client.Connect(matchmakingResult.MultiplayerServerUrl);
        }

        protected override void OnExitState()
        {
            _battleInfo = null;
        }

        public override void OnBattleConnectionStateChanged(BattleConnectionState state)
        {
            switch (state)
            {
                case BattleConnectionState.Connecting:
                case BattleConnectionState.ConnectedWaitingFirstCommand:
                    DLog.Info("Connecting");
                    break;
                case BattleConnectionState.Connected:
                    DLog.Info("Connected! now wait for the ServerInfo command");
                    UpdateConnectedState();
                    break;
                // Losing the connection while searching counts as a failed search.
                case BattleConnectionState.Disconnected:
                    const string errorMessage = "Battle connection failed!";
                    DLog.Warning(errorMessage);
                    OnError(new SystemException(errorMessage));
                    break;
            }
        }

        protected override void OnUpdateState(float deltaTime)
        {
            if (_client.State == BattleConnectionState.Connected)
            {
                UpdateConnectedState();
            }
        }

        public void UpdateConnectedState()
        {
        }

        public override void OnBattleConnectionError(string error)
        {
            DLog.Error("Battle connection error");
            OnError(new SystemException(error));
        }

        public void CancelFindBattle()
        {
            // Disposing stops a pending matchmaking request from reporting later; clearing the
            // field makes a second cancel skip this step.
            if (_findOpponentSubscription != null)
            {
                _findOpponentSubscription.Dispose();
                _findOpponentSubscription = null;
            }
            stateMachine.Disconnect();
            // Entering None disconnects the client again through BattleStateNone.
            stateMachine.SwitchToState(BattleState.None);
        }

        public override void OnBattleCommandReceived(BattleCommand command)
        {
            switch (command.Type)
            {
                case BattleCommandType.ServerInfo:
                    DLog.Info("Connected to server");
                    // The login key is a fixed string; the user id and name come from the user
                    // loaded on entry.
                    _client.SendLogin(_user.UserId, "key", _user.Username);
                    break;
                case BattleCommandType.LoginResponse:
                    var loginResponseCommand = (BattleCommandLoginResponse) command;
                    // Any state other than Ok fails the search with the server's error text in the
                    // message.
                    if (loginResponseCommand.State == BattleCommandLoginState.Ok)
                    {
                        DLog.Info("Logged in send find battle command");
                        var matchId = GetMatchId();
                        var options = new FindBattleOptions();
                        options.battleId = matchId;
                        
                        _client.SendFindBattle(options);
                    }
                    else
                    {
                        var errorMessage = "Battle login error: " + loginResponseCommand.ErrorMessage;
                        DLog.Warning(errorMessage);
                        OnError(new SystemException(errorMessage));
                    }
                    break;
                case BattleCommandType.StartBattle:
                    _battleInfo = ((BattleCommandStartBattle) command).BattleInfo;
                    // StartBattle moves the machine to Playing, and this state's exit then clears
                    // _battleInfo.
                    stateMachine.StartBattle(_battleInfo);
                    break;
            }
        }

        private string GetMatchId()
        {
            // _matchmakingResult is set only on the multiplayer path, which is why single-player
            // uses the constant id.
            var matchId = _client.ConnectorType == ConnectorType.Singleplayer ? SinglePlayerGameId : _matchmakingResult.MatchId;
            return matchId;
        }
    }
}
