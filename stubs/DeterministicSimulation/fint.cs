// Working replacement of DeterministicSimulation's fint: fixed point with 32 fractional bits in a long.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;

namespace DeterministicSimulation
{
    /// <summary>
    /// A fixed-point number worth raw / 2^32, so values up to about two billion keep a precision of
    /// 2^-32. All arithmetic is on integers, so every machine of a lockstep match gets the same bits.
    /// </summary>
    public struct fint
    {
        private const int FractionBits = 32;
        private const long OneRaw = 1L << FractionBits;
        private const long FractionMask = OneRaw - 1;

        public static readonly fint zero = new fint(0);
        public static readonly fint one = new fint(OneRaw);
        public static readonly fint two = new fint(2 * OneRaw);
        public static readonly fint three = new fint(3 * OneRaw);
        public static readonly fint half = new fint(OneRaw / 2);

        /// <summary>
        /// The value times 2^32.
        /// </summary>
        public readonly long raw;

        private fint(long rawValue)
        {
            raw = rawValue;
        }

        public static fint CreateFromInt(int value)
        {
            return new fint((long)value << FractionBits);
        }

        /// <summary>
        /// Rounds to the nearest step. Floats may differ between machines, so only values that are the
        /// same everywhere (constants, local view input) should come in this way.
        /// </summary>
        public static fint CreateFromFloat_Warning(float value)
        {
            return new fint((long)Math.Round((double)value * OneRaw));
        }

        /// <summary>
        /// numerator / denominator, truncated toward zero to the nearest step.
        /// </summary>
        public static fint CreateFromFraction(int numerator, int denominator)
        {
            return new fint(((long)numerator << FractionBits) / denominator);
        }

        /// <summary>
        /// Parses plain invariant decimal text ("12.5", "-0.25", "3", what ToString gives), rounding to
        /// the nearest step. Throws FormatException for anything else.
        /// </summary>
        public static fint CreateFromString(string text)
        {
            string digits = text.Trim();
            bool negative = digits.StartsWith("-", StringComparison.Ordinal);
            if (negative || digits.StartsWith("+", StringComparison.Ordinal))
            {
                digits = digits.Substring(1);
            }

            int point = digits.IndexOf('.');
            string fraction = point < 0 ? "" : digits.Substring(point + 1);
            digits = point < 0 ? digits : digits.Substring(0, point) + fraction;
            if (digits.Length == 0 || !IsDigits(digits))
            {
                throw new FormatException("Not a plain decimal number: '" + text + "'");
            }

            BigInteger scaled = BigInteger.Parse(digits, CultureInfo.InvariantCulture) << FractionBits;
            BigInteger magnitude = RoundedDivide(scaled, BigInteger.Pow(10, fraction.Length));
            BigInteger value = negative ? -magnitude : magnitude;
            if (value < long.MinValue || value > long.MaxValue)
            {
                throw new OverflowException("Out of fint range: '" + text + "'");
            }
            return new fint((long)value);
        }

        /// <summary>
        /// The integer part, truncated toward zero (-2.7 gives -2); use Floor or Ceil first to round.
        /// </summary>
        public int ToInt()
        {
            return (int)(raw / OneRaw);
        }

        public float ToFloat()
        {
            return (float)((double)raw / OneRaw);
        }

        public fint Floor()
        {
            return new fint(raw & ~FractionMask);
        }

        public fint Ceil()
        {
            return new fint((raw + FractionMask) & ~FractionMask);
        }

        public static fint operator +(fint a, fint b)
        {
            return new fint(a.raw + b.raw);
        }

        public static fint operator -(fint a, fint b)
        {
            return new fint(a.raw - b.raw);
        }

        /// <summary>
        /// Exact 128-bit product, rounded to the nearest step.
        /// </summary>
        public static fint operator *(fint a, fint b)
        {
            return new fint((long)(((Int128)a.raw * b.raw + (OneRaw / 2)) >> FractionBits));
        }

        /// <summary>
        /// Exact 128-bit quotient, truncated toward zero; dividing by zero throws DivideByZeroException.
        /// </summary>
        public static fint operator /(fint a, fint b)
        {
            return new fint((long)(((Int128)a.raw << FractionBits) / b.raw));
        }

        public static bool operator <(fint a, fint b)
        {
            return a.raw < b.raw;
        }

        public static bool operator >(fint a, fint b)
        {
            return a.raw > b.raw;
        }

        public static bool operator <=(fint a, fint b)
        {
            return a.raw <= b.raw;
        }

        public static bool operator >=(fint a, fint b)
        {
            return a.raw >= b.raw;
        }

        public static bool operator ==(fint a, fint b)
        {
            return a.raw == b.raw;
        }

        public static bool operator !=(fint a, fint b)
        {
            return a.raw != b.raw;
        }

        public override bool Equals(object obj)
        {
            return obj is fint && ((fint)obj).raw == raw;
        }

        public override int GetHashCode()
        {
            return raw.GetHashCode();
        }

        /// <summary>
        /// The shortest invariant decimal text (at most ten decimals) that CreateFromString turns back
        /// into exactly this value, e.g. "0.1" or "-3.5".
        /// </summary>
        public override string ToString()
        {
            BigInteger magnitude = BigInteger.Abs(raw);
            for (int decimals = 0; ; decimals++)
            {
                BigInteger scale = BigInteger.Pow(10, decimals);
                BigInteger shown = RoundedDivide(magnitude * scale, OneRaw);
                if (RoundedDivide(shown << FractionBits, scale) != magnitude)
                {
                    continue;
                }

                string text = shown.ToString(CultureInfo.InvariantCulture).PadLeft(decimals + 1, '0');
                if (decimals > 0)
                {
                    text = text.Insert(text.Length - decimals, ".");
                }
                return raw < 0 ? "-" + text : text;
            }
        }

        /// <summary>
        /// value / divisor for non-negative numbers, halves rounded up.
        /// </summary>
        private static BigInteger RoundedDivide(BigInteger value, BigInteger divisor)
        {
            return (value + divisor / 2) / divisor;
        }

        private static bool IsDigits(string text)
        {
            foreach (char c in text)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Orders fints by value, for sorting.
    /// </summary>
    public class FIntComparer : IComparer<fint>
    {
        public int Compare(fint x, fint y)
        {
            return x.raw.CompareTo(y.raw);
        }
    }
}
