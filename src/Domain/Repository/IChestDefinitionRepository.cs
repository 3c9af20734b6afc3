using System;
using System.Collections.Generic;
using Domain.Model.Chest;

namespace Domain.Repository
{
    /// <summary>
    /// What each kind of chest holds in each arena, as the server defines it.
    /// </summary>
    public interface IChestDefinitionRepository
    {
        IObservable<int> FetchChestDefinitions();

        List<ChestDefinition> GetChestDefinitions();
    }
}
