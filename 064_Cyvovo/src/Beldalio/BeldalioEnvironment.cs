using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Beldalio.Core.Licensing;

namespace Cyvovo.Beldalio
{
    public class BeldalioEnvironment : EnvironmentBase
    {
        static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public BeldalioEnvironment(BeldalioLicenseModeEnum license, string acadVersion, BeldalioCommandLineInterpreter args)
            : this(license, acadVersion, args.Language, args.CurrentConfig)
        {
        }

        public BeldalioEnvironment(BeldalioLicenseModeEnum license, string acadVersion, string lang, string currentConfig)
            : base(new BeldalioEnvironmentIO(lang, currentConfig))
        {
            BeldalioLicenseMode = license;
            AcadVersion = acadVersion;

            m_Log.InfoFormat("License: {0}, ACAD version:{1}, language: {2}, config: {3}", license, acadVersion, lang, currentConfig);
        }

        public string DefaultBinderPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Beldalio"); }
        }

        public BeldalioLicenseModeEnum BeldalioLicenseMode { get; set; }
        public string AcadVersion { get; set; }
        public bool StandAlone { get; set; }

        public IEnumerable<CultureInfo> UiCultureFallbacks
        {
            get
            {
                var culture = this.UiCulture;
                while (!Equals(CultureInfo.InvariantCulture, culture.Parent))
                {
                    culture = culture.Parent;
                    yield return culture;
                }

                if (culture.Name != "en")
                    yield return new CultureInfo("en");
            }
        }
    }
}
