using System;
using System.Globalization;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    /// <summary>
    /// The IFC form of a GUID: its 128 bits, most significant first, as 22 characters of the IFC
    /// base-64 alphabet (the first character carries the top 2 bits, each other one 6 bits).
    /// </summary>
    internal static class IFCGuidConverter
    {
        private const string Digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";

        /// <summary>Gives the 22 character IFC form of the GUID.</summary>
        public static string Format(Guid guid)
        {
            string hex = guid.ToString("N");
            ulong high = ulong.Parse(hex.Substring(0, 16), NumberStyles.HexNumber);
            ulong low = ulong.Parse(hex.Substring(16), NumberStyles.HexNumber);
            var text = new char[22];
            for (int i = 21; i >= 0; i--)
            {
                text[i] = Digits[(int)(low & 63)];
                low = (low >> 6) | (high << 58);
                high >>= 6;
            }
            return new string(text);
        }

        /// <summary>Reads the GUID from its 22 character IFC form.</summary>
        /// <exception cref="FormatException">The text is no IFC GUID.</exception>
        public static Guid Parse(string text)
        {
            if (text == null || text.Length != 22 || Digits.IndexOf(text[0]) > 3)
                throw new FormatException(string.Format("'{0}' is no IFC GUID.", text));
            ulong high = 0;
            ulong low = 0;
            foreach (char c in text)
            {
                int digit = Digits.IndexOf(c);
                if (digit < 0)
                    throw new FormatException(string.Format("'{0}' is no IFC GUID.", text));
                high = (high << 6) | (low >> 58);
                low = (low << 6) | (uint)digit;
            }
            return Guid.ParseExact(high.ToString("x16") + low.ToString("x16"), "N");
        }
    }
}
