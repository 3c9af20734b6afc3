/*
 * Static helpers that push replacement values into every LabelLocalization under a GameObject,
 * inactive children included, or into a previously gathered array. The GameObject overloads
 * refresh as they go and return the labels they touched. That result can be kept and passed to the
 * array overloads for later updates without searching the hierarchy again.
 */
using Assets.Scripts.Localization;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Localization
{
    public class LocalizationHelper
    {
        public static LabelLocalization[] RefreshDynamicLabels(GameObject target, Dictionary<string, object> replaceObj)
        {
            // Compacts the found array in place, keeping only labels with ReplaceKeys, then trims
            // it; e.g. five labels of which two have keys come back as a two-element array.
            LabelLocalization[] arr = target.GetComponentsInChildren<LabelLocalization>(true);
            int index = 0;
            foreach (LabelLocalization label in arr)
            {
                if (label.ReplaceKeys.Length > 0)
                {
                    label.Refresh(replaceObj);
                    arr[index] = label;
                    index++;
                }
            }
            System.Array.Resize(ref arr, index);
            return arr;
        }

        public static void RefreshDynamicLabels(LabelLocalization[] dynamicLabels, Dictionary<string, object> replaceObj)
        {
            foreach (LabelLocalization label in dynamicLabels)
            {
                RefreshDynamicLabel(label, replaceObj);
            }
        }

        public static void RefreshDynamicLabel(LabelLocalization dynamicLabel, Dictionary<string, object> replaceObj)
        {
            // Labels without ReplaceKeys are skipped, matching the filter used when gathering.
            if (dynamicLabel.ReplaceKeys.Length > 0)
            {
                dynamicLabel.Refresh(replaceObj);
            }
        }

        public static LabelLocalization[] RefreshTemplateLabels(GameObject target, Dictionary<string, object> replaceObj)
        {
            // Unlike the dynamic variant, every label is refreshed with the template and kept, so
            // the result holds all labels under target.
            LabelLocalization[] arr = target.GetComponentsInChildren<LabelLocalization>(true);
            int index = 0;
            foreach (LabelLocalization label in arr)
            {
                label.RefreshTemplate(replaceObj);
                arr[index] = label;
                index++;
            }
            System.Array.Resize(ref arr, index);
            return arr;
        }

        public static void RefreshTemplateLabels(LabelLocalization[] dynamicLabels, Dictionary<string, object> replaceObj)
        {
            foreach (LabelLocalization label in dynamicLabels)
            {
                RefreshTemplateLabel(label, replaceObj);
            }
        }

        public static void RefreshTemplateLabel(LabelLocalization dynamicLabel, Dictionary<string, object> replaceObj)
        {
            dynamicLabel.RefreshTemplate(replaceObj);
        }
    }
}
