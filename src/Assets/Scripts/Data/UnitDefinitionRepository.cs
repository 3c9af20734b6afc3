/*
 * Keeps unit definitions in memory keyed by their code, so a list loaded through Store can be
 * looked up one by one or copied out whole. Store and SetUnit both write through the dictionary
 * indexer, so a repeated code keeps the last definition given.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;

namespace Assets.Scripts.Data
{
    public class UnitDefinitionRepository : IUnitDefinitionRepository
    {
        private readonly Dictionary<string, UnitDefinition> _unitDefinitions;

        public UnitDefinitionRepository()
        {
            _unitDefinitions = new Dictionary<string, UnitDefinition>();
        }

        public void Store(IList<UnitDefinition> unitsDefinitions)
        {
            foreach (var unitDefinition in unitsDefinitions)
            {
                SetUnit(unitDefinition.Code, unitDefinition);
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a code that was never stored.
        /// </summary>
        public UnitDefinition GetUnitDefinition(string code)
        {
            return _unitDefinitions[code];
        }

        public void SetUnit(string code, UnitDefinition unit)
        {
            _unitDefinitions[code] = unit;
        }

        public List<UnitDefinition> GetAllUnitDefinitions()
        {
            return new List<UnitDefinition>(_unitDefinitions.Values);
        }
    }
}
