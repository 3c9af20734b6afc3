/*
 * Bundles everything a login returns: the user, player, match and AI settings, unit definitions,
 * arenas, upgrade definitions and chest boards. It is a read-only carrier.
 */
using System.Collections.Generic;
using Domain.Model.Ai;
using Domain.Model;

namespace Assets.Scripts.Domain.Model
{
    public class LoginSuccessResult
    {
        /// <summary>
        /// No argument is checked, so any property may be null if the caller passes null.
        /// </summary>
        public LoginSuccessResult(
            User user, Player player, MatchSetting matchSetting, global::Domain.Model.Ai.AiSettings aiSettings,
            IList<UnitDefinition> unitDefinitions, IList<Arena> arenas, IList<UnitUpgradeDefinition> unitUpgradeDefinitions,
            IList<PlayerChestBoard> playerChestBoard)
        {
            User = user;
            Player = player;
            MatchSetting = matchSetting;
            AiSettings = aiSettings;
            UnitDefinitions = unitDefinitions;
            Arenas = arenas;
            UnitUpgradeDefinitions = unitUpgradeDefinitions;
            PlayerChestBoard = playerChestBoard;
        }

        public User User { get; private set; }
        public Player Player { get; private set; }
        public MatchSetting MatchSetting { get; private set; }
        /// <summary>
        /// The global:: prefix is needed because, inside Assets.Scripts.Domain.Model, the name
        /// Domain would resolve to Assets.Scripts.Domain rather than the top-level Domain
        /// namespace.
        /// </summary>
        public global::Domain.Model.Ai.AiSettings AiSettings { get; private set; }
        public IList<UnitDefinition> UnitDefinitions { get; private set; }
        public IList<Arena> Arenas { get; private set; }
        public IList<UnitUpgradeDefinition> UnitUpgradeDefinitions { get; private set; }
        public IList<PlayerChestBoard> PlayerChestBoard { get; private set; }
    }
}
