/*
 * Concrete localizer for a UnityEngine.UI.Text on the same GameObject: it writes text and font
 * straight to the component and asks the localization manager to map the component's current font
 * to a default font id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Localization
{
    [RequireComponent(typeof (Text))]
    public class TextLocalization : AbstractLabelLocalization<Text>
    {
        protected override void SetLabelText(Text label, string text)
        {
            label.text = text;
        }

        protected override void SetLabelFont(Text label, Object font)
        {
            label.font = font as Font;
        }

        protected override bool IsDynamicText(Text label)
        {
            return LocalizationManager.IsDynamicText(label.text);
        }

        protected override string GetDefaultFontId(Text label)
        {
            // A Text with no font assigned yields a null id.
            if (label.font != null)
            {
                return LocalizationManager.GetDefaultFontId(label.font);
            }
            return null;
        }
    }
}
