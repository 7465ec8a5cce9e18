using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using log4net;
using Microsoft.Win32;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using TemplateItemInfoBase = Cyvovo.Core.Templates.TemplateManager.TemplateItemInfoBase;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Where the program finds its configuration and keeps its user data, and the user's settings
    /// that the configuration holds (proxy, download folders, clean-up limits).
    /// The installed configuration lies in the Configuration folder beside the program: its Default
    /// folder holds the files every configuration uses, a folder named after the current
    /// configuration (the country code, e.g. "Norway") the files that differ. The user's copies live
    /// under the user data folder, in the folder named by the program's version description.
    /// </summary>
    public class NovapointConfiguration : ConfigurationBase, IConfigurationFileManager, IService
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>The configuration of the running program; null until one is made.</summary>
        private static NovapointConfiguration s_Instance;

        /// <summary>The files the user may change: copied from the installed configuration on start.</summary>
        private static readonly string[] UserDataFiles = { "UserSettings.xml", "Layout.xml" };

        private static string s_ExtensionsFilename;

        /// <summary>
        /// Made once at start with the program's version descriptions, the current one first.
        /// </summary>
        public NovapointConfiguration(ApplicationVersionDescription[] versions)
        {
            if (versions == null || versions.Length == 0)
            {
                throw new ArgumentException("At least one application version is needed.", nameof(versions));
            }

            Versions = versions;
            s_Instance = this;
            m_Log.InfoFormat("Configuration of {0} {1} {2} in '{3}'", CurrentVersion.Company, CurrentVersion.Product, CurrentVersion.Version, UserConfigurationFolder);
        }

        public IReadOnlyList<ApplicationVersionDescription> Versions { get; }

        public ApplicationVersionDescription CurrentVersion => Versions[0];

        #region Installed configuration

        /// <summary>The Configuration folder beside the program.</summary>
        public static DirectoryInfo AppConfigurationDirectory => new DirectoryInfo(Path.Combine(EnvironmentBase.AppPath, "Configuration"));

        /// <summary>The installed files every configuration uses.</summary>
        public static string DefaultConfigFolder => Path.Combine(AppConfigurationDirectory.FullName, "Default");

        /// <summary>
        /// The installed files of the current configuration (e.g. Configuration\Norway); the default
        /// folder when the program runs without one or none is installed for it.
        /// </summary>
        public static string CurrentConfigFolder
        {
            get
            {
                var config = ApplicationBase.Instance?.Environment?.CountryCode;
                if (!string.IsNullOrEmpty(config))
                {
                    var folder = Path.Combine(AppConfigurationDirectory.FullName, config);
                    if (Directory.Exists(folder))
                    {
                        return folder;
                    }
                }

                return DefaultConfigFolder;
            }
        }

        /// <summary>
        /// Finds an installed configuration file: in the current configuration first, then in the
        /// default one. The path in the current configuration is given when neither holds it.
        /// </summary>
        public static string FindConfigurationFile(string relativeName)
        {
            var current = Path.Combine(CurrentConfigFolder, relativeName);
            if (File.Exists(current))
            {
                return current;
            }

            var fallback = Path.Combine(DefaultConfigFolder, relativeName);
            return File.Exists(fallback) ? fallback : current;
        }

        /// <summary>
        /// The script that upgrades a model of <paramref name="modelVersion"/> made with the feature catalogue
        /// <paramref name="featureCatalogue"/> accepts: the first one of the Upgrade folder of the current
        /// configuration, then of the default one; null when there is none.
        /// </summary>
        public static UpgradeScript GetUpgradeScript(Version modelVersion, Cyvovo.Core.Model.ModelInfo featureCatalogue)
        {
            foreach (var folder in new[] { CurrentConfigFolder, DefaultConfigFolder }.Distinct().Select(f => Path.Combine(f, "Upgrade")))
            {
                if (!Directory.Exists(folder))
                {
                    continue;
                }

                foreach (var file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                {
                    var script = UpgradeScript.Load(file);
                    if (script.IsFor(modelVersion, featureCatalogue))
                    {
                        return script;
                    }
                }
            }

            return null;
        }

        /// <summary>The program that chooses language and configuration, installed beside the program.</summary>
        public static string ConfigSwitcherExe => Path.Combine(EnvironmentBase.AppPath, "ConfigSwitcher.exe");

        /// <summary>The application configuration: actions, tools, windows and the other sections.</summary>
        public static string ApplicationConfigurationFilename => FindConfigurationFile("Application.xml");

        /// <summary>The layout of the ribbon, its backstage and the status bar.</summary>
        public static string ApplicationLayoutFilename => FindConfigurationFile("ApplicationLayout.xml");

        /// <summary>The list of extensions; the command line may name another file.</summary>
        public static string ExtensionsFilename
        {
            get => s_ExtensionsFilename ?? FindConfigurationFile("Extensions.sxml");
            set => s_ExtensionsFilename = value;
        }

        public static string GeodeticParameterRegistriesFolder => Path.Combine(DefaultConfigFolder, "GeodeticParameterRegistries");

        public static string GeodeticParameterRegistriesCurrentConfigFolder => Path.Combine(CurrentConfigFolder, "GeodeticParameterRegistries");

        public static string ProcessTemplateFolder => Path.Combine(CurrentConfigFolder, "ProcessTemplates");

        /// <summary>The server's configuration, installed with the program.</summary>
        public static string GetServerConfigFile() => FindConfigurationFile("Server.xml");

        /// <summary>The installed conversion rules every configuration uses.</summary>
        public static string GetConversionFolder() => Path.Combine(DefaultConfigFolder, "Conversion");

        /// <summary>The installed conversion rules of the current configuration.</summary>
        public static string GetCurrentConfigConversionRuleFolder() => Path.Combine(CurrentConfigFolder, "Conversion");

        /// <summary>
        /// The conversion rule files (*.xml) the filter lets through, from the folders of its
        /// category, or from the user's folder alone.
        /// </summary>
        public static List<string> GetConversionFiles(ConversionFileFilter filter, bool userFolderOnly)
        {
            return FindConversionFiles(filter, userFolderOnly ? new[] { GetUserConversionFolder() } : filter.Folders(null));
        }

        /// <summary>
        /// The conversion rule files (*.xml) the filter lets through, from the folders of its
        /// category, the project rule folders given included.
        /// </summary>
        public static List<string> GetConversionFiles(ConversionFileFilter filter, IEnumerable<string> projectRuleFolders)
        {
            return FindConversionFiles(filter, filter.Folders(projectRuleFolders));
        }

        /// <summary>
        /// Finds a conversion rule file a task names by its file name alone: in the user's conversion
        /// folder when it was saved from there, else in the project rule folders, then the installed
        /// rules of the current configuration and of the default one. Null when none holds it.
        /// </summary>
        public static string GetConversionFileFullPath(string filename, IEnumerable<string> projectRuleFolders, bool notInUserFolder)
        {
            var folders = notInUserFolder
                ? (projectRuleFolders ?? Enumerable.Empty<string>()).Concat(new[] { GetCurrentConfigConversionRuleFolder(), GetConversionFolder() })
                : new[] { GetUserConversionFolder() };
            var name = Path.GetFileName(filename);
            return folders.Where(f => !string.IsNullOrEmpty(f))
                .Select(f => Path.Combine(f, name))
                .FirstOrDefault(File.Exists);
        }

        /// <summary>The export's name for <see cref="GetConversionFileFullPath"/>.</summary>
        public static string FindConversionFileNameMatch(string filename, IEnumerable<string> projectRuleFolders, bool notInUserFolder) =>
            GetConversionFileFullPath(filename, projectRuleFolders, notInUserFolder);

        private static List<string> FindConversionFiles(ConversionFileFilter filter, IEnumerable<string> folders)
        {
            return folders.Where(Directory.Exists)
                .SelectMany(f => Directory.GetFiles(f, "*.xml").OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Where(f => filter.Matches(new Cyvovo.Novapoint.Core.IO.ConversionFileInfo(f)))
                .ToList();
        }

        /// <summary>The folder below a configuration folder, the user's folder and a project rule folder that holds
        /// the task templates, one sub folder for each task type tag.</summary>
        public const string ProjectRulesTaskTemplatesFolderTag = "TaskTemplates";

        /// <summary>The installed task templates (template definition files, *.Template.xml) of the task type,
        /// those of the current configuration first.</summary>
        public static IEnumerable<TemplateItemInfoBase> GetTaskTemplateInfos(string taskTypeTag) =>
            FindTaskTemplateInfos(taskTypeTag, new[] { CurrentConfigFolder, DefaultConfigFolder }.Distinct(StringComparer.OrdinalIgnoreCase));

        /// <summary>The task templates of the task type that the user saved.</summary>
        public static IEnumerable<TemplateItemInfoBase> GetUserTaskTemplateInfos(string taskTypeTag) =>
            FindTaskTemplateInfos(taskTypeTag, new[] { UserConfigurationFolder });

        /// <summary>The task templates of the task type that the project rule folders hold.</summary>
        public static IEnumerable<TemplateItemInfoBase> GetProjectTaskTemplateInfos(string taskTypeTag, IEnumerable<string> projectRuleFolders) =>
            FindTaskTemplateInfos(taskTypeTag, projectRuleFolders ?? new string[0]);

        private static List<TemplateItemInfoBase> FindTaskTemplateInfos(string taskTypeTag, IEnumerable<string> baseFolders)
        {
            var infos = new List<TemplateItemInfoBase>();
            foreach (var folder in baseFolders.Select(f => Path.Combine(f, ProjectRulesTaskTemplatesFolderTag, taskTypeTag ?? string.Empty)).Where(Directory.Exists))
            {
                foreach (var file in Directory.GetFiles(folder, "*.Template.xml", SearchOption.AllDirectories).OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
                {
                    infos.Add(new TemplateItemInfoBase(new FileInfo(file)) { RelativeName = file.Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) });
                }
            }
            return infos;
        }

        /// <summary>The revision of the program: the version of its assembly.</summary>
        public static string GetNovapointRevision() => AssemblyVersion();

        /// <summary>The release of the program, e.g. "QuadriViewer 24.00"; empty before the configuration is made.</summary>
        public static string GetNovapointReleaseName() =>
            s_Instance == null ? string.Empty : $"{s_Instance.CurrentVersion.Product} {s_Instance.CurrentVersion.Version}";

        /// <summary>The day the program was built, e.g. "2024-05-31".</summary>
        public static string GetNovapointReleaseDate() => ApplicationBase.ApplicationBuildDateTime.ToString("yyyy-MM-dd");

        private static string AssemblyVersion()
        {
            var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return assembly.GetName().Version.ToString();
        }

        /// <summary>The programs the tools start, installed beside the program.</summary>
        public static class ExternalPrograms
        {
            public static string IntersectionExe => Path.Combine(EnvironmentBase.AppPath, "Intersection.exe");
        }

        /// <summary>The feature catalogue folders of the installed configurations, joined by ';'.</summary>
        public static string GetInstalledFeatureCatalogsFolders()
        {
            var folders = new[] { CurrentConfigFolder, DefaultConfigFolder }
                .Distinct()
                .Select(f => Path.Combine(f, "FeatureCatalogs"))
                .Where(Directory.Exists);
            return string.Join(";", folders);
        }

        #endregion

        #region User data

        /// <summary>The name of the folder that holds the program's user data and logs.</summary>
        public static string ConfigurationBaseFolder => s_Instance?.CurrentVersion.ConfigurationFolderName ?? "Quadri";

        string IConfigurationFileManager.ConfigurationBaseFolder => ConfigurationBaseFolder;

        /// <summary>The user's folder of the program.</summary>
        public static string UserConfigurationFolder => Path.Combine(EnvironmentBase.UserDataPath, ConfigurationBaseFolder);

        public static string TempFolder => Path.Combine(EnvironmentBase.TempPath, ConfigurationBaseFolder);

        public static string ProcessTemplateUserFolder => Path.Combine(UserConfigurationFolder, "ProcessTemplates");

        public static string GetFeatureCatalogCacheFolder() => Path.Combine(UserConfigurationFolder, "FeatureCatalogCache");

        public static string GetUserVdfFolder() => Path.Combine(UserConfigurationFolder, "VDF");

        /// <summary>The user's own conversion rules.</summary>
        public static string GetUserConversionFolder() => Path.Combine(UserConfigurationFolder, "Conversion");

        /// <summary>Where a drawing rule theme the user saves is written, named after its alias.</summary>
        public static string GetThemeFileNameAndPathUserSave(string alias) => Path.Combine(UserConfigurationFolder, "DrawingRules", "Themes", alias + ".xml");

        /// <summary>
        /// The theme file a drawing rule of a kind names by its alias: the project's rule folders first, then the kind's
        /// and the common theme folders of the user's, the current and the default configuration; null when none holds it.
        /// </summary>
        public static string FindDrawingRuleThemeFile(DrawingRuleType drawingRuleType, string alias, List<string> projectRuleFolders)
        {
            var candidates = new List<string>();
            foreach (string folder in projectRuleFolders ?? new List<string>())
            {
                candidates.Add(Path.Combine(folder, "Themes", alias + ".xml"));
            }
            foreach (string root in new[] { UserConfigurationFolder, CurrentConfigFolder, DefaultConfigFolder })
            {
                candidates.Add(Path.Combine(root, "DrawingRules", drawingRuleType.ToString(), "Themes", alias + ".xml"));
                candidates.Add(Path.Combine(root, "DrawingRules", "Themes", alias + ".xml"));
            }
            return candidates.FirstOrDefault(File.Exists);
        }

        /// <summary>
        /// The drawing rules of a kind: the files of the "DrawingRules\&lt;kind&gt;" folders of the user's, the current
        /// and the default configuration, one of a name (the user's before the configuration's).
        /// </summary>
        /// <param name="drawingRuleType">The kind.</param>
        /// <param name="subFolder">Only those of this sub folder of the kind's folders; null for all.</param>
        /// <param name="includeUserRules">Whether the user's own drawing rules are among them.</param>
        public static List<DrawingRuleItem> GetAllDrawingRules(DrawingRuleType drawingRuleType, string subFolder = null, bool includeUserRules = true)
        {
            var roots = new List<string>();
            if (includeUserRules)
            {
                roots.Add(Path.Combine(UserConfigurationFolder, "DrawingRules", drawingRuleType.ToString()));
            }
            roots.Add(Path.Combine(CurrentConfigFolder, "DrawingRules", drawingRuleType.ToString()));
            roots.Add(Path.Combine(DefaultConfigFolder, "DrawingRules", drawingRuleType.ToString()));

            var rules = new List<DrawingRuleItem>();
            foreach (string root in roots.Distinct(StringComparer.OrdinalIgnoreCase))
            {
                string folder = subFolder == null ? root : Path.Combine(root, subFolder);
                if (!Directory.Exists(folder))
                {
                    continue;
                }
                foreach (string file in Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories))
                {
                    var rule = new DrawingRuleItem(new FileInfo(file), root, DrawingRuleItemType.DrawingRule);
                    if (!rules.Any(other => string.Equals(other.RelativeDisplayName, rule.RelativeDisplayName, StringComparison.OrdinalIgnoreCase)))
                    {
                        rules.Add(rule);
                    }
                }
            }
            return rules;
        }

        /// <summary>
        /// The drawing rule of a kind of this name (with its sub folder, e.g. "Road\Plan", or its file's name); null
        /// when there is none.
        /// </summary>
        public static DrawingRuleItem FindDrawingRule(DrawingRuleType drawingRuleType, string name)
        {
            return GetAllDrawingRules(drawingRuleType).FirstOrDefault(rule =>
                string.Equals(rule.RelativeDisplayName, name, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(rule.FileName.Name, name, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(rule.DisplayName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The drawing rule of a kind of this name, the rules of the project's rule folders before the configuration's;
        /// when there is none of the name, the first rule of the kind; null when the kind has none.
        /// </summary>
        public static DrawingRuleItem FindOrFirstDrawingRule(DrawingRuleType drawingRuleType, string name, List<string> projectRuleFolders = null)
        {
            var rules = new List<DrawingRuleItem>();
            foreach (string folder in (projectRuleFolders ?? new List<string>()).Where(Directory.Exists))
            {
                rules.AddRange(Directory.GetFiles(folder, "*.xml").Select(file => new DrawingRuleItem(new FileInfo(file), folder, DrawingRuleItemType.DrawingRule)));
            }
            rules.AddRange(GetAllDrawingRules(drawingRuleType));
            return rules.FirstOrDefault(rule => !string.IsNullOrEmpty(name) && (
                       string.Equals(rule.RelativeDisplayName, name, StringComparison.OrdinalIgnoreCase) ||
                       string.Equals(rule.FileName.Name, name, StringComparison.OrdinalIgnoreCase) ||
                       string.Equals(rule.DisplayName, name, StringComparison.OrdinalIgnoreCase)))
                   ?? rules.FirstOrDefault();
        }

        public override string SettingsFilename => Path.Combine(UserConfigurationFolder, "UserSettings.xml");

        public override string LayoutFilename => Path.Combine(UserConfigurationFolder, "Layout.xml");

        public override string UserLayoutDevExViewsFilename => Path.Combine(UserConfigurationFolder, "LayoutDevExViews.xml");

        public override string ApplicationLogPath => Path.Combine(UserConfigurationFolder, "Logs");

        public override string DtdFolder => Path.Combine(DefaultConfigFolder, "Dtd");

        /// <summary>The installed configuration file of an extension.</summary>
        public override string GetExtensionFilename(string config) => FindConfigurationFile(Path.Combine("Extensions", config));

        /// <summary>The layout of an extension: the user's copy when there is one, else the installed file.</summary>
        public override string GetExtensionLayoutFilename(string name, string filename)
        {
            var layout = Path.GetFileNameWithoutExtension(filename) + ".Layout" + Path.GetExtension(filename);
            var user = Path.Combine(UserConfigurationFolder, "Extensions", name ?? string.Empty, layout);
            return File.Exists(user) ? user : FindConfigurationFile(Path.Combine("Extensions", layout));
        }

        public void RegisterFileHandler(ConfigurationBase configuration)
        {
            if (configuration == null)
            {
                return;
            }

            configuration.CopyingFilesToUserData += CopyConfigurationFiles;
            configuration.DeletingUserDataFiles += DeleteConfigurationFiles;
        }

        public void UnregisterFileHandler(ConfigurationBase configuration)
        {
            if (configuration == null)
            {
                return;
            }

            configuration.CopyingFilesToUserData -= CopyConfigurationFiles;
            configuration.DeletingUserDataFiles -= DeleteConfigurationFiles;
        }

        /// <summary>Copies the installed user data files the user has no copy of yet.</summary>
        private static void CopyConfigurationFiles(object sender, EventArgs e)
        {
            Directory.CreateDirectory(UserConfigurationFolder);
            foreach (var name in UserDataFiles)
            {
                var source = FindConfigurationFile(name);
                var target = Path.Combine(UserConfigurationFolder, name);
                if (File.Exists(source) && !File.Exists(target))
                {
                    File.Copy(source, target);
                    m_Log.DebugFormat("Copied '{0}' to '{1}'", source, target);
                }
            }
        }

        /// <summary>Deletes the user's copies, so the installed files are used again.</summary>
        private static void DeleteConfigurationFiles(object sender, EventArgs e)
        {
            foreach (var name in UserDataFiles)
            {
                var target = Path.Combine(UserConfigurationFolder, name);
                if (File.Exists(target))
                {
                    File.Delete(target);
                    m_Log.DebugFormat("Deleted '{0}'", target);
                }
            }
        }

        #endregion

        #region Application settings (the program's .config)

        /// <summary>Empties the model database when a model is loaded (a user setting, chosen in the options).</summary>
        public static bool PurgeQuadriDatabaseOnLoad
        {
            get { return Settings.Default.PurgeQuadriDatabaseOnLoad; }
            set { Settings.Default.PurgeQuadriDatabaseOnLoad = value; }
        }

        /// <summary>Checks heights when a transaction is shared (appSetting TransactionCheckHeights).</summary>
        public static bool TransactionCheckHeights => GetAppSetting("TransactionCheckHeights", false);

        /// <summary>A download folder path longer than this is warned about (appSetting DownloadPathWarnLength).</summary>
        public static int DownloadFromServerDefaultDownloadPathWarnLength => GetAppSetting("DownloadPathWarnLength", 100);

        private static T GetAppSetting<T>(string key, T defaultValue)
        {
            var text = ConfigurationManager.AppSettings[key];
            if (string.IsNullOrEmpty(text))
            {
                return defaultValue;
            }

            try
            {
                return (T)Convert.ChangeType(text, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException)
            {
                m_Log.Warn($"App setting '{key}' = '{text}' is no {typeof(T).Name}; {defaultValue} is used.");
                return defaultValue;
            }
        }

        #endregion

        #region User settings

        /// <summary>0: no proxy, 1: the system's proxy, 2: the proxy given by name and port.</summary>
        public static int ProxySetting
        {
            get => Settings.Default.ProxySetting;
            set => Save(() => Settings.Default.ProxySetting = value);
        }

        public static string ProxyName
        {
            get => Settings.Default.ProxyName;
            set => Save(() => Settings.Default.ProxyName = value);
        }

        public static int ProxyPort
        {
            get => Settings.Default.ProxyPort;
            set => Save(() => Settings.Default.ProxyPort = value);
        }

        public static bool ProxyUseAuthentication
        {
            get => Settings.Default.ProxyUseAuthentication;
            set => Save(() => Settings.Default.ProxyUseAuthentication = value);
        }

        public static string ProxyUsername
        {
            get => Settings.Default.ProxyUsername;
            set => Save(() => Settings.Default.ProxyUsername = value);
        }

        public static string ProxyPassword
        {
            get => Settings.Default.ProxyPassword;
            set => Save(() => Settings.Default.ProxyPassword = value);
        }

        /// <summary>Makes every web request of the program go through the proxy the user chose.</summary>
        public static void ApplyGlobalWebProxy()
        {
            switch (ProxySetting)
            {
                case 0:
                    WebRequest.DefaultWebProxy = null;
                    break;
                case 2:
                    var proxy = new WebProxy(ProxyName, ProxyPort);
                    if (ProxyUseAuthentication)
                    {
                        proxy.Credentials = new NetworkCredential(ProxyUsername, ProxyPassword);
                    }
                    WebRequest.DefaultWebProxy = proxy;
                    break;
                default:
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                    break;
            }
        }

        /// <summary>Downloaded worksets older than this many days are offered for clean-up.</summary>
        public static int LookForWorksetsOlderThan
        {
            get => Settings.Default.LookForWorksetsOlderThan;
            set => Save(() => Settings.Default.LookForWorksetsOlderThan = value);
        }

        /// <summary>The user is warned when less than this many MB are free for downloads.</summary>
        public static int AvailableFreeSpaceThresholdLevel
        {
            get => Settings.Default.AvailableFreeSpaceThresholdLevel;
            set => Save(() => Settings.Default.AvailableFreeSpaceThresholdLevel = value);
        }

        public static bool LeftHandTraffic
        {
            get => Settings.Default.LeftHandTraffic;
            set => Save(() => Settings.Default.LeftHandTraffic = value);
        }

        /// <summary>Worksets downloaded from a server go here unless the user chose another folder.</summary>
        public static string DownloadFromServerDefaultDownloadPath =>
            Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), ConfigurationBaseFolder, "Worksets");

        /// <summary>Binders downloaded from a server go here unless the user chose another folder.</summary>
        public static string DownloadFromServerDefaultBinderPath =>
            Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), ConfigurationBaseFolder, "Binders");

        /// <summary>
        /// True when the download folder is set in the registry (value "Download Path" under
        /// Software\company\product of the current user); the user cannot change it then.
        /// </summary>
        public static bool IsDownloadPathFromRegistry => !string.IsNullOrEmpty(GetRegistryDownloadPath());

        /// <summary>
        /// The folder worksets are downloaded to: the registry's, else the user's choice, else the
        /// default.
        /// </summary>
        public static string DownloadFromServerCustomDownloadPath
        {
            get
            {
                var fromRegistry = GetRegistryDownloadPath();
                if (!string.IsNullOrEmpty(fromRegistry))
                {
                    return fromRegistry;
                }

                var custom = Settings.Default.DownloadFromServerCustomDownloadPath;
                return string.IsNullOrEmpty(custom) ? DownloadFromServerDefaultDownloadPath : custom;
            }
            set => Save(() => Settings.Default.DownloadFromServerCustomDownloadPath = value);
        }

        /// <summary>Sets the download folder after the worksets were moved to it.</summary>
        public static void ResetCustomDownloadPath(string newPath)
        {
            m_Log.InfoFormat("Download folder changed from '{0}' to '{1}'", DownloadFromServerCustomDownloadPath, newPath);
            DownloadFromServerCustomDownloadPath = newPath;
        }

        public static string DownloadFromServerCustomBinderPath
        {
            get
            {
                var custom = Settings.Default.DownloadFromServerCustomBinderPath;
                return string.IsNullOrEmpty(custom) ? DownloadFromServerDefaultBinderPath : custom;
            }
            set => Save(() => Settings.Default.DownloadFromServerCustomBinderPath = value);
        }

        private static string GetRegistryDownloadPath()
        {
            if (s_Instance == null)
            {
                return null;
            }

            var version = s_Instance.CurrentVersion;
            using (var key = Registry.CurrentUser.OpenSubKey($@"Software\{version.Company}\{version.Product}", false))
            {
                return key?.GetValue("Download Path") as string;
            }
        }

        private static void Save(Action change)
        {
            change();
            Settings.Default.Save();
        }

        #endregion
    }
}
