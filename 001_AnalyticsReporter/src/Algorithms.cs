using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace AnalyticsReporter
{
    /// <summary>
    /// Contains methods for creating hash keys.
    /// </summary>
    public static class Algorithms
    {
        /// <summary>
        /// Return MD5 hash for the input string.
        /// </summary>
        /// <param name="input">The input string.</param>
        /// <returns></returns>
        public static string MD5Hash(string input)
        {
            StringBuilder sb = new StringBuilder();
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] data = md5.ComputeHash(new UTF8Encoding().GetBytes(input.ToLowerInvariant()));

            for (int i = 0; i < data.Length; i++)
                sb.Append(data[i].ToString("x2"));

            return sb.ToString();
        }
    }
}
