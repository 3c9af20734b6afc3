/*
 * Drives the battle flow through the None, Finding, Playing and Ended states, each built with the
 * shared connection client and the repositories it needs. The machine registers itself as the
 * client's listener and hands connection state changes, received commands and errors to whichever
 * state is current. States call back into it: Finding calls StartBattle when start battle arrives,
 * Playing calls EndBattle and OnBattleEnd, and failures are passed out through OnError. The battle
 * info stored by StartBattle backs the player and opponent properties. Only one end listener and
 * one error listener are held, and adding another replaces the previous one.
 */
using System;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.Connection.Connector;
using Assets.Scripts.Game.Battle.Data;
using Assets.Scripts.Game.Battle.Logic.States;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Utils.Log;
using Assets.Scripts.Utils.State;
using Domain.Repository;
using Game.Battle.Logic.States;

namespace Assets.Scripts.Game.Battle.Logic
{
    public class BattleStateMachine : StateMachine<BattleState, BattleStateLogic, BattleStateMachine>,
        IBattleConnectionClientListener, IBattleStateMachine
    {
        private readonly IBattleConnectionClient _client;
        private readonly IBattleSystemCreator _battleCreator;
        private readonly IEntityFactory _entityFactory;
        private readonly IUserRepository _userRepository;
        private readonly IFindOpponentRepository _findOpponentRepository;
        private readonly ISettingsRepository _settingsRepository;
        private readonly IVersionRepository _versionRepository;
        private readonly IQuestionRepository _questionRepository;
        /// <summary>
        /// Single listeners; each Add call overwrites the previous one instead of adding to a list.
        /// </summary>
        private OnBattleEnd _onBattleEndListener;
        private IOnError _onError;

        public BattleStateMachine(IBattleConnectionClient client, IBattleSystemCreator battleCreator,
            IEntityFactory entityFactory, IUserRepository userRepository,
            IFindOpponentRepository findOpponentRepository, ISettingsRepository settingsRepository,
            IVersionRepository versionRepository, IQuestionRepository questionRepository)
        {
            _client = client;
            _battleCreator = battleCreator;
            _entityFactory = entityFactory;
            _userRepository = userRepository;
            _findOpponentRepository = findOpponentRepository;
            _settingsRepository = settingsRepository;
            _versionRepository = versionRepository;
            _questionRepository = questionRepository;
            Init(BattleState.None);
        }

        private BattleInfoData BattleInfo { get; set; }

        public void AddBattleEndListener(OnBattleEnd listener)
        {
            _onBattleEndListener = listener;
        }

        public void OnBattleEnd()
        {
            // With no listener registered, the event is dropped without a notice.
            if (_onBattleEndListener == null)
            {
                return;
            }
            _onBattleEndListener.onBattleEnd();
        }

        public void AddOnErrorListener(IOnError listener)
        {
            _onError = listener;
        }

        public void OnError(Exception exception)
        {
            if (_onError == null)
            {
                return;
            }
            _onError.OnError(exception);
        }

        public bool TrainingMode { get; set; }

        /// <summary>
        /// Reads BattleInfo, so StartBattle must have set it first; the result is null when no
        /// player id equals the client's current id.
        /// </summary>
        public BattlePlayerData PlayerBattleData
        {
            get
            {
                for (int i = 0; i < BattleInfo.players.Length; i++)
                {
                    if (_client.CurrentPlayerId == BattleInfo.players[i].Id)
                        return BattleInfo.players[i];
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the first player whose id differs from the client's; with players [self, bot]
        /// that is the bot, and if no id matches it is players[0].
        /// </summary>
        public BattlePlayerData OpponentBattleData
        {
            get
            {
                for (int i = 0; i < BattleInfo.players.Length; i++)
                {
                    if (BattleInfo.players[i].Id == _client.CurrentPlayerId)
                        continue;
                    return BattleInfo.players[i];
                }
                return null;
            }
        }

        protected override void OnInit()
        {
            _client.AddListener(this);
        }

        protected override BattleState GetDefaultState()
        {
            return BattleState.None;
        }

        protected override void OnSetupStates()
        {
            // Every state gets the same client, so a disconnect from any state affects the
            // connection the others use.
            AddState(BattleState.None, new BattleStateNone(_client));
            AddState(BattleState.Finding, new BattleStateFinding(_client, _userRepository, _findOpponentRepository, 
                _settingsRepository, _versionRepository, _questionRepository));
            AddState(BattleState.Ended, new BattleStateEnded(_client));
            AddState(BattleState.Playing, new BattleStatePlaying(_client, _battleCreator, _entityFactory));
        }

        public void FindBattle()
        {
            SwitchToState(BattleState.Finding);
        }

        public void Disconnect()
        {
            _client.Disconnect();
        }

        public void CancelFindBattle()
        {
            // Only the Finding state can be cancelled; in any other state the call does nothing.
            if (State == BattleState.Finding)
            {
                var stateLogic = (BattleStateFinding) StateLogic;
                stateLogic.CancelFindBattle();
            }
        }

        public void StartBattle(BattleInfoData battleInfo)
        {
            // Set before switching so BattleStatePlaying.StartBattle can read PlayerBattleData and
            // OpponentBattleData.
            BattleInfo = battleInfo;
            SwitchToState(BattleState.Playing);
            // The cast relies on the switch above having made Playing the current state logic.
            var stateLogic = (BattleStatePlaying) StateLogic;
            stateLogic.StartBattle(battleInfo.StepsPerSecond, battleInfo.StepsPerLockStep);
        }

        public void EndBattle()
        {
            DLog.Info("Ending Battle");
            SwitchToState(BattleState.Ended);
        }

        public new void Update(float deltaTime)
        {
            base.Update(deltaTime);
        }

        public void OnBattleConnectionStateChanged(BattleConnectionState state)
        {
            // Connection events always go to the current state, so how they are handled depends on
            // which state is active.
            StateLogic.OnBattleConnectionStateChanged(state);
        }


        public void OnBattleCommandReceived(BattleCommand command)
        {
            StateLogic.OnBattleCommandReceived(command);
        }

        public void OnBattleConnectionError(string error)
        {
            // Errors are logged here before the current state reacts to them.
            DLog.ErrorFormat("Battle connection error {0}", error);
            StateLogic.OnBattleConnectionError(error);
        }
    }
}
