/*
 * Keeps computer opponents in memory, keyed by code. FetchPlayers asks the REST client for the
 * scripted list and, through Select, maps and stores each entry, then emits how many entries the
 * response held. StorePlayers runs only once that observable is subscribed and the response
 * arrives. Store also accepts opponents built elsewhere.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Data.Client;
using Data.Mapper;
using Data.Model.Responses;
using Domain.Model.Ai;
using Domain.Repository;
using UniRx;

namespace Data
{
    /// <summary>
    /// Keeps the computer opponents by code; a fetch adds the server's scripted ones.
    /// </summary>
    public class AiPlayerRepository : IAiPlayerRepository
    {
        private readonly ITurboRestClient _turboRestClient;
        private readonly ScriptedAiPlayerMapper _scriptedAiPlayerMapper;
        private readonly IDictionary<string, IAiPlayer> _aiPlayers = new Dictionary<string, IAiPlayer>();

        public AiPlayerRepository(ITurboRestClient turboRestClient, ScriptedAiPlayerMapper scriptedAiPlayerMapper)
        {
            _turboRestClient = turboRestClient;
            _scriptedAiPlayerMapper = scriptedAiPlayerMapper;
        }

        public IObservable<int> FetchPlayers()
        {
            return _turboRestClient.GetAiPlayers().Select(StorePlayers);
        }

        public void Store(string code, IAiPlayer aiPlayer)
        {
            // The indexer overwrites an existing code rather than throwing, so a later opponent
            // with the same code replaces the earlier one.
            _aiPlayers[code] = aiPlayer;
        }

        /// <summary>
        /// Throws KeyNotFoundException for a code that was neither fetched nor stored.
        /// </summary>
        public IAiPlayer Get(string code)
        {
            return _aiPlayers[code];
        }

        private int StorePlayers(AiPlayerListResponse aiPlayerListResponse)
        {
            foreach (var scriptedAiPlayer in aiPlayerListResponse.scriptedAiPlayers)
            {
                Store(scriptedAiPlayer.code, _scriptedAiPlayerMapper.Map(scriptedAiPlayer));
            }
            // Counts the response's entries, not the stored ones: codes a, a and b emit 3 while
            // the dictionary holds 2.
            return aiPlayerListResponse.scriptedAiPlayers.Count;
        }
    }
}
