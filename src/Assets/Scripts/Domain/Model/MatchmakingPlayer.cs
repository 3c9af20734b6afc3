/*
 * Describes one matchmaking participant: id, name, rating, health, the units it brings and whether
 * it is human. The constructor validates the inputs with small helper checks before assigning
 * anything. A failed check throws, so a half-initialised object never escapes.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Domain.Model
{
    public class MatchmakingPlayer
    {
        public MatchmakingPlayer(string playerId, string username, int eloRating, int health,
            IList<MatchmakingPlayerUnit> matchmakingPlayerUnits, bool isHuman)
        {
            // The string overload of CheckNull is chosen for playerId and username, and the list
            // overload for the units.
            CheckNull(playerId, "playerId");
            CheckNull(username, "username");
            CheckNull(matchmakingPlayerUnits, "matchmakingPlayerUnits");
            // CheckEmpty runs after the null check because it reads Count, which would throw
            // NullReferenceException on a null list.
            CheckEmpty(matchmakingPlayerUnits, "matchmakingPlayerUnits");
            // Health must be at least 1. EloRating is stored as given, with no range check.
            if (health <= 0)
            {
                throw new ArgumentOutOfRangeException("health");
            }
            PlayerId = playerId;
            Username = username;
            EloRating = eloRating;
            Health = health;
            MatchmakingPlayerUnits = matchmakingPlayerUnits;
            IsHuman = isHuman;
        }

        public string PlayerId { get; private set; }
        public string Username { get; private set; }
        public int EloRating { get; private set; }
        public int Health { get; private set; }
        public IList<MatchmakingPlayerUnit> MatchmakingPlayerUnits { get; private set; }
        /// <summary>
        /// IsHuman is the only property with a public setter, so it can change after construction.
        /// </summary>
        public bool IsHuman { get; set; }

        private void CheckEmpty(IList<MatchmakingPlayerUnit> matchmakingPlayerUnits, string message)
        {
            if (matchmakingPlayerUnits.Count == 0)
            {
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// The NotNull attribute only informs static analysis. The explicit comparison is what
        /// actually throws at runtime.
        /// </summary>
        private static void CheckNull([NotNull] string fieldValue, string message)
        {
            if (fieldValue == null)
            {
                throw new ArgumentNullException(message);
            }
        }

        private static void CheckNull([NotNull] IList<MatchmakingPlayerUnit> matchmakingPlayerUnits, string message)
        {
            if (matchmakingPlayerUnits == null)
            {
                throw new ArgumentNullException(message);
            }
        }
    }
}
