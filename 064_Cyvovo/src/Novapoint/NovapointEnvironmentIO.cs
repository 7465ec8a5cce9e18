using System.Globalization;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// The language and configuration the program was started with (from the registry or the
    /// command line): the language code (e.g. "ENU", "NOR") gives the user interface culture, and
    /// the configuration (e.g. "Norway", "US") is the country code.
    /// </summary>
    public class NovapointEnvironmentIO : IEnvironmentIO
    {
        private readonly string m_CurrentConfig;

        public NovapointEnvironmentIO(string language, string currentConfig)
        {
            AppLanguageCulture = CyvovoLanguageCodes.ConvertLanguageToCultureInfo(language);
            m_CurrentConfig = currentConfig ?? string.Empty;
        }

        public CultureInfo AppLanguageCulture { get; }

        public string CountryCode => m_CurrentConfig;
    }
}
