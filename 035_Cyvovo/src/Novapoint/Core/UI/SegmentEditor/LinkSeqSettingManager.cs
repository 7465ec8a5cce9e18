/*
 * Keeps the process-wide set of segment editor settings: user settings read from and saved to
 * Configuration.xml in the user's documents folder, and predefined settings read from the
 * application's configuration folder. The singleton's constructor loads the user file first, then
 * the country-specific or default predefined file, then an extension file of feature display
 * exceptions. A name that is already loaded is skipped, so a user setting hides a predefined one
 * of the same name. AddNewSetting, ChangeName and the CurrentSetting setter rewrite the user file
 * at once, and only user settings are written.
 */
namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    using Cyvovo.Novapoint.Core.UI.SegmentEditor;
    using Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;

    internal class LinkSeqSettingManager
    {
        // Fields
        private Dictionary<string, EditorSettings> m_settings = new Dictionary<string, EditorSettings>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, EditorSettings> m_predefinedSettings = new Dictionary<string, EditorSettings>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Starts as a default instance rather than null, so during loading it is replaced only by
        /// a setting whose name matches a saved current name.
        /// </summary>
        private EditorSettings m_current = EditorSettings.Default();
        private bool m_showSLRS = false;
        private bool m_showPositionAsMeter = true;
        /// <summary>
        /// Created when the type is first used; construction reads the configuration files, so the
        /// first access to Instance does file I/O.
        /// </summary>
        private static LinkSeqSettingManager m_ins = new LinkSeqSettingManager();

        // Methods
        private LinkSeqSettingManager()
        {
            this.Load();
        }

        public EditorSettings AddNewSetting(string name, QuadriSelection selection, bool setAsCurrent, string modelInfoStandard, string tagInfo)
        {
            // Only user settings are checked, so a name that exists only among predefined settings
            // is accepted here.
            if (this.m_settings.ContainsKey(name))
            {
                return null;
            }
            EditorSettings item = new EditorSettings();
            item.Name = name;
            item.IsPredefinedSetting = false;
            item.ModelInfoStandard = modelInfoStandard;
            item.TaskTagInfo = tagInfo;
            item.Load(selection);
            this.m_settings.Add(name, item);
            if (setAsCurrent)
            {
                this.CurrentSetting = item;
            }
            // With setAsCurrent the CurrentSetting setter has already written the file once before
            // this save.
            this.Save();
            return item;
        }

        public bool ChangeName(EditorSettings setting, string newName)
        {
            if (string.IsNullOrWhiteSpace(newName))
            {
                return false;
            }
            // Names equal ignoring case count as unchanged, so a rename that only changes letter
            // case returns true and keeps the old spelling.
            if (string.Compare(setting.Name, newName, true) == 0)
            {
                return true;
            }
            // The old key is removed before the clash check so the setting does not collide with
            // itself; on a clash it is put back under its old name and nothing is saved.
            this.m_settings.Remove(setting.Name);
            if (this.m_settings.ContainsKey(newName))
            {
                this.m_settings.Add(setting.Name, setting);
                return false;
            }
            setting.Name = newName;
            this.m_settings.Add(setting.Name, setting);
            this.Save();
            return true;
        }

        public bool IsCurrent(EditorSettings setting)
        {
            // Names are compared with ==, which is case-sensitive, unlike the dictionary keys.
            return ((this.m_current != null) && (this.m_current.Name == setting.Name));
        }

        private void Load()
        {
            string currentSettingName = null;

            // read from the user's documents folder
            Assembly entryApp = Assembly.GetEntryAssembly();
            string appName = entryApp.GetName().Name;
            {
                string localFileName = "Configuration.xml";
                string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Resolves to Documents\<entry assembly name>\SegmentEditor\Configuration.xml, the
                // same file Save writes.
                string featureConfigFile = Path.Combine(appDataFolder, appName, "SegmentEditor", localFileName);
                if (File.Exists(featureConfigFile))
                {
                    // Only this file's currentSetting attribute is kept; the names returned by the
                    // later loads are discarded.
                    currentSettingName = this.Load(featureConfigFile);
                }
            }

            // get from config folder
            {
                // read from {AppPath}\Configuration\{Country}\SegmentEditor
                string countryCode = Cyvovo.Core.Application.ApplicationBase.Instance.Environment.CountryCode;
                string configFileName = Path.Combine(Cyvovo.Core.Application.EnvironmentBase.AppPath, "Configuration", countryCode, "SegmentEditor", "NetworkElementSegmentEditorConfig.xml");
                if (File.Exists(configFileName))
                {
                    // The country folder wins, and the Default folder is read only when the
                    // country file is missing, so at most one predefined file is loaded.
                    this.Load(configFileName, true);
                }
                else
                {
                    // read from {AppPath}\Configuration\Default\SegmentEditor
                    configFileName = Path.Combine(Cyvovo.Core.Application.EnvironmentBase.AppPath, "Configuration", "Default", "SegmentEditor", "NetworkElementSegmentEditorConfig.xml");
                    if (File.Exists(configFileName))
                    {
                        this.Load(configFileName, true);
                    }
                }
            }

            //Load extension Exception Config
            string exceptionConfigFile = Path.Combine(Cyvovo.Core.Application.EnvironmentBase.AppPath, "Extensions", "NvdbNetworkEditor", "ExceptionFeatureConfig.xml");
            if (File.Exists(exceptionConfigFile))
            {
                // Loaded as non-predefined, so any Settings it holds join the user settings, and
                // its Exceptions apply to the user settings loaded so far.
                this.Load(exceptionConfigFile);
            }

            // Matches the saved name ignoring case, unlike LoadSetting's exact comparison. The
            // search stops at the first matching user setting before any predefined one is tried.
            foreach (KeyValuePair<string, EditorSettings> pair in this.m_settings)
            {
                if ((this.m_current == null) || (string.Compare(pair.Value.Name, currentSettingName, true) == 0))
                {
                    this.m_current = pair.Value;
                    return;
                }
            }

            foreach (KeyValuePair<string, EditorSettings> pair2 in this.m_predefinedSettings)
            {
                if ((this.m_current == null) || (string.Compare(pair2.Value.Name, currentSettingName, true) == 0))
                {
                    this.m_current = pair2.Value;
                    return;
                }
            }
        }

        private string Load(string cfgFile, bool isPredefinedSetting = false)
        {
            string currentName = null;
            // Any failure, such as an unreadable or malformed file, is logged and swallowed;
            // settings added before the failure stay loaded.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(cfgFile);

                if (doc.DocumentElement == null)
                    return currentName;

                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    XmlElement elem = node as XmlElement;
                    if (elem == null)
                        continue;

                    // With several Settings elements, the returned name is that of the last one.
                    if (node.LocalName == "Settings")
                    {
                        currentName = this.LoadSetting(elem, isPredefinedSetting);
                    }
                    if (node.LocalName == "Exceptions")
                    {
                        LoadExceptionSetting(elem);
                    }
                }
            }
            catch (Exception ex)
            {
                log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().Name);
                logger.Error(ex.Message, ex);
            }

            return currentName;
        }
        public void Save()
        {
            #region -- create cfg document
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf - 8\"?><"
                + "SegmentEditor" + "></"
                + "SegmentEditor" + ">");
            XmlElement root = doc.DocumentElement;

            XmlElement settingsNode = doc.CreateElement("Settings");
            root.AppendChild(settingsNode);
            if (this.m_current != null)
                settingsNode.SetAttribute("currentSetting", m_current.Name);

            foreach (KeyValuePair<string, EditorSettings> pair in m_settings)
            {
                // Predefined settings are loaded again from the application's files, so they are
                // not copied into the user file.
                if (pair.Value.IsPredefinedSetting) continue;

                XmlElement setting = doc.CreateElement("Setting");
                settingsNode.AppendChild(setting);
                pair.Value.Save(setting, doc);
            }
            #endregion

            #region -- get config file path
            Assembly entryApp = Assembly.GetEntryAssembly();
            string appName = entryApp.GetName().Name;

            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string featureDisplayFolder = Path.Combine(appDataFolder, appName, "SegmentEditor");
            // The folder is created on demand, so the first save works on a fresh profile.
            if (!Directory.Exists(featureDisplayFolder))
                Directory.CreateDirectory(featureDisplayFolder);

            featureDisplayFolder = Path.Combine(featureDisplayFolder, "Configuration.xml");
            string resultPath = featureDisplayFolder;
            #endregion

            #region -- save to file
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;

            // XmlWriter.Create replaces any existing file at this path, so the file always holds
            // the full current state.
            using (XmlWriter writer = XmlWriter.Create(resultPath, xmlSettings))
            {
                doc.Save(writer);
            }
            #endregion
        }

        private string LoadSetting(XmlElement settingsNode, bool isPredefinedSetting = false)
        {
            string currentName = settingsNode.GetAttribute("currentSetting");
            foreach (XmlNode node in settingsNode.ChildNodes)
            {
                XmlElement elem = node as XmlElement;
                if (elem == null)
                    continue;

                EditorSettings setting = new EditorSettings();
                setting.IsPredefinedSetting = isPredefinedSetting;

                setting.Load(elem);

                // Skipped when the name exists in either map; with the load order, the first file
                // that defines a name wins.
                if (m_settings.ContainsKey(setting.Name) || m_predefinedSettings.ContainsKey(setting.Name))
                {
                    continue;
                }
                if (isPredefinedSetting)
                    m_predefinedSettings.Add(setting.Name, setting);
                else
                    m_settings.Add(setting.Name, setting);

                // Exact, case-sensitive match against this file's currentSetting attribute.
                if (this.m_current == null || currentName == setting.Name)
                    this.m_current = setting;
            }

            return currentName;
        }

        private void LoadExceptionSetting(XmlElement settingsNode)
        {
            foreach (XmlNode node in settingsNode.ChildNodes)
            {
                XmlElement elem = node as XmlElement;
                if (elem == null)
                    continue;

                // Every child of Exceptions is applied to every user setting; predefined settings
                // are not touched.
                foreach (KeyValuePair<string, EditorSettings> pair in m_settings)
                {
                    pair.Value.LoadFeatureDisplaySettings(elem);
                }
            }
        }

        public bool RemoveSetting(EditorSettings setting)
        {
            // The current setting cannot be removed, and a successful removal reaches the file
            // only on the next Save.
            if (this.IsCurrent(setting))
            {
                return false;
            }
            return this.m_settings.Remove(setting.Name);
        }

        // Properties
        public static LinkSeqSettingManager Instance
        {
            get
            {
                return m_ins;
            }
        }

        public Dictionary<string, EditorSettings> Settings
        {
            get
            {
                return this.m_settings;
            }
        }
        public Dictionary<string, EditorSettings> PredefinedSettings
        {
            get
            {
                return this.m_predefinedSettings;
            }
        }

        public EditorSettings CurrentSetting
        {
            get
            {
                // Falls back to a new default when null, so callers never get null; that default
                // is not added to either map.
                if (m_current == null)
                    m_current = EditorSettings.Default();

                return m_current;
            }
            set
            {
                // Assigning saves the user file immediately, so each switch costs a file write.
                m_current = value;
                Save();
            }
        }


        public bool ShowSLRS
        {
            get
            {
                // SLRSManager.IsSLRSEnabled returns true, so the stored flag is what comes back;
                // neither this flag nor ShowPositionAsMeter is written by Save.
                if (!SLRSManager.IsSLRSEnabled)
                    return false;

                return m_showSLRS;
            }
            set
            {
                m_showSLRS = value;
            }
        }

        public bool ShowPositionAsMeter
        {
            get
            {
                return m_showPositionAsMeter;
            }
            set
            {
                this.m_showPositionAsMeter = value;
            }
        }
    }
}
