/*
 * Builds a PlayerChestBoard from its response. The board type and each chest type are parsed
 * case-insensitively from their names, every slot becomes a ChestSlot holding its chest and
 * ordinal, and capacity and cooldown values pass through unchanged. The slot array is validated
 * during conversion, so a null array or a null entry stops mapping with ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using Data.Model.Responses;
using Domain.Model;
using Domain.Model.Chest;
using Domain.Mapper;
using UnityEngine;

namespace Data.Mapper
{
    public class PlayerChestBoardResponseToPlayerChestBoardMapper : IMapper<PlayerChestBoardsResponses, PlayerChestBoard>
    {
        public PlayerChestBoard Map(PlayerChestBoardsResponses playerChestBoardResponse)
        {
            // The input is not null-checked, so a null response throws NullReferenceException on
            // this first read; an unknown board type name makes Enum.Parse throw
            // ArgumentException.
            ChestBoardType chestBoardType = (ChestBoardType) Enum.Parse(typeof(ChestBoardType), playerChestBoardResponse.chestBoardType, true);
            return new PlayerChestBoard(CreateChestSlots(playerChestBoardResponse.slots),
            chestBoardType,
            playerChestBoardResponse.boardCapacity,
            playerChestBoardResponse.coolDown,
            playerChestBoardResponse.coolDownRemainingInSeconds);
        }

        private IList<ChestSlot> CreateChestSlots(ChestSlotsResponse[] chestSlotResponses)
        {
            if (chestSlotResponses == null)
            {
                throw new ArgumentNullException("chestSlotResponses");
            }
            
            List<ChestSlot> chestSlots = new List<ChestSlot>();
            for (int i = 0; i < chestSlotResponses.Length; i++)
            {
                if (chestSlotResponses[i] == null)
                {
                    // The message names the failing index; for example, a null third element gives
                    // "Slot array is null at index: 2". Slots converted before it are discarded
                    // along with the exception.
                    throw new ArgumentNullException("chestSlotResponses", $"Slot array is null at index: {i}");
                }
                chestSlots.Add(ToChestSlot(chestSlotResponses[i]));
            }

            return chestSlots;
        }

        private ChestSlot ToChestSlot(ChestSlotsResponse slotResponse)
        {
            // List position follows the array order, while the ordinal comes from the response, so
            // the two need not match.
            return new ChestSlot(ToChest(slotResponse.chestResponse), slotResponse.ordinal);
        }
        
        private Chest ToChest(ChestResponse chestResponse)
        {
            // chestState is passed through unparsed; only the chest type name goes through
            // Enum.Parse, which throws for an unknown name.
            ChestType chestType = (ChestType) Enum.Parse(typeof(ChestType), chestResponse.chestType, true);
            return new Chest(chestResponse.chestState, chestType);
        }
    }
}
