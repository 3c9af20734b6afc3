/*
 * Holds the latest match and AI settings in memory; each store overwrites the previous value, and
 * each getter returns its field's default until the matching store has run.
 */
using Assets.Scripts.Domain.Model;
using Domain.Repository;
using Domain.Model.Ai;

namespace Data
{
    public class SettingsRepository : ISettingsRepository
    {
        private MatchSetting _matchSetting;
        private AiSettings _aiSettings;

        public void StoreMatchSettings(MatchSetting matchSetting)
        {
            _matchSetting = matchSetting;
        }

        public void StoreAiSettings(AiSettings aiSettings)
        {
            _aiSettings = aiSettings;
        }

        public MatchSetting GetMatchSettings()
        {
            return _matchSetting;
        }

        public AiSettings GetAiSettings()
        {
            return _aiSettings;
        }
    }
}
