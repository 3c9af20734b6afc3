using System;
using System.Collections.Generic;
using Assets.Scripts.Data.Client;
using Assets.Scripts.Domain.Repository;
using Data.Mapper;
using Domain.Model;
using Domain.Model.Chest;
using UniRx;

namespace Assets.Scripts.Data
{
    /// <summary>
    /// Keeps the player's chest boards in memory by type; opening a chest asks the server, and the
    /// caller stores the board it answers with.
    /// </summary>
    public class ChestBoardRepository : IChestBoardRespository
    {
        private readonly ITurboRestClient _turboRestClient;
        private readonly ChestOpenRewardResponseToChestOpenRewardMapper _chestOpenRewardMapper;
        private readonly IDictionary<ChestBoardType, PlayerChestBoard> _chestBoards = new Dictionary<ChestBoardType, PlayerChestBoard>();

        public ChestBoardRepository(ITurboRestClient turboRestClient,
            ChestOpenRewardResponseToChestOpenRewardMapper chestOpenRewardMapper)
        {
            _turboRestClient = turboRestClient;
            _chestOpenRewardMapper = chestOpenRewardMapper;
        }

        public IObservable<ChestOpenReward> OpenChest(string userId, string sessionId, ChestBoardType chestBoardType, int ordinal)
        {
            return _turboRestClient.OpenChest(userId, sessionId, chestBoardType.ToString(), ordinal)
                .Select(_chestOpenRewardMapper.Map);
        }

        public void Store(IList<PlayerChestBoard> playerChestBoardList)
        {
            foreach (var playerChestBoard in playerChestBoardList)
            {
                Store(playerChestBoard);
            }
        }

        public void Store(PlayerChestBoard playerChestBoard)
        {
            _chestBoards[playerChestBoard.ChestBoardType] = playerChestBoard;
        }

        /// <summary>
        /// Throws KeyNotFoundException for a board type that was never stored.
        /// </summary>
        public PlayerChestBoard GetChestBoard(ChestBoardType type)
        {
            return _chestBoards[type];
        }
    }
}
