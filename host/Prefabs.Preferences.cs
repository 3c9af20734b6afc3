// The host's placeholder prefabs for the preferences pop-up and the profile form (policy and
// service pop-up) with their widgets.
using Assets.Scripts.Ui.Screens.PolicyAndService;
using Ui.Screens.UserPreferencesPopup;
using Ui.Widgets;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// Sets up the settings pop-up with its two switches and labels, then the profile form,
        /// whose three error labels start hidden and whose age wheel has zero-sized, transparent
        /// items.
        /// </summary>
        static partial void RegisterPreferences()
        {
            var preferences = Ui(ScreensPath + "UserPreferencesPopup", typeof(UserPreferencesView))
                .GetComponent<UserPreferencesView>();
            // The view reads its music and sound switches from these fields; PreferenceSwitch also
            // labels each switch's yes and no sides.
            preferences.ToggleMusic = PreferenceSwitch(preferences.gameObject, "ToggleMusic");
            preferences.ToggleSound = PreferenceSwitch(preferences.gameObject, "ToggleSound");
            Label(Child(preferences.gameObject, "Title", typeof(Text)), "TID_settings_title");
            Label(Child(preferences.gameObject, "MusicText", typeof(Text)), "TID_settings_music");
            Label(Child(preferences.gameObject, "SoundText", typeof(Text)), "TID_settings_sound");
            Label(Child(preferences.gameObject, "Notifications/Label", typeof(Text)), "TID_settings_notifications");
            Label(Child(preferences.gameObject, "Support/Text", typeof(Text)), "TID_settings_support");

            var form = Ui(ScreensPath + "PolicyAndServicePopup", typeof(PolicyAndServiceScreen))
                .GetComponent<PolicyAndServiceScreen>();
            Label(Child(form.gameObject, "Title", typeof(Text)), "TID_coppa_title");
            Label(form.NameErrorText, "TID_coppa_name_error");
            Label(form.AgeErrorText, "TID_coppa_age_error");
            Label(form.GenderErrorText, "TID_coppa_gender_error");
            // An inactive label is left out by PrintScreens, because GetComponentsInChildren skips
            // inactive children by default, so these errors print only once the form shows them.
            form.NameErrorText.gameObject.SetActive(false);
            form.AgeErrorText.gameObject.SetActive(false);
            form.GenderErrorText.gameObject.SetActive(false);
            Label(Child(form.gameObject, "ConfirmButton/Text", typeof(Text)), "TID_accept");
            Label(Child(form.gameObject, "PrivacyLink/Text", typeof(Text)), "TID_coppa_privacy");
            Label(Child(form.gameObject, "GenderToggle/Label", typeof(Text)), "TID_coppa_gender_other");
            // The curve below stays flat at 0 from 0 to 0.99, since its keys have zero tangents,
            // and climbs to 1 only over the last hundredth.
            var wheel = Child(form.gameObject, "AgeWheel", typeof(ScrollRectEnsureVisible), typeof(ScrollViewComponent))
                .GetComponent<ScrollViewComponent>();
            // The wheel shows the age at its centre; the others stay hidden, as out of its view. No
            // layout places the items here, so sizes of zero keep its centring where it is.
            wheel.StyleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.99f, 0f), new Keyframe(1f, 1f));
            wheel.GetComponent<ScrollRectEnsureVisible>().MaskTransform.sizeDelta = Vector2.zero;
            wheel.ItemPrefab = Ui("UI/Views/AgeNumberItem", typeof(AgeNumberView));
            wheel.ItemPrefab.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
            // A text with zero alpha is skipped by PrintScreens, so the hidden ages never print.
            wheel.ItemPrefab.GetComponent<AgeNumberView>().ageValue.color = new Color(0f, 0f, 0f, 0f);
            // Without content set, the ScrollRect has nothing to move, so scrolling the wheel
            // would not shift its items.
            wheel.GetComponent<ScrollRect>().content = wheel.ItemContainer.GetComponent<RectTransform>();
            form.ScrollViewComponent = wheel;
        }

        /// <summary>
        /// An on/off switch with its yes and no labels.
        /// </summary>
        private static ToggleView PreferenceSwitch(GameObject parent, string name)
        {
            // Commands.State prints a ToggleView as "on" or "off", and a "click" command reaches
            // this switch by its name.
            var toggle = Child(parent, name, typeof(ToggleView)).GetComponent<ToggleView>();
            Label(toggle.LabelYes, "TID_yes");
            Label(toggle.LabelNo, "TID_no");
            return toggle;
        }
    }
}
