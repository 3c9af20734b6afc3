/*
 * Looks up a chest definition by chest type and arena among the repository's definitions.
 */
using Domain.Model.Chest;
using Domain.Repository;
using System;

namespace Domain.Service
{
    public class ChestService : IChestService
    {
        private readonly IChestDefinitionRepository _chestDefinitionRepository;

        public ChestService(IChestDefinitionRepository chestDefinitionRepository)
        {
            _chestDefinitionRepository = chestDefinitionRepository;
        }

        public ChestDefinition GetChestDefinitionBy(ChestType chestType, int arena)
        {
            var chestDefinitions = _chestDefinitionRepository.GetChestDefinitions();
            // Definitions are fetched on every call; List.Find returns the first match in list
            // order, or the default value when no definition matches both type and arena.
            return chestDefinitions.Find((ChestDefinition definition) =>
            {
                return definition.ChestType.Equals(chestType) && definition.Arena == arena;
            });
        }
    }
}
