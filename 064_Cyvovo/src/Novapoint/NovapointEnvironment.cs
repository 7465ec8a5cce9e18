/*
 * Holds Novapoint runtime settings (license mode, ACAD version, standalone flag) on top of
 * EnvironmentBase, whose IO object is built from a language and a configuration name. The
 * interpreter-based constructor passes its language and current config to the other constructor,
 * which stores and logs the values.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Licensing;

namespace Cyvovo.Novapoint
{
    public class NovapointEnvironment : EnvironmentBase
    {
        static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public NovapointEnvironment(NovapointLicenseModeEnum license, string acadVersion, NovapointCommandLineInterpreter args)
            : this(license, acadVersion, args.Language, args.CurrentConfig)
        {
        }

        public NovapointEnvironment(NovapointLicenseModeEnum license, string acadVersion, string lang, string currentConfig)
            : base(new NovapointEnvironmentIO(lang, currentConfig))
        {
            NovapointLicenseMode = license;
            AcadVersion = acadVersion;

            m_Log.InfoFormat("License: {0}, ACAD version:{1}, language: {2}, config: {3}", license, acadVersion, lang, currentConfig);
        }

        public string DefaultBinderPath
        {
            // Resolves to a "Beldalio" folder under the user's Personal folder.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Beldalio"); }
        }

        public NovapointLicenseModeEnum NovapointLicenseMode { get; set; }
        public string AcadVersion { get; set; }
        public bool StandAlone { get; set; }

        public IEnumerable<CultureInfo> UiCultureFallbacks
        {
            get
            {
                var culture = this.UiCulture;
                // Walks parents but never yields UiCulture itself; for fr-CA it yields fr, then
                // stops because fr's parent is the invariant culture.
                while (!Equals(CultureInfo.InvariantCulture, culture.Parent))
                {
                    culture = culture.Parent;
                    yield return culture;
                }

                // Adds English last unless the walk ended on it, so en-GB yields en only once.
                if (culture.Name != "en")
                    yield return new CultureInfo("en");
            }
        }
    }
}
