using Assets.Scripts.Localization;
using Assets.Scripts.Localization.Parsers;
using Domain.Model;

namespace Injection.Module
{
    /// <summary>
    /// Builds the localization manager once and hands out that one instance.
    /// </summary>
    public class LocalizationModule
    {
        private ILocalizationManager _localizationManager;

        public ILocalizationManager ProvideLocalizationManager()
        {
            if (_localizationManager == null)
            {
                _localizationManager = new LocalizationManager(Language.es, new CsvLocalizationParser());
            }
            return _localizationManager;
        }
    }
}
