using System;

namespace Assets.Scripts.Localization
{
    /// <summary>
    /// Sent when the current language changes, so labels reload their texts.
    /// </summary>
    public class LanguageChangedEventArgs : EventArgs
    {
    }
}
