/*
 * Clamping helpers for float and fint values, plus a tolerance-based float comparison.
 */
using System;
using DeterministicSimulation;

namespace Utils
{
    public static class MathUtils
    {
        private const float Epsilon = 0.01f;

        public static float Clamp(float value, float min, float max)
        {
            // min is tested first, so when min exceeds max, values below min give min and all
            // others give max; for example, Clamp(5, 10, 0) is 10.
            if (value < min) return min;
            return value > max ? max : value;
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0, 1);
        }

        public static fint Clamp(fint value, fint min, fint max)
        {
            if (value < min) return min;
            return value > max ? max : value;
        }

        public static fint Clamp01(fint value)
        {
            return Clamp(value, fint.zero, fint.one);
        }

        public static bool NearlyEquals(float a, float b, float epsilon = Epsilon)
        {
            // The test is strictly less than epsilon, so 1.0 and 1.005 match but a difference of
            // exactly epsilon does not.
            return Math.Abs(a - b) < epsilon;
        }
    }
}
