/*
 * Non-generic MonoBehaviour base that holds the inspector settings shared by every label localizer
 * and declares its refresh operations, so callers can drive labels without knowing the component
 * type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Localization
{
    public abstract class LabelLocalization : MonoBehaviour, ILabelLocalization
    {
        public const string DEFAULT_ID = "TID_MISSING_ID";
        [Space(10), Tooltip("Localization TID")]
        public string localizationId = DEFAULT_ID;
        [Space(10), Tooltip("Map Strings to array Index")]
        public string[] ReplaceKeys;
        [Space(10), Tooltip("If TRUE only localize fonts")]
        public bool IgnoreLocalization = false;
        public bool UpperCase;

        public abstract void Refresh();
        public abstract void Refresh(object replaceObj);
        public abstract void Refresh(Dictionary<string, object> replaceObjs);
        public abstract void Refresh(params object[] replaceObjs);
        public abstract void RefreshTemplate(Dictionary<string, object> replaceObjs);

        public abstract bool MissingTID { get; }
        public abstract string Tid { get; }
    }
}
