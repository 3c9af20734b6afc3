using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;

namespace Assets.Scripts.Data
{
    /// <summary>
    /// Keeps the arenas received at login in memory; a unit is locked while the player's rating has
    /// not reached the arena that unlocks it.
    /// </summary>
    public class ArenaRepository : IArenaRepository
    {
        private List<Arena> _arenas = new List<Arena>();

        public List<Arena> GetAll()
        {
            return _arenas;
        }

        public List<Arena> GetAllOrderByElo()
        {
            return _arenas.OrderBy(arena => arena.EloRequired).ToList();
        }

        /// <summary>
        /// The arena with the highest rating requirement the given rating reaches; the first arena
        /// when it reaches none.
        /// </summary>
        public Arena GetCurrentArena(int currentElo)
        {
            var arenas = GetAllOrderByElo();
            return arenas.LastOrDefault(arena => arena.EloRequired <= currentElo) ?? arenas.FirstOrDefault();
        }

        public void Store(IList<Arena> arenas)
        {
            _arenas = arenas.ToList();
        }

        public bool IsUnitLocked(int currentElo, UnitDefinition unitDefinition)
        {
            return unitDefinition.UnlockAtArena > GetCurrentArena(currentElo).Ordinal;
        }

        /// <summary>
        /// Unlocked by the arena but not found yet.
        /// </summary>
        public bool IsUnitUnlocked(int currentElo, UnitDefinition unitDefinition, int currentCopies)
        {
            return !IsUnitLocked(currentElo, unitDefinition) && currentCopies == 0;
        }

        public bool IsUnitAvailable(int currentElo, UnitDefinition unitDefintion, int currentCopies)
        {
            return !IsUnitLocked(currentElo, unitDefintion) && currentCopies > 0;
        }
    }
}
