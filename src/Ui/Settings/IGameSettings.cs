/*
 * Tuning values: damage feedback color and duration as floats, plus splash screen durations as
 * doubles.
 */
using UnityEngine;

namespace Ui.Settings
{
    public interface IGameSettings
    {
        Color GetDamageFeedbackColor();

        float GetDamageFeedbackDuration();

        double GetGarvotorSplashDuration();

        double GetApplicationSplashMinimumDuration();
    }
}
