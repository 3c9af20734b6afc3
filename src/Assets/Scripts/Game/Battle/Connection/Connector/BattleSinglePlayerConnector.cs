/*
 * Stands in for a battle server in single-player games by answering the client's commands locally
 * and feeding the replies back through the listener on each update. Sent commands are either
 * answered directly (login, find battle) or stamped with a lock step id and queued; queued
 * commands wait in a pending queue until OnUpdate moves them into a dispatch batch. Login must
 * come before find battle, because the battle info copies the player id and name saved at login.
 * Once find battle has run, periodic time commands advance the lock steps until the
 * battle-finished command schedules the end of the battle.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Data;
using UniRx;
using Random = System.Random;

namespace Assets.Scripts.Game.Battle.Connection.Connector
{
    public class BattleSinglePlayerConnector : BattleConnector
    {
        /// <summary>
        /// Commands waiting to be delivered; anything a listener sends back during a dispatch lands
        /// here and waits for a later update instead of joining the batch being delivered.
        /// </summary>
        private readonly Queue<BattleCommand> _pendingCommands = new Queue<BattleCommand>();
        /// <summary>
        /// Holds the batch being delivered in the current update, so the delivery loop never sees
        /// commands enqueued while it runs.
        /// </summary>
        private readonly Queue<BattleCommand> _dispatchingCommands = new Queue<BattleCommand>();
        const string BotPlayerId = "BOT";

        const int BattleEndDeltaTimeInSeconds = 5;

        private string _loginPlayerId;
        private string _loginPlayerName;
        /// <summary>
        /// Seconds left before pending commands may be delivered; counted down with unscaled time.
        /// </summary>
        private float _delayDispatchTime;
        private bool _battlePlaying;
        private int _battleStepsPerSecond;
        private int _battleDurationInSteps;
        private int _battleSteps;
        /// <summary>
        /// Seconds until the next time command; DispatchTime adds one interval to it rather than
        /// resetting it.
        /// </summary>
        private float _nextTimeDispatchTime;
        private BattleInfoData _battleInfo;
        private int _deltaTimeInBattleSteps;

        public BattleSinglePlayerConnector(IBattleConnectionClientListener clientListener)
            : base(clientListener)
        {
        }

        protected override void OnConnect()
        {
        }

        protected override void OnDisconnect()
        {
            // Stops time commands and drops every undelivered command, so nothing queued for this
            // battle reaches the listener after a reconnect.
            _battlePlaying = false;
            _pendingCommands.Clear();
            _dispatchingCommands.Clear();
        }

        protected override void OnUpdate(float unscaledDeltaTime)
        {
            switch (state)
            {
                case BattleConnectionState.Connecting:
                    HandleConnectingState();
                    break;
                case BattleConnectionState.Disconnecting:
                    HandleDisconnectingState();
                    break;
                case BattleConnectionState.Connected:
                    HandleConnectedState(unscaledDeltaTime);
                    break;
            }
        }

        private void HandleConnectedState(float unscaledDeltaTime)
        {
            // While a delay is running nothing is delivered, but the time countdown below still
            // runs in the same update.
            if (_delayDispatchTime > 0f)
            {
                _delayDispatchTime -= unscaledDeltaTime;
            }
            else if (_pendingCommands.Count > 0)
            {
                _dispatchingCommands.Clear();
                while (_pendingCommands.Count > 0)
                {
                    _dispatchingCommands.Enqueue(_pendingCommands.Dequeue());
                }

                // The state check stops delivery if a listener disconnected during the batch; the
                // rest of the batch is cleared on disconnect or by the next batch.
                while (state == BattleConnectionState.Connected && _dispatchingCommands.Count > 0)
                {
                    var command = _dispatchingCommands.Dequeue();
                    DispatchCommandReceived(command);
                }
            }

            // At most one time command is produced per update, even if more than one interval has
            // passed; the leftover stays in the countdown.
            if (_battlePlaying)
            {
                _nextTimeDispatchTime -= unscaledDeltaTime;
                if (_nextTimeDispatchTime <= 0f)
                {
                    DispatchTime();
                }
            }
        }

        private void HandleDisconnectingState()
        {
            SwitchToState(BattleConnectionState.Disconnected);
        }

        private void HandleConnectingState()
        {
            // Connecting finishes on the first update, and the server info command that follows
            // starts the login exchange on the listener side.
            SwitchToState(BattleConnectionState.Connected);

            var command = new BattleCommandServerInfo();
            DispatchCommandReceived(command);
        }

        private void DispatchTime()
        {
            int deltaTimeInBattleSteps = DelayBetweenTimeDispatchInSteps;
            // Interval in seconds equals steps per lock step divided by steps per second; with 10
            // and 50 that is 0.2 s per time command.
            float deltaTime = (float) deltaTimeInBattleSteps/(float) _battleStepsPerSecond;
            _nextTimeDispatchTime += deltaTime;
            // _battleSteps only ever grows by whole lock steps from 0, so the forced step gives
            // lock step ids 1, 2, 3 and so on.
            _battleSteps += deltaTimeInBattleSteps;

            var battleCommandTime = new BattleCommandTime();
            EnqueueCommand(battleCommandTime, _battleSteps);
        }

        /// <summary>
        /// One lock step ahead of the last time command sent, which is the step the next time
        /// command will carry.
        /// </summary>
        private int GetCurrentTimeStep()
        {
            return _battleSteps + DelayBetweenTimeDispatchInSteps;
        }

        public void EnqueueCommand(BattleCommand command, int forcedTimeStep = -1)
        {
            // A forced step is floored to its lock step; 30 with 10 steps per lock step gives id
            // 3.
            if (forcedTimeStep >= 0)
            {
                command.LockStepId = forcedTimeStep / DelayBetweenTimeDispatchInSteps;
            }
            else
            {
                // Because _battleSteps is a multiple of the lock step size, the ceiling works out
                // to the next time command's id: at step 30 with size 10, (30 + 10) / 10 gives 4,
                // the id the next DispatchTime will use.
                command.LockStepId = (int)Math.Ceiling((decimal)GetCurrentTimeStep() / DelayBetweenTimeDispatchInSteps);
            }
            _pendingCommands.Enqueue(command);
        }

        /// <summary>
        /// Login, find battle and battle finished are answered locally; player events and any other
        /// type are echoed back, stamped with the next lock step.
        /// </summary>
        protected override void OnSendCommand(BattleCommand command)
        {
            switch (command.Type)
            {
                case BattleCommandType.Login:
                    HandleLoginCommand((BattleCommandLogin) command);
                    break;
                case BattleCommandType.FindBattle:
                    HandleFindBattleCommand(command);
                    break;
                case BattleCommandType.PlayerEvent:
                    HandlePlayerEventCommand(command);
                    break;
                case BattleCommandType.BattleFinished:
                    HandleBattleFinishedCommand();
                    break;
                default:
                    EnqueueCommand(command);
                    break;
            }
        }

        private void HandleBattleFinishedCommand()
        {
            if (_battlePlaying)
            {
                // After a one-second UniRx delay, end battle and a closing time command are queued
                // with the same lock step id, and then time commands stop.
                Observable.Interval(new TimeSpan(0, 0, 1)).Take(1).Subscribe(interval =>
                {
                    EnqueueCommand(new BattleCommandEndBattle());
                    EnqueueCommand(new BattleCommandTime());
                    _battlePlaying = false;
                });
            }
        }

        private void HandlePlayerEventCommand(BattleCommand command)
        {
            var battleEvent = (BattleCommandPlayerEvent) command;
            EnqueueCommand(battleEvent);
        }

        private void HandleFindBattleCommand(BattleCommand command)
        {
            // These values share their constants with the time commands above, so lock step ids
            // do not drift.
            _battleInfo = new BattleInfoData();
            _battleStepsPerSecond = StepsPerSecond;
            _battleDurationInSteps = 60 * 60;
            _deltaTimeInBattleSteps = 100;
            _battleSteps = 0;
            _battleInfo.StepsPerLockStep = DelayBetweenTimeDispatchInSteps;
            _battleInfo.StepsPerSecond = StepsPerSecond;
            // Slot 0 is the logged-in player and slot 1 is the bot; the id and name are null if no
            // login came first.
            _battleInfo.players = new BattlePlayerData[2];

            var playerInfo = new BattlePlayerData();
            playerInfo.Id = _loginPlayerId;
            playerInfo.Name = _loginPlayerName;
            _battleInfo.players[0] = playerInfo;

            var otherPlayerInfo = new BattlePlayerData {Id = BotPlayerId, Name = "Dummy "};

            _battleInfo.players[1] = otherPlayerInfo;

            // Start battle is held for 0.2 s before delivery.
            _delayDispatchTime = 0.2f;

            var commandStartBattle = new BattleCommandStartBattle {BattleInfo = _battleInfo};
            // Queued directly, so it keeps whatever lock step id it was created with instead of
            // one from EnqueueCommand.
            _pendingCommands.Enqueue(commandStartBattle);
            _battlePlaying = true;
            // The first time command follows one second after battle setup.
            _nextTimeDispatchTime = 1f;
        }

        private void HandleLoginCommand(BattleCommandLogin command)
        {
            _loginPlayerId = command.PlayerId;
            _loginPlayerName = command.PlayerName;
            var loginResonpseCommand = new BattleCommandLoginResponse();
            loginResonpseCommand.State = BattleCommandLoginState.Ok;
            loginResonpseCommand.ErrorMessage = string.Empty;
            // The login reply always reports Ok with an empty error message and is delivered 0.25
            // s later.
            _delayDispatchTime = 0.25f;
            _pendingCommands.Enqueue(loginResonpseCommand);
        }
    }
}
