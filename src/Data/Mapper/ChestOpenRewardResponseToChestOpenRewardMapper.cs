/*
 * Assembles the result of opening a chest from three parts of one response: the reward, the
 * updated chest board and the updated unit collection. Each part goes to its own injected mapper,
 * so that mapper's null checks and parsing rules apply, and a failure in any of them stops the
 * whole mapping.
 */
using System;
using Data.Model.Responses;
using Domain.Model;
using Domain.Model.Chest;
using Domain.Mapper;

namespace Data.Mapper
{
    public class ChestOpenRewardResponseToChestOpenRewardMapper : IMapper<ChestOpenRewardResponse, ChestOpenReward>
    {
        private readonly PlayerChestBoardResponseToPlayerChestBoardMapper _playerChestBoardResponseToPlayerChestBoardMapper;
        private readonly ChestRewardResponseToChestRewardMapper _chestRewardResponseToChestRewardMapper;
        /// <summary>
        /// Held through the IMapper interface instead of a concrete class, so any implementation
        /// that maps a unit collection response can be supplied.
        /// </summary>
        private readonly IMapper<PlayerUnitCollectionResponse, IPlayerUnitCollection> _collectionModelToCollectionMapper;

        public ChestOpenRewardResponseToChestOpenRewardMapper(PlayerChestBoardResponseToPlayerChestBoardMapper playerChestBoardResponseToPlayerChestBoardMapper,
            ChestRewardResponseToChestRewardMapper chestRewardResponseToChestRewardMapper,
            IMapper<PlayerUnitCollectionResponse, IPlayerUnitCollection> collectionModelToCollectionMapper)
        {
            _playerChestBoardResponseToPlayerChestBoardMapper = playerChestBoardResponseToPlayerChestBoardMapper;
            _chestRewardResponseToChestRewardMapper = chestRewardResponseToChestRewardMapper;
            _collectionModelToCollectionMapper = collectionModelToCollectionMapper;
        }

        public ChestOpenReward Map(ChestOpenRewardResponse chestOpenRewardResponse)
        {
            if (chestOpenRewardResponse == null)
            {
                throw new ArgumentNullException("chestOpenRewardResponse");
            }

            // Constructor arguments are in the order reward, chest board, unit collection. The
            // board mapper parses enum names, so an unrecognised board or chest type also throws
            // from here.
            return new ChestOpenReward
            (_chestRewardResponseToChestRewardMapper.Map(chestOpenRewardResponse.chestRewardResponse),
                _playerChestBoardResponseToPlayerChestBoardMapper.Map(chestOpenRewardResponse.chestBoardResponse),
                _collectionModelToCollectionMapper.Map(chestOpenRewardResponse.playerUnitCollectionResponse));
        }
    }
}
