using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Rounding of chainages to a number of decimals, up or down, as the design tools show and
    /// compare them.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Rounds <paramref name="value"/> up to <paramref name="decimals"/> decimals.
        /// </summary>
        public static double Raise(this double value, int decimals)
        {
            double scale = Math.Pow(10, decimals);
            return Math.Ceiling(Math.Round(value * scale, 6)) / scale;
        }

        /// <summary>
        /// Rounds <paramref name="value"/> down to <paramref name="decimals"/> decimals.
        /// </summary>
        public static double Floor(this double value, int decimals)
        {
            double scale = Math.Pow(10, decimals);
            return Math.Floor(Math.Round(value * scale, 6)) / scale;
        }
    }
}
