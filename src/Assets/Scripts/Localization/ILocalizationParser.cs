/*
 * Parses raw localization data into key-to-text pairs, optionally with a dictionary to merge.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Localization
{
    public interface ILocalizationParser
    {
        Dictionary<string, string> Parse(string data);
        Dictionary<string, string> Parse(string data, Dictionary<string, string> merge);
    }
}
