using System;
using System.Collections.Generic;
using Domain.Model;
using Domain.Model.Chest;
using UniRx;

namespace Assets.Scripts.Domain.Repository
{
    /// <summary>
    /// Chest boards kept in memory, plus the server call to open a chest in one of them.
    /// </summary>
    public interface IChestBoardRespository
    {
        /// <summary>
        /// Tries to open a chest from the chest board.
        /// </summary>
        /// <param name="userId">user id</param>
        /// <param name="sessionId">session id</param>
        /// <param name="chestBoardType">chest type. From which list we want to get it</param>
        /// <param name="ordinal">position in the board. Which chest we want to get</param>
        IObservable<ChestOpenReward> OpenChest(string userId, string sessionId, ChestBoardType chestBoardType, int ordinal);

        /// <summary>
        /// Store every chest from every board
        /// </summary>
        /// <param name="playerChestBoardList">list of chest boards</param>
        void Store(IList<PlayerChestBoard> playerChestBoardList);

        /// <summary>
        /// Store just one playerChestBoard
        /// </summary>
        /// <param name="playerChestBoard">the chest board you want to store</param>
        void Store(PlayerChestBoard playerChestBoard);

        /// <summary>
        /// Gets the current playerBoard by a certain type
        /// </summary>
        /// <param name="type">the type of the chest board you are trying to get</param>
        /// <returns>the playerchestboard for that type</returns>
        PlayerChestBoard GetChestBoard(ChestBoardType type);
    }
}
