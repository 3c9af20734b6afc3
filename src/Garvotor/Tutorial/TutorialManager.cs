/*
 * Answers tutorial questions from repository state: the tutorial chest board, the player's crowns
 * and match counts, the deck units, match settings and user data. Progress is not stored as its
 * own value. The step is computed each time from how many slots the tutorial board has lost plus
 * whether any crown is held. Several hint checks compare that step or the counts to exact values,
 * so each is true only at one point of progress.
 */
using System.Linq;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Utils.Log;
using DomainPlayerChestBoard = Domain.Model.PlayerChestBoard;
using DomainChestBoardType = Domain.Model.Chest.ChestBoardType;
using Domain.Repository;

namespace Garvotor.Tutorial
{
	public class TutorialManager : ITutorialManager
	{
		private readonly IChestBoardRespository _chestBoardRepository;
		private readonly IPlayerRepository _playerRepository;
		private readonly IPlayerUnitCollectionRepository _playerUnitCollectionRepository;
		private readonly ISettingsRepository _settingsRepository;
		private readonly IUserRepository _userRepository;

		public TutorialManager(IChestBoardRespository chestBoardRespository,
			IPlayerRepository playerRepository,
			IPlayerUnitCollectionRepository playerUnitCollectionRepository,
			ISettingsRepository settingsRepository,
			IUserRepository userRepository)
		{
			_chestBoardRepository = chestBoardRespository;
			_playerRepository = playerRepository;
			_playerUnitCollectionRepository = playerUnitCollectionRepository;
			_settingsRepository = settingsRepository;
			_userRepository = userRepository;
		}

		/// <summary>
		/// The tutorial counts as finished once the tutorial chest board has no slots left.
		/// </summary>
		public bool HasFinishedTutorial()
		{
			return GetChestBoard().IsEmpty();
		}

		public bool CanPlay()
		{
			// Playing is also allowed with zero crowns.
			return HasFinishedTutorial() || _playerRepository.Get().PlayerCrown.QuantityCrowns == 0;
		}

		public bool ShowDeckHint()
		{
			var deckUnits = _playerUnitCollectionRepository.GetPlayerUnitCollection().GetDeck().GetUnits();
			// The hint is suppressed once any deck unit is above level 1, and shown only if some
			// unit can be upgraded with the current coins.
			var shouldNotShow = deckUnits.Any(unit => unit.Level > 1);
			var player = _playerRepository.Get();

			return !shouldNotShow && deckUnits.Any(unit => unit.CanUpgrade(player.PlayerProfile.Coins));
		}

		public bool ShouldShowFirstVictoryHint()
		{
			return GetTutorialStep() == 1 && _playerRepository.Get().PlayerCrown.QuantityCrowns == 1;
		}

		public bool ShouldShowFirstRealVictoryHint()
		{
			var player = _playerRepository.Get();
			// True for a player with exactly one crown, no recorded match win and a rating above
			// zero.
			return player.PlayerCrown.QuantityCrowns == 1 && player.PlayerProfile.MatchWin == 0 &&
					player.EloRating > 0;
		}

		public bool ShowDefeatHint()
		{
			var player = _playerRepository.Get();
			var playerProfile = player.PlayerProfile;
			return playerProfile.MatchLoss == 1;
		}

		public bool ShowNewUserLevelHint()
		{
			return _playerRepository.Get().PlayerProgress.Level == 2;
		}

		public bool ShowNewChestHint()
		{
			var crownsRequiredForNewChest = _settingsRepository.GetMatchSettings().TutorialSettings.QuantityCrowns;
			return GetTutorialStep() == 1 && _playerRepository.Get().PlayerCrown.QuantityCrowns == crownsRequiredForNewChest;
		}

		public bool ShowNewChampionsHint()
		{
			return true;
		}

		public bool ShowCardToLevelUpHint()
		{
			return ShowDeckHint();
		}

		public bool ShowCardLeveledUpHint()
		{
			var deckUnits = _playerUnitCollectionRepository.GetPlayerUnitCollection().GetDeck().GetUnits();
			var leveledUnits = deckUnits.Where(unit => unit.Level > 1);
			// Example: deck levels 1, 2, 1 give one leveled unit at level 2 and return true;
			// levels 2, 2 or 1, 3 return false.
			return leveledUnits.Count() == 1 && leveledUnits.ElementAt(0).Level == 2;
		}

		public bool ShouldShowTutorialFinishedMessage()
		{
			var player = _playerRepository.Get();
			var playerProfile = player.PlayerProfile;
			// Only for a finished tutorial with no recorded wins, losses or draws.
			return HasFinishedTutorial() && playerProfile.MatchDraw == 0 && playerProfile.MatchLoss == 0 &&
					playerProfile.MatchWin == 0;
		} 

		public bool IsInFirstTutorialStep()
		{
			return GetTutorialStep() == 0;
		}

		public int GetTutorialStep()
		{
			var chestBoard = GetChestBoard();
			var crownsToFirstVictory = _playerRepository.Get().PlayerCrown.QuantityCrowns > 0 ? 1 : 0;
			// Example: capacity 3 with 1 slot left and some crowns gives (3 - 1) + 1 = 3; a full
			// board with no crowns gives step 0.
			return (chestBoard.BoardCapacity - chestBoard.Slots.Count) + crownsToFirstVictory;
		}

		public int GetTutorialSteps()
		{
			return GetChestBoard().BoardCapacity;
		}

		public string GetCurrentAiPlayerCode()
		{
			var aiSettings = _settingsRepository.GetAiSettings();
			var aiPlayerCodes = _settingsRepository.GetMatchSettings().TutorialSettings.AiPlayers;
			var step = GetTutorialStep();

			string aiPlayerCode;

			// Falls back to the regular AI when no tutorial AIs are listed. A step past the end of
			// the list reuses the last entry: with 3 codes and step 5, index 2 is used.
			if (aiPlayerCodes.Count == 0)
			{
				DLog.Warning("No tutorial ai players were defined, picking the regular one");
				aiPlayerCode = aiSettings.AiPlayerCode;
			}
			else if (step >= aiPlayerCodes.Count)
			{
				DLog.WarningFormat("No ai player defined for tutorial step {0}, picking ai player for step {1}", step,
					aiPlayerCodes.Count - 1);
				aiPlayerCode = aiPlayerCodes[aiPlayerCodes.Count - 1];
			}
			else
			{
				// Calls GetTutorialStep again, which gives the same value as step unless the
				// repositories changed in between.
				aiPlayerCode = aiPlayerCodes[GetTutorialStep()];
			}

			return aiPlayerCode;
		}

		public bool HintIsAvailable(TutorialHint hint)
		{
			return true;
		}

		public void MarkHintAsViewed(TutorialHint hint)
		{
			// NOOP
		}

		public bool ShowPolicyAndServiceScreen()
		{
			// Shown from step 1 onward while the user has no username.
			return GetTutorialStep() >= 1 && !_userRepository.Get().HasUsername();
		}

		private DomainPlayerChestBoard GetChestBoard()
		{
			return _chestBoardRepository.GetChestBoard(DomainChestBoardType.Tutorial);
		}
	}
}
