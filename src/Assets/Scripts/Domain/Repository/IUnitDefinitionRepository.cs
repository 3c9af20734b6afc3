using System.Collections.Generic;
using Assets.Scripts.Domain.Model;

namespace Assets.Scripts.Domain.Repository
{
    /// <summary>
    /// Unit definitions fetched once and then kept in memory.
    /// </summary>
    public interface IUnitDefinitionRepository
    {
        /// <summary>
        /// Retrieves all stored Unit Definitions.
        /// </summary>
        List<UnitDefinition> GetAllUnitDefinitions();
        
        /// <summary>
        /// Replaces the stored definitions with this list.
        /// </summary>
        void Store(IList<UnitDefinition> unitsDefinitions);
        
        /// <summary>
        /// Gets a UnitDefinition by its unitCode
        /// </summary>
        UnitDefinition GetUnitDefinition(string unitCode);
    }
}
