/*
 * Serializable set of two debug flags with no logic of its own.
 */
using System;

namespace Assets.Scripts.Utils
{
    [Serializable]
    public class CheatCodesInfo
    {
        public bool ShowCorrectAnswer;
        public bool DisableSplashDelay;
    }
}
