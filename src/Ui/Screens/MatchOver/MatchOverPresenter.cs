/*
 * Turns a finished match's MatchOverInfo into the match over view and logs analytics along the
 * way. The view gets rating changes, names, ratings, the win, lose or draw result, hero poses and
 * tutorial hints. SetMatchOverInfo is the entry point and calls ShowMatchResult, which picks the
 * handler for each result, records the game-finished event and sets both heroes. Player data comes
 * from the player repository, and the deck and match length feed the finish event.
 */
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Base;
using Domain.Model;
using Garvotor.Tutorial;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ui.Screens.MatchOver
{
    public class MatchOverPresenter : BasePresenter<IMatchOverView>
    {
        const string PlayerModelName = "hector";
        const string OpponentModelName = "Bonzo";

        private readonly IPlayerUnitCollectionRepository _playerUnitCollectionRepository;
        private readonly IEventLogger _eventLogger;
        private readonly ITutorialManager _tutorialManager;
        private readonly MatchSetting _matchSetting;
        private readonly IPlayerRepository _playerRepository;
        private readonly IFindOpponentRepository _findOpponentRepository;
        
        public MatchOverPresenter(IEventLogger eventLogger,
                ITutorialManager tutorialManager,
                IPlayerUnitCollectionRepository playerUnitCollectionRepository,
                MatchSetting matchSetting,
                IPlayerRepository playerRepository, IFindOpponentRepository findOpponentRepository)
        {
            _tutorialManager = tutorialManager;
            _eventLogger = eventLogger;
            _playerUnitCollectionRepository = playerUnitCollectionRepository;
            _matchSetting = matchSetting;
            _playerRepository = playerRepository;
            _findOpponentRepository = findOpponentRepository;
        }

        /// <summary>
        /// A rating difference of 0 hides that side's difference label, but its string is still
        /// built and set.
        /// </summary>
        public void SetMatchOverInfo(MatchOverInfo info)
        {
            var view = GetView();
            var playerRatingDifference = info.Score.PlayerEloRatingDifference;
            var opponentRatingDifference = info.Score.OpponentEloRatingDifference;

            view.ShowPlayerRatingDifference(playerRatingDifference != 0);
            view.ShowOpponentRatingDifference(opponentRatingDifference != 0);

            view.SetPlayerRatingDifferences(GetRatingDifferenceString(playerRatingDifference), GetRatingDifferenceString(opponentRatingDifference));
            view.SetPlayerNames(info.LocalPlayerName, info.RemotePlayerName);

            // When ratings are hidden, SetNewCrownsWon is not called either.
            if (ShouldShowPlayerRating(info.Score.MatchResult))
            {
                view.SetPlayerRatings(info.Score.PlayerEloRating, info.Score.OpponentEloRating);
                view.SetNewCrownsWon(info.CrownsWon > 0);
            }
            else
            {
                view.HidePlayerRatings();
            }

            ShowMatchResult(info);

            // The Elo user property uses the repository's current rating, not the score carried in
            // info.
            IPlayer player = _playerRepository.Get();
            LogPlayerEloEvent(player.EloRating);
        }

        private void ShowMatchResult(MatchOverInfo info)
        {
            MatchResult matchResult = info.Score.MatchResult;
            var playerRatingDifference = info.Score.PlayerEloRatingDifference;
            IPlayer player = _playerRepository.Get();

            // Any result other than Win, Lose or Draw skips the view result and the user property.
            // It still logs the finish and sets the heroes below.
            switch (matchResult)
            {
                case MatchResult.Win:
                    WhenPlayerWin(player);
                    break;
                case MatchResult.Lose:
                    WhenPlayerLose(player);
                    break;
                case MatchResult.Draw:
                    WhenPlayerDraw(player);
                    break;
            }


            LogGameFinished(matchResult, playerRatingDifference, info.RemainingTimeInSeconds);

            // The player hero plays its win pose only on Win and the opponent only on Lose, so on
            // a draw both use the lose pose.
            GetView().SetPlayerHero(PlayerModelName, matchResult == MatchResult.Win);
            GetView().SetOpponentHero(OpponentModelName, matchResult == MatchResult.Lose);
        }

        /// <summary>
        /// Joins the sign and the magnitude with a space. For example, -12 gives "- 12", 15 gives
        /// "+ 15", and 0 gives " 0" because the sign is empty.
        /// </summary>
        private string GetRatingDifferenceString(int scorePlayerEloRatingDifference)
        {
            var sign = GetSignString(scorePlayerEloRatingDifference);
            var abs = Mathf.Abs(scorePlayerEloRatingDifference);
            return $"{ sign } { abs }";
        }

        private string GetSignString(int points)
        {
            var sign = Math.Sign(points);
            if (sign == 0)
                return string.Empty;

            return sign < 0 ? "-" : "+";
        }

        private void LogGameFinished(MatchResult matchResult, int playerRatingDifference, int remainingMatchTime)
        {
            IDictionary<string,object> parameters = new Dictionary<string,object>();
            parameters.Add(UserPropertyName.MatchResult.ToString(), matchResult.ToString());
            parameters.Add(UserPropertyName.EloDifference.ToString(), playerRatingDifference);

            IList<string> playerUnits = _playerUnitCollectionRepository.GetPlayerUnitCollection().GetDeck().GetUnitsCodes();
            parameters.Add(UserPropertyName.PlayerDeck.ToString(), playerUnits);
            // Duration is the configured match time minus the time left; for example, 180 and 45
            // give 135.
            var calculatedDuration = _matchSetting.MatchTime - remainingMatchTime;
            parameters.Add(UserPropertyName.MatchDuration.ToString(), calculatedDuration);
            // Logs the result, Elo difference, deck unit codes and duration together as one
            // GameFinished event.
            _eventLogger.LogEventWithListUserDataEvent(EventName.GameFinished, parameters);
        }

        /// <summary>
        /// Each result handler sets the result on the view, then logs the matching count from the
        /// player profile as a user property.
        /// </summary>
        private void WhenPlayerDraw(IPlayer player)
        {
            GetView().ShowDraw();
            _eventLogger.LogUserProperty(UserPropertyName.GamesDraw, player.PlayerProfile.MatchDraw.ToString());
        }

        private void WhenPlayerLose(IPlayer player)
        {
            GetView().ShowLose();
            ShowDefeatTutorialHintIfRequired();
            _eventLogger.LogUserProperty(UserPropertyName.GamesLost, player.PlayerProfile.MatchLoss.ToString());
        }

        private void WhenPlayerWin(IPlayer player)
        {
            GetView().ShowWin();
            ShowWinTutorialHintIfRequired();
            _eventLogger.LogUserProperty(UserPropertyName.GamesWon, player.PlayerProfile.MatchWin.ToString());
        }

        private void LogPlayerEloEvent(int playerEloRating)
        {
            _eventLogger.LogUserProperty(UserPropertyName.Elo, playerEloRating.ToString());
        }

        /// <summary>
        /// The first-victory hint takes precedence. The first-real-victory hint is checked only
        /// when the first one is not shown.
        /// </summary>
        private void ShowWinTutorialHintIfRequired()
        {
            if (_tutorialManager.ShouldShowFirstVictoryHint())
            {
                GetView().ShowWinTutorialCrownHint();      
            }
            else if (_tutorialManager.ShouldShowFirstRealVictoryHint())
            {
                GetView().ShowWinForRealHint();
            }
        }

        private void ShowDefeatTutorialHintIfRequired()
        {
            if (_tutorialManager.ShowDefeatHint())
            {
                GetView().ShowDefeatHint();
            }
        }

        public void GoBackToMainScreen()
        {
            GetView().MakeTransitionToMainScreen();
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||. So this is true whenever a matchmaking result exists,
        /// and otherwise only for a win while the first-real-victory hint is due.
        /// </summary>
        private bool ShouldShowPlayerRating(MatchResult matchResult)
        {
            return _findOpponentRepository.GetMatchmakingResult() != null || matchResult == MatchResult.Win && _tutorialManager.ShouldShowFirstRealVictoryHint();
        }
    }
}
