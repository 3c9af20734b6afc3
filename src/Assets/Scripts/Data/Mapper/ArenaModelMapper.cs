/*
 * Builds an Arena domain object from an arena response, replacing the response's unlocked unit
 * codes with the matching entries from a unit definition list supplied by the caller.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Data.Model.Responses;

namespace Assets.Scripts.Data.Mapper
{
    public class ArenaModelMapper
    {
        private readonly IUnitDefinitionRepository _unitDefinitionRepository;

        public ArenaModelMapper(IUnitDefinitionRepository unitDefinitionRepository)
        {
            _unitDefinitionRepository = unitDefinitionRepository;
        }

        public Arena Map(ArenaResponse input, List<UnitDefinition> unitDefinitions)
        {
            var unitDefinitionsInArena = new List<UnitDefinition>();
            // Output keeps the order of unitCodesUnlocked, one entry per code, so a repeated code
            // appears twice. List.Find returns the first definition whose Code equals the code, or
            // the type's default value when none does.
            foreach (var code in input.unitCodesUnlocked)
            {
                var unitDefinition = unitDefinitions.Find(definition => definition.Code.Equals(code));
                unitDefinitionsInArena.Add(unitDefinition);
            }

            return new Arena(input.ordinal, input.code, input.eloRequired, unitDefinitionsInArena);
        }
    }
}
