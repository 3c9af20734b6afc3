using System.Collections.Generic;
using Assets.Scripts.Domain.Model;

namespace Assets.Scripts.Domain.Repository
{
    /// <summary>
    /// In-memory store of arenas, looked up by elo.
    /// </summary>
    public interface IArenaRepository
    {
        /// <summary>
        /// Returns the list of all arenas.
        /// </summary>
        List<Arena> GetAll();
        
        /// <summary>
        /// Returns all arenas ordered by elo.
        /// </summary>
        List<Arena> GetAllOrderByElo();

        /// <summary>
        /// Returns the current arena according to the given elo.
        /// </summary>
        Arena GetCurrentArena(int currentElo);
        
        /// <summary>
        /// Stores a list of Arenas in memory.
        /// </summary>
        /// <param name="arenas">List of arenas to store</param>
        void Store(IList<Arena> arenas);
        
        /// <summary>
        /// Unlike the two checks below, this one takes no copy count.
        /// </summary>
        bool IsUnitLocked(int currentElo, UnitDefinition unitDefinition);

        /// <summary>
        /// True if the unit is Unlocked in this Elo
        /// </summary>
        /// <param name="currentElo">Elo to compare with</param>
        /// <param name="unitDefinition">UnitDefinition to compare with</param>
        bool IsUnitUnlocked(int currentElo, UnitDefinition unitDefinition, int currentCopies);

        /// <summary>
        /// True if the unit is Available to be used
        /// </summary>
        /// <param name="currentElo">Elo to compare with</param>
        /// <param name="unitDefintion">UnitDefinition to compare with</param>
        bool IsUnitAvailable(int currentElo, UnitDefinition unitDefintion, int currentCopies);
    }
}
