/*
 * Converts a deck into the request body for updating it, with one slot entry per unit slot
 * carrying the slot's position and the code of the unit in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Data.Model.Requests;
using Domain.Model;
using Domain.Mapper;

namespace Assets.Scripts.Data.Mapper
{
    public class DeckToUpdateDeckRequestMapper : IMapper<IDeck, UpdateDeckRequest>
    {
        public UpdateDeckRequest Map(IDeck deck)
        {
            if (deck == null)
            {
                throw new ArgumentNullException("deck");
            }

            return new UpdateDeckRequest
            {
                updateUnitSlotRequests = GetUnitSlotRequests(deck)
            };
        }

        /// <summary>
        /// Slots are mapped in the order GetUnitsSlots yields them; each slot's Unit is
        /// dereferenced directly, so a slot with no unit throws here.
        /// </summary>
        private List<UpdateUnitSlotRequest> GetUnitSlotRequests(IDeck deck)
        {
            return deck.GetUnitsSlots().Select(unitSlot => new UpdateUnitSlotRequest
            {
                position = unitSlot.Position,
                unitCode = unitSlot.Unit.GetCode()
            }).ToList();
        }
    }
}
