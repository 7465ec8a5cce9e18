using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Microsoft.Win32;

namespace Novapoint.Environment.Wrapper
{
    /// <summary>
    /// The Novapoint environment the tunnel designer runs in: the program folder, the user's data
    /// folder, the registry key of the installation and the language chosen there.
    /// </summary>
    public static class NpEnviro
    {
        /// <summary>
        /// The installation's key under the current user. 0.0 is the version found when no
        /// configuration switcher is installed beside the program, as for the viewer.
        /// </summary>
        private const string RegistryKey = @"Software\Brimeto\Novapoint\0.0";

        private const string KernelServicesKey = RegistryKey + @"\NP_Acad\Kernel Services";

        public static string GetRegistryKey()
        {
            return RegistryKey;
        }

        /// <summary>
        /// The folder of the program, without a trailing separator.
        /// </summary>
        public static string GetAppPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }

        /// <summary>
        /// The user's Novapoint data folder (settings, text format scripts, projects), without a
        /// trailing separator.
        /// </summary>
        public static string GetUserDataPath()
        {
            return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Novapoint");
        }

        /// <summary>
        /// The three-letter language code of the installation (ENU, NOR, ...), "" when none is set.
        /// </summary>
        public static string GetLanguageCode()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KernelServicesKey))
            {
                object language = key == null ? null : key.GetValue("Language");
                return language == null ? "" : language.ToString();
            }
        }

        /// <summary>
        /// The name of the culture whose Windows language code is the installation's language
        /// (ENU gives en-US), "" when no language is set or none matches.
        /// </summary>
        public static string GetUICultureName()
        {
            string code = GetLanguageCode();
            if (code == "")
                return "";
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                if (string.Equals(culture.ThreeLetterWindowsLanguageName, code, StringComparison.OrdinalIgnoreCase))
                    return culture.Name;
            }
            return "";
        }

        /// <summary>
        /// Opens the help page of a topic. The address comes from the WikiHelp application setting,
        /// with {0} for the topic; without it there is no help to open.
        /// </summary>
        public static void WikiHelp(int topic)
        {
            string address = ConfigurationManager.AppSettings["WikiHelp"];
            if (string.IsNullOrEmpty(address))
                return;
            Process.Start(string.Format(address, topic));
        }
    }
}
