/*
 * Immutable user settings for music, notifications, sound, language and the two volume levels,
 * with value-based equality over all six fields.
 */
using Domain.Model;
using System;
using Utils;

namespace Domain.Model
{
    public class UserPreferences
    {
        public readonly bool IsMusicActive;
        public readonly bool IsNotificationsActive;
        public readonly bool IsSoundActive;
        public readonly Language LanguageSelected;
        public readonly float SoundVolume;
        public readonly float MusicVolume;

        public UserPreferences(bool isMusicActive, bool isNotificationsActive, bool isSoundActive, Language languageSelected, float soundVolume, float musicVolume)
        {
            IsMusicActive = isMusicActive;
            IsNotificationsActive = isNotificationsActive;
            IsSoundActive = isSoundActive;
            LanguageSelected = languageSelected;
            // Volumes pass through MathUtils.Clamp01 before being stored, so the fields and Equals
            // work with the processed values, not the raw arguments.
            SoundVolume = MathUtils.Clamp01(soundVolume);
            MusicVolume = MathUtils.Clamp01(musicVolume);
        }

        public override bool Equals(object obj)
        {
            // as yields null both for null and for any non-UserPreferences object, and either case
            // returns false.
            var other = obj as UserPreferences;
            if (other == null)
                return false;

            // Volumes are compared as exact floats, so 0.5 and 0.50001 count as different
            // preferences.
            return other.IsMusicActive.Equals(IsMusicActive)
                && other.IsNotificationsActive.Equals(IsNotificationsActive)
                && other.IsSoundActive.Equals(IsSoundActive)
                && other.LanguageSelected.Equals(LanguageSelected)
                && other.SoundVolume.Equals(SoundVolume)
                && other.MusicVolume.Equals(MusicVolume);
        }
    }
}
