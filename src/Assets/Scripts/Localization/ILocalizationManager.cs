/*
 * Central localization service with the current language and an event for language changes. Text
 * lookup by key takes parameter or dictionary replacements. Font helpers cover dynamic fonts and
 * default font ids. Two GetText overloads take an iterationLimit that defaults to 256.
 */
using System.Collections.Generic;
using Domain.Model;
using UnityEngine;

namespace Assets.Scripts.Localization
{
    public interface ILocalizationManager
    {
        Language CurrentLanguage { get; }
        
        bool DynamicFontsEnabled { get; }
        
        Object GetFont(string labelInfoFontId);
        
        event System.EventHandler<LanguageChangedEventArgs> LanguageChanged;
        
        string GetText(string key, int iterationLimit = 256);
        string GetText(string key, object[] lastReplaceParams);
        string GetText(string key, Dictionary<string, object> replaceObj, int iterationLimit = 256);
        
        string GetDefaultFontId(Font labelFont);
        
        bool IsDynamicText(string labelText);
    }
}
