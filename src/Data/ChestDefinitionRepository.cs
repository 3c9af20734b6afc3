/*
 * Holds the server's chest definitions in memory. FetchChestDefinitions maps each response entry
 * and swaps in the resulting list, emitting its size. Until a fetch's observable is subscribed and
 * answers, GetChestDefinitions returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Data.Client;
using Data.Mapper;
using Data.Model.Responses;
using Domain.Model.Chest;
using Domain.Repository;
using UniRx;

namespace Data
{
    /// <summary>
    /// Keeps the chest definitions fetched from the server; each fetch replaces them.
    /// </summary>
    public class ChestDefinitionRepository : IChestDefinitionRepository
    {
        private readonly ITurboRestClient _turboRestClient;
        private readonly ChestDefinitionResponseToChestDefinitionMapper _chestDefinitionMapper;
        private List<ChestDefinition> _chestDefinitions = new List<ChestDefinition>();

        public ChestDefinitionRepository(ITurboRestClient turboRestClient,
            ChestDefinitionResponseToChestDefinitionMapper chestDefinitionMapper)
        {
            _turboRestClient = turboRestClient;
            _chestDefinitionMapper = chestDefinitionMapper;
        }

        public IObservable<int> FetchChestDefinitions()
        {
            return _turboRestClient.GetChestDefinitions().Select(StoreChestDefinitions);
        }

        public List<ChestDefinition> GetChestDefinitions()
        {
            // Hands out the stored list itself, not a copy.
            return _chestDefinitions;
        }

        private int StoreChestDefinitions(AllChestDefinitionResponse allChestDefinitionResponse)
        {
            // ToList builds a new list and the field is reassigned, so a list handed out before
            // this fetch keeps the old definitions.
            _chestDefinitions = allChestDefinitionResponse.chestDefinitionResponses
                .Select(_chestDefinitionMapper.Map)
                .ToList();
            // Mapping keeps one definition per response entry, so four responses emit 4.
            return _chestDefinitions.Count;
        }
    }
}
