/*
 * Server reply carrying the current configuration version string.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class ConfigurationVersionResponse
    {
        public string currentConfigurationVersion;
    }
}
