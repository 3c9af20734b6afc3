/*
 * Drives the arena screen. On start it fills the view with the player's Elo rating, username and
 * tutorial state. On a button press it picks a multiplayer or singleplayer connector on the battle
 * client and then tells the view to move to battle. Every launch first passes the tutorial gate
 * and the connection-state check in DoLaunchGame.
 */
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.Connection.Connector;
using Assets.Scripts.Ui.Base;
using Domain.Model;
using Garvotor.Tutorial;
using System;
using UnityEngine;

namespace Assets.Scripts.Ui.Screens.Main
{
    public class ArenaPresenter : BasePresenter<IArenaView>, IArenaActions
    {
        private readonly IEventLogger _eventLogger;
        private readonly IPlayerRepository _playerRepository;
        private readonly BattleConnectionClient _battleClient;
        private readonly IUserRepository _userRepository;
        private readonly ITutorialManager _tutorialManager;

        public ArenaPresenter(IEventLogger eventLogger,
                IPlayerRepository playerRepository,
                BattleConnectionClient battleClient,
                IUserRepository userRepository,
                ITutorialManager tutorialManager)
        {
            _eventLogger = eventLogger;
            _playerRepository = playerRepository;
            _battleClient = battleClient;
            _userRepository = userRepository;
            _tutorialManager = tutorialManager;
        }

        /// <summary>
        /// A multiplayer launch also logs the NewGame event, while the training launch below logs
        /// nothing.
        /// </summary>
        public void LaunchGame()
        {
            DoLaunchGame(() => {
                _battleClient.ConnectorType = ConnectorType.Multiplayer;
                _eventLogger.LogEvent(EventName.NewGame);
            });
        }

        public void LaunchTrainingGame()
        {
            DoLaunchGame(() => {
                _battleClient.ConnectorType = ConnectorType.Singleplayer;
            });
        }

        /// <summary>
        /// The lambda runs only when a launch goes ahead. It runs before TransitionToBattle, so the
        /// connector type is set by the time the battle screen appears. If the client is in any
        /// state other than Disconnected, this press only calls Disconnect and does not move to
        /// battle. A launch then needs a later press made while the state reads Disconnected.
        /// </summary>
        private void DoLaunchGame(Action lambda)
        {
            if (_tutorialManager.CanPlay())
            {
                if (_battleClient.State == BattleConnectionState.Disconnected)
                {
                    lambda();
                    GetView().TransitionToBattle();
                }
                else
                    _battleClient.Disconnect();

            }
            else
            {
                GetView().ShowNeedToOpenChest();
            }
        }

        public void OnViewStart()
        {
            var player = _playerRepository.Get();
            var username = _userRepository.Get().Username;
            GetView().SetEloCount(player.EloRating);
            GetView().SetUsername(username);

            HandleTutorialSteps();
        }

        public void HandleConfigButton()
        {
            GetView().ShowUserPreferences();
        }

        /// <summary>
        /// A finished tutorial shows the regular buttons; otherwise the tutorial buttons and step
        /// progress are shown. The new-chest hint check runs in both cases.
        /// </summary>
        private void HandleTutorialSteps()
        {
            var hasFinishedTutorial = _tutorialManager.HasFinishedTutorial();
            GetView().ToggleRealTimeButtons(hasFinishedTutorial);
            if (!hasFinishedTutorial)
                GetView().ShowTutorialSteps(_tutorialManager.GetTutorialStep(), _tutorialManager.GetTutorialSteps());

            ShowTutorialHintIfRequired();
        }

        private void ShowTutorialHintIfRequired()
        {
            if (_tutorialManager.ShowNewChestHint())
                GetView().ShowTutorialHint();
        }
    }
}
