/*
 * User preferences: music, notification and sound toggles, the selected language, and sound and
 * music volumes.
 */
using System;
using Domain.Model;

namespace Data.Model.Responses
{
	[Serializable]
	public class UserPreferencesResponse
	{
		public bool IsMusicActive;
		public bool IsNotificationsActive;
		public bool IsSoundActive;
		public Language LanguageSelected;
		public float SoundVolume;
		public float MusicVolume;
	}
}
