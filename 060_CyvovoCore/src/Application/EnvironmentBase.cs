/*
 * Supplies file locations and per-environment settings. Static members resolve paths against the
 * working directory, the startup folder, the per-user data folder and the temp folder. Instance
 * members read culture and country code from the IEnvironmentIO given to the constructor, and hold
 * a FeatureToggles set.
 */
using System;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using log4net;

namespace Cyvovo.Core.Application
{
    public abstract class EnvironmentBase
    {
        protected IEnvironmentIO m_EnvironmentIO;
        private static readonly string m_UserDataPath = System.Windows.Forms.Application.UserAppDataPath;

        protected EnvironmentBase(IEnvironmentIO env)
        {
            this.m_EnvironmentIO = env;
            // Building FeatureToggles reads the toggle file right away, so constructing an
            // environment can throw when a toggle value does not parse.
            this.FeatureToggles = new FeatureToggles();
        }

        /// <summary>
        /// Only the first matching placeholder is replaced; for example
        /// "$CurrentDirectory$\cfg.sxml" becomes the working directory followed by "\cfg.sxml".
        /// Rooted paths pass through unchanged, and other relative paths are prefixed with AppPath
        /// and a backslash.
        /// </summary>
        public static string BuildFilename(string filename)
        {
            string path = filename;

            if (filename.Contains("$CurrentDirectory$"))
            {
                path = filename.Replace("$CurrentDirectory$", Directory.GetCurrentDirectory());
            }
            else if (filename.Contains("$ApplicationStartupDirectory$"))
            {
                path = filename.Replace("$ApplicationStartupDirectory$", System.Windows.Forms.Application.StartupPath);
            }
            else
            {
                if (!Path.IsPathRooted(filename))
                {
                    path = AppPath + "\\" + Cyvovo.Core.Configuration.ConfigurationFileToolkit.AsRelativeFile(filename);
                }
            }

            return path;
        }

        public static string AppPath => System.Windows.Forms.Application.StartupPath;

        public static string UserDataPath => m_UserDataPath;

        public static string TempPath => Path.GetTempPath();

        public virtual CultureInfo UiCulture => this.m_EnvironmentIO.AppLanguageCulture;

        public string CountryCode => this.m_EnvironmentIO == null ? string.Empty : this.m_EnvironmentIO.CountryCode;

        public EnvironmentInfo EnvironmentInfo { get; set; }

        public FeatureToggles FeatureToggles { get; set; }

        /// <summary>
        /// Gets whether the program works without a signed-in user.
        /// </summary>
        public bool IsOfflineMode => !(ApplicationBase.AccessManager?.IsSignedIn ?? false);
    }
}
