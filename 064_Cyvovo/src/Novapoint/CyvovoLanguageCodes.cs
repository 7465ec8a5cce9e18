/*
 * Translates three-letter language codes into culture names and CultureInfo objects using a static
 * dictionary built on first use. LookupCultureCode uppercases its input before the lookup and
 * returns null for blank or unknown codes. ConvertLanguageToCultureInfo uses it and falls back to
 * "en-GB".
 */
using System.Collections.Generic;
using System.Globalization;

namespace Cyvovo.Novapoint {
    internal static class CyvovoLanguageCodes {
        private static Dictionary<string, string> m_LanguageMap;
        /// <summary>
        /// Fills the table on the first read and returns the same dictionary on every later read.
        /// </summary>
        private static Dictionary<string, string> LanguageMap {
            get {
                if (m_LanguageMap == null)
                {
                    m_LanguageMap = new Dictionary<string, string>(32);
                    FillLanguageTable(m_LanguageMap);
                }

                return m_LanguageMap;
            }
        }

        /// <summary>
        /// Keys are uppercase so they match the uppercased lookup. Some codes share a culture: NLB
        /// and NLD both give "nl", and SVE and SWE both give "sv".
        /// </summary>
        private static void FillLanguageTable(Dictionary<string, string> languageMap) {
            languageMap["DAN"] = "da";
            languageMap["DEU"] = "de";
            languageMap["CHE"] = "de-CH";
            languageMap["NLB"] = "nl";
            languageMap["NLD"] = "nl";
            languageMap["FIN"] = "fi";
            languageMap["FRA"] = "fr";
            languageMap["ITA"] = "it";
            languageMap["KOR"] = "ko";
            languageMap["MSL"] = "ms";
            languageMap["NOR"] = "no";
            languageMap["NON"] = "nn-NO";
            languageMap["ESP"] = "es";
            languageMap["SVE"] = "sv";
            languageMap["SWE"] = "sv";
            languageMap["THA"] = "th";
            languageMap["VIT"] = "vi";
            languageMap["ENU"] = "en-US";
            languageMap["ENG"] = "en-GB";
        }

        public static string LookupCultureCode(string language) {
            if (string.IsNullOrWhiteSpace(language))
                return null;

            // Lookup ignores the case of the input, so "sve" becomes "SVE" and gives "sv". A code
            // not in the table returns null.
            if (!LanguageMap.TryGetValue(language.ToUpper(), out var cultureCode))
                return null;

            return cultureCode;
        }

        public static CultureInfo ConvertLanguageToCultureInfo(string language) {
            // Null, blank or unknown input such as "xyz" gets "en-GB", so this method does not
            // return null.
            string culture = LookupCultureCode(language) ?? "en-GB";
            return new CultureInfo(culture);
        }
    }
}
