using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Assets.Scripts.Localization.Parsers;
using Domain.Model;
using UnityEngine;

namespace Assets.Scripts.Localization
{
    /// <summary>
    /// Texts of the current language, read from the language file in Resources/Localization. A
    /// key may be a template ("TID_box_{box_type}") and a text may hold placeholders ("{level}",
    /// "{0}") or name another text ("{TID_accept}"); a key with no text comes back as it is.
    /// </summary>
    public class LocalizationManager : ILocalizationManager
    {
        private const string LanguageFolder = "Localization/";
        private static readonly Regex Placeholder = new Regex(@"\{(\w+)\}");
        private static readonly Regex TextReference = new Regex(@"\{(TID_\w+)\}", RegexOptions.IgnoreCase);

        private readonly Dictionary<string, string> _texts;

        public LocalizationManager(Language language, ILocalizationParser parser)
        {
            CurrentLanguage = language;
            var languageFile = Resources.Load<TextAsset>(LanguageFolder + language);
            _texts = parser.Parse(languageFile != null ? languageFile.text : string.Empty);
        }

        public Language CurrentLanguage { get; private set; }

        public bool DynamicFontsEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Raised when the language changes; this game has one language, so it never is.
        /// </summary>
        public event EventHandler<LanguageChangedEventArgs> LanguageChanged;

        public UnityEngine.Object GetFont(string labelInfoFontId)
        {
            return null;
        }

        public string GetText(string key, int iterationLimit = 256)
        {
            var text = Find(key);
            // Each pass puts in the texts that this one names, up to the limit.
            for (var i = 0; i < iterationLimit && TextReference.IsMatch(text); i++)
            {
                var replaced = TextReference.Replace(text, match => Find(match.Groups[1].Value));
                if (replaced == text)
                {
                    break;
                }
                text = replaced;
            }
            return text;
        }

        public string GetText(string key, object[] lastReplaceParams)
        {
            return string.Format(GetText(key), lastReplaceParams ?? new object[0]);
        }

        public string GetText(string key, Dictionary<string, object> replaceObj, int iterationLimit = 256)
        {
            return Replace(GetText(Replace(key, replaceObj), iterationLimit), replaceObj);
        }

        public string GetDefaultFontId(Font labelFont)
        {
            return labelFont.name;
        }

        public bool IsDynamicText(string labelText)
        {
            return Placeholder.IsMatch(labelText);
        }

        private string Find(string key)
        {
            string text;
            return _texts.TryGetValue(key.ToUpper(), out text) ? text : key;
        }

        private static string Replace(string text, Dictionary<string, object> replaceObj)
        {
            if (replaceObj == null)
            {
                return text;
            }
            return Placeholder.Replace(text, match =>
            {
                object value;
                return replaceObj.TryGetValue(match.Groups[1].Value, out value) ? value.ToString() : match.Value;
            });
        }
    }
}
