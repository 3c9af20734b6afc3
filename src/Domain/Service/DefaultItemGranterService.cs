/*
 * Applies rewards to the player's stored state. Opening a chest adds the chest's coins, sets the
 * crown count to zero, and stores the unit collection and chest board that come with the reward. A
 * purchase adds the coins of every chest reward first and then the amount of every coin reward.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Repository;
using Domain.Model.Chest;
using Domain.Model.Shop;

namespace Domain.Service
{
    public class DefaultItemGranterService : IItemGranterService
    {
        private readonly IPlayerRepository _playerRepository;
        private readonly IPlayerUnitCollectionRepository _playerUnitCollectionRepository;
        private readonly IChestBoardRespository _chestBoardRepository;

        public DefaultItemGranterService(IPlayerRepository playerRepository, IPlayerUnitCollectionRepository playerUnitCollectionRepository, IChestBoardRespository chestBoardRepository)
        {
            _playerRepository = playerRepository;
            _playerUnitCollectionRepository = playerUnitCollectionRepository;
            _chestBoardRepository = chestBoardRepository;
        }

        public void GrantChest(ChestOpenReward chestOpenReward)
        {
            AddCoins(chestOpenReward.ChestReward.Coins);
            // Crowns are set to zero whatever the count was before.
            _playerRepository.Get().PlayerCrown.QuantityCrowns = 0;
            _playerUnitCollectionRepository.StorePlayerUnitCollection(chestOpenReward.PlayerUnitCollection);
            _chestBoardRepository.Store(chestOpenReward.PlayerChestBoard);
        }

        public void GrantRewardWhenBuy(PurchaseResult purchaseResult)
        {
            AssignChests(purchaseResult);
            AssignCoins(purchaseResult);
        }

        private void AssignChests(PurchaseResult purchaseResult)
        {
            List<ChestReward> chestRewards = purchaseResult.ChestRewards;
            if (chestRewards.Count > 0)
            {
                // Each chest reward adds just its Coins value; two chest rewards of 50 and 20
                // coins add 70. The Count checks only skip ForEach on empty lists.
                chestRewards.ForEach(reward => { AddCoins(reward.Coins); });
            }
        }

        private void AssignCoins(PurchaseResult purchaseResult)
        {
            if (purchaseResult.CoinRewards.Count > 0)
            {
                purchaseResult.CoinRewards.ForEach(reward => { AddCoins(reward.Amount); });
            }
        }

        /// <summary>
        /// The player is fetched from the repository on every call, and all coin changes go through
        /// PlayerProfile.AddCoins on the returned object.
        /// </summary>
        private void AddCoins(int amount)
        {
            _playerRepository.Get().PlayerProfile.AddCoins(amount);
        }
    }
}
