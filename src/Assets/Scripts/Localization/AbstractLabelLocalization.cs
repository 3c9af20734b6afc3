/*
 * Binds a localization key to one label component of type T on the same GameObject and rewrites
 * its text, and optionally its font, through the localization manager. The public Refresh
 * overloads store the last replacement arguments and pass into Refresh(getText, onlyDynamics).
 * That method finds the label on first use and then calls the protected Refresh, which writes the
 * text and font. Start does the first refresh and then subscribes to LanguageChanged. On a
 * language change the label is redrawn with the plain text and font, then again with the last
 * stored dictionary or parameters. Subclasses supply how text and font are written to the concrete
 * component.
 */
using Assets.Scripts.Utils.Log;

namespace Assets.Scripts.Localization
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class AbstractLabelLocalization<T> : LabelLocalization, ILabelLocalization where T : Component
    {
        /// <summary>
        /// Null until SearchLabels finds a T on this GameObject; shouldSearchLabel keys off this,
        /// so the search and its first text refresh run once.
        /// </summary>
        protected LabelInfo<T> _label;
        /// <summary>
        /// Last positional arguments; GetTextParams formats with them and ForceRefresh reuses them
        /// after a language change.
        /// </summary>
        private object[] _lastReplaceParams;
        /// <summary>
        /// Last template dictionary; when set, ForceRefresh prefers it over _lastReplaceParams.
        /// </summary>
        private Dictionary<string, object> _lastReplaceDictionary;
        private ILocalizationManager _localizationManager;
        /// <summary>
        /// Resolved from the application context on every access rather than held in a field.
        /// </summary>
        public ILocalizationManager LocalizationManager
        {
            get { return ApplicationContext.Get().GetApplicationComponent().GetLocalizationManager(); }
        }

        /// <summary>
        /// True for an unset id: the default placeholder, null or empty; a label with
        /// IgnoreLocalization never counts as missing.
        /// </summary>
        public override bool MissingTID
        {
            get { return !IgnoreLocalization && (localizationId == DEFAULT_ID || String.IsNullOrEmpty(localizationId)); }
        }

        public override string Tid
        {
            get { return localizationId; }
        }

        protected bool shouldSearchLabel
        {
            get { return _label == null; }
        }

        private bool refreshOnInit = true;

        void Start()
        {
            if (refreshOnInit)
            {
                // With no label yet, this call finds it and its nested first refresh sets text and
                // font, then this one reapplies the text without the font; with a label already
                // found, text and font are both set.
                ForceRefresh(shouldSearchLabel);
            }

            // Only the default placeholder id logs a warning here; an empty id is reported by
            // MissingTID but not logged.
            if (localizationId == DEFAULT_ID)
            {
                DLog.WarningFormat("Missing TID - GameObject: {0} - Parent: {1}", this.gameObject.name, (this.transform.parent != null) ? this.transform.parent.name : "null");
            }

            LocalizationManager.LanguageChanged += OnLocalizationChanged;
        }

        /// <summary>
        /// Clears cached arguments and unsubscribes so the manager no longer calls back into a
        /// destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            _lastReplaceDictionary = null;
            _lastReplaceParams = null;

            if (LocalizationManager != null)
            {
                LocalizationManager.LanguageChanged -= OnLocalizationChanged;
            }
        }

        /// <summary>
        /// Plain text without arguments; once the label is found only the text is rewritten, while
        /// before that both the search's first refresh and this call also set the font.
        /// </summary>
        public override void Refresh()
        {
            Refresh(GetText, !shouldSearchLabel);
        }

        public override void RefreshTemplate(Dictionary<string, object> replaceObjs)
        {
            // Stored so later language changes reformat with the same dictionary.
            _lastReplaceDictionary = replaceObjs;
            Refresh(GetTextDictionary, !shouldSearchLabel);
        }

        public override void Refresh(Dictionary<string, object> replaceObjs)
        {
            // Maps the dictionary to positional arguments in ReplaceKeys order; with no
            // ReplaceKeys the plain text is used instead.
            if (ReplaceKeys.Length > 0)
            {
                var _lastReplaceParams = new object[ReplaceKeys.Length];
                for (int i = 0; i < ReplaceKeys.Length; i++)
                {
                    if (replaceObjs.ContainsKey(ReplaceKeys[i]))
                    {
                        _lastReplaceParams[i] = replaceObjs[ReplaceKeys[i]];
                    }
                    else
                    {
                        // A key absent from the dictionary becomes a visible placeholder, e.g. a
                        // missing "score" puts "!!score" at that index.
                        _lastReplaceParams[i] = "!!" + ReplaceKeys[i];
                    }
                    Refresh(_lastReplaceParams);
                }
            }
            else
            {
                Refresh();
            }
        }

        public override void Refresh(object replaceObj)
        {
            // A single argument is stored as a one-element array, so it shares GetTextParams with
            // the array overload.
            _lastReplaceParams = new[] { replaceObj };
            Refresh(GetTextParams, !shouldSearchLabel);
        }

        public override void Refresh(object[] replaceObjs)
        {
            _lastReplaceParams = replaceObjs;
            Refresh(GetTextParams, !shouldSearchLabel);
        }

        /// <summary>
        /// onlyDynamics true means text only; false also applies the font.
        /// </summary>
        protected void Refresh(Func<string, string> getText, bool onlyDynamics)
        {
            TrySearchLabels();
            Refresh(getText, _label, !onlyDynamics);
        }

        /// <summary>
        /// With IgnoreLocalization set the text is left as authored, but the font is still swapped
        /// when dynamic fonts are enabled. UpperCase is applied after formatting, so substituted
        /// values are uppercased too.
        /// </summary>
        protected void Refresh(Func<string, string> getText, LabelInfo<T> labelInfo, bool setFont)
        {
            string text;
            if (!IgnoreLocalization)
            {
                text = getText(labelInfo.localeKey);
                if (UpperCase)
                    text = text.ToUpper();
                SetLabelText(labelInfo.label, text);
            }

            if (LocalizationManager.DynamicFontsEnabled && setFont)
            {
                SetLabelFont(labelInfo.label, LocalizationManager.GetFont(labelInfo.fontId));
            }
        }

        private string GetText(string key)
        {
            return LocalizationManager.GetText(key);
        }

        private string GetTextDictionary(string key)
        {
            return LocalizationManager.GetText(key, _lastReplaceDictionary);
        }

        private string GetTextParams(string key)
        {
            return LocalizationManager.GetText(key, _lastReplaceParams);
        }

        /// <summary>
        /// Redraws the plain text with the new language's font first, then reapplies the last
        /// stored arguments without touching the font again.
        /// </summary>
        private void OnLocalizationChanged(object sender, LanguageChangedEventArgs args)
        {
            DoFirstTextsRefresh();
            ForceRefresh(true);
        }

        private void ForceRefresh(bool onlyDynamic)
        {
            // Dictionary beats parameters, which beat plain text, so the most specific stored form
            // is redrawn.
            if (_lastReplaceDictionary != null) Refresh(GetTextDictionary, onlyDynamic);
            else if (_lastReplaceParams != null) Refresh(GetTextParams, onlyDynamic);
            else Refresh(GetText, onlyDynamic);
        }

        /// <summary>
        /// Virtual so subclasses can change how labels are located; the base version searches once
        /// and then immediately draws the plain text with its font.
        /// </summary>
        protected virtual void TrySearchLabels()
        {
            if (shouldSearchLabel)
            {
                SearchLabels(gameObject);
                DoFirstTextsRefresh();
            }
        }

        private void DoFirstTextsRefresh()
        {
            Refresh(GetText, false);
        }

        private void SearchLabels(GameObject container)
        {
            var label = container.GetComponent<T>();
            if (label != null)
            {
                // localizationId is captured into LabelInfo here, so changing localizationId
                // afterwards does not change the key used by later refreshes.
                _label = new LabelInfo<T>(label, localizationId, GetDefaultFontId(label));
            }
        }

        protected abstract void SetLabelText(T label, string text);
        protected abstract void SetLabelFont(T label, UnityEngine.Object font);
        protected abstract bool IsDynamicText(T label);
        protected abstract string GetDefaultFontId(T label);

        /// <summary>
        /// Immutable snapshot of the component, key and default font id that every refresh reads.
        /// </summary>
        protected class LabelInfo<T1>
        {
            public readonly T1 label;
            public readonly string localeKey;
            public readonly string fontId;

            public LabelInfo(T1 label, string localeKey, string fontId)
            {
                this.label = label;
                this.localeKey = localeKey;
                this.fontId = fontId;
            }
        }
    }
}
