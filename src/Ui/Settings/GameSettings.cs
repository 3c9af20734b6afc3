/*
 * Tuning values set in the Inspector and exposed through IGameSettings. Both splash durations are
 * clamped, so a negative value such as -2 is read as 0.
 */
using System;
using UnityEngine;

namespace Ui.Settings
{
    public class GameSettings : MonoBehaviour, IGameSettings
    {
        /// <summary>
        /// The damage feedback color and duration are returned as set.
        /// </summary>
        public Color DamageFeedbackColor;
        public float DamageFeedbackDuration;
        public double GarvotorSplashDuration;
        public double ApplicationSplashMinimumDuration;

        public Color GetDamageFeedbackColor()
        {
            return DamageFeedbackColor;
        }

        public float GetDamageFeedbackDuration()
        {
            return DamageFeedbackDuration;
        }

        public double GetGarvotorSplashDuration()
        {
            return Math.Max(0, GarvotorSplashDuration);
        }
        
        public double GetApplicationSplashMinimumDuration()
        {
	        return Math.Max( 0, ApplicationSplashMinimumDuration );
        }
    }
}
