/*
 * Holds a configuration version string that must be non-empty. The constructor rejects null or
 * empty input, and the getter returns the stored value unchanged.
 */
using System;

namespace Assets.Scripts.Domain.Model
{
    public class ApiConfigurationVersion
    {
        private readonly string _currentConfigurationVersion;

        public ApiConfigurationVersion(string currentConfigurationVersion)
        {
            // Both null and an empty string fail here, so every constructed instance returns a
            // non-empty version.
            if (string.IsNullOrEmpty(currentConfigurationVersion))
            {
                throw new ArgumentException("currentConfigurationVersion is null");
            }
            _currentConfigurationVersion = currentConfigurationVersion;
        }

        public string GetCurrentConfigurationVersion()
        {
            return _currentConfigurationVersion;
        }
    }
}
