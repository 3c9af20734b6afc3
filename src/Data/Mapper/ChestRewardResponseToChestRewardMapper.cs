/*
 * Maps a chest reward response into a ChestReward. Each unit reward's code becomes a unit
 * definition looked up in the injected repository, while the coin and total card counts pass
 * through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Data.Model.Responses;
using Domain.Model.Chest;
using Domain.Mapper;

namespace Data.Mapper
{
    public class ChestRewardResponseToChestRewardMapper : IMapper<ChestRewardResponse, ChestReward>
    {
        private readonly IUnitDefinitionRepository _unitDefinitionRepository;

        public ChestRewardResponseToChestRewardMapper(IUnitDefinitionRepository unitDefinitionRepository)
        {
            _unitDefinitionRepository = unitDefinitionRepository;
        }

        public ChestReward Map(ChestRewardResponse rewardResponse)
        {
            if (rewardResponse == null)
            {
                throw new ArgumentNullException("rewardResponse");
            }

            return new ChestReward(ToUnitRewardList(rewardResponse.unitRewardResponses), rewardResponse.coins, rewardResponse.totalCards);
        }

        /// <summary>
        /// Rewards keep the response order; a null list makes Select throw ArgumentNullException,
        /// and an empty one gives an empty list.
        /// </summary>
        private List<UnitReward> ToUnitRewardList(List<UnitRewardResponse> responseList)
        {
            List<UnitReward> unitRewardList = new List<UnitReward>(responseList.Select(x => ToUnitReward(x)));
            return unitRewardList;
        }

        private UnitReward ToUnitReward(UnitRewardResponse response)
        {
            // Each code costs one repository lookup, and whatever GetUnitDefinition returns for a
            // code is stored as is alongside the quantity.
            return new UnitReward(_unitDefinitionRepository.GetUnitDefinition(response.unitCode), response.quantity);
        }
    }
}
