using Assets.Scripts.Domain.Model;
using Domain.Model.Ai;

namespace Domain.Repository
{
    /// <summary>
    /// The match and AI settings received at login.
    /// </summary>
    public interface ISettingsRepository
    {
        void StoreMatchSettings(MatchSetting matchSetting);

        void StoreAiSettings(AiSettings aiSettings);

        MatchSetting GetMatchSettings();

        AiSettings GetAiSettings();
    }
}
