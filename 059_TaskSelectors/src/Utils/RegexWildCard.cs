/*
 * Turns a user search string into a case-insensitive, whole-string regex in which * matches any
 * run of characters and ? matches one character.
 */
using System.Text.RegularExpressions;

namespace TaskSelectors.Utils
{
    /// <summary>
    /// RegEx to use search wild card
    /// </summary>
    static class RegexWildCard
    {
        public static Regex CreateRegexObject(string searchString)
        {
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return null;
            }
            return new Regex(CreateRegexPattern(searchString), RegexOptions.IgnoreCase);
        }

        static string CreateRegexPattern(string searchString)
        {
            string pattern = searchString;
            // Text without wildcards is wrapped in *, so "abc" becomes ^.*abc.*$ and matches
            // anywhere in the value.
            if (searchString.IndexOfAny(new char[] { '*', '?' }) < 0)
            {
                pattern = "*" + searchString + "*";
            }
            return "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
        }
    }
}
