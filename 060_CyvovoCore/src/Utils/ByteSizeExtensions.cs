using System.Globalization;

namespace Cyvovo.Core.Utils
{
    /// <summary>
    /// A number of bytes written for people: in bytes, KB, MB, GB or TB (1024 of the one before), one decimal.
    /// </summary>
    public static class ByteSizeExtensions
    {
        private static readonly string[] s_Units = { "bytes", "KB", "MB", "GB", "TB" };

        public static string BytesToString(this long bytes)
        {
            double size = bytes;
            int unit = 0;
            while (System.Math.Abs(size) >= 1024 && unit < s_Units.Length - 1)
            {
                size /= 1024;
                unit++;
            }

            return unit == 0
                ? string.Format(CultureInfo.CurrentCulture, "{0} {1}", bytes, s_Units[0])
                : string.Format(CultureInfo.CurrentCulture, "{0:0.#} {1}", size, s_Units[unit]);
        }
    }
}
