/*
 * Login payload bundling the user, match and AI settings, player data, unit and arena definitions,
 * upgrade definitions, and chest boards. Definitions and boards arrive as arrays rather than
 * lists.
 */
using System;
namespace Data.Model.Responses
{
    [Serializable]
    public class LoginResponse
    {
        public UserResponse userLoginResponse;
        public SettingsResponse matchSettingResponse;
        public AiSettingsResponse aiSettingResponse;
        public UnitDefinitionResponse[] unitDefinitionResponses;
        public PlayerResponse playerResponse;
        public ArenaResponse[] arenaResponses;
        public UnitUpgradeDefinitionResponse[] unitUpgradeDefinitionResponses;
        public PlayerChestBoardsResponses[] playerChestBoards;
    }
}
