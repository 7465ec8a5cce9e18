/*
 * Holds the named feature editor settings in one shared instance, filled by Load at construction
 * and written by Save to FeatureEditorConfig.xml under the user's Personal folder. Load reads the
 * user file when it exists and falls back to the default file under the application path; Save
 * always writes to the user location. The dictionary matches names case-insensitively. Adding or
 * renaming a setting, and assigning CurrentSetting, save at once.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.IO;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    public class FeatureEditorSettingManager
    {
        FeatureEditorSettings m_current;
        Dictionary<String, FeatureEditorSettings> m_settings = new Dictionary<String, FeatureEditorSettings>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// The shared instance is created on first use of the class, and its constructor runs Load.
        /// </summary>
        public static FeatureEditorSettingManager Ins = new FeatureEditorSettingManager();
        protected FeatureEditorSettingManager()
        {
            Load();
        }


        public Dictionary<String, FeatureEditorSettings> Settings
        {
            get { return this.m_settings; }
        }


        /// <summary>
        /// When nothing has been loaded, the getter makes a setting flagged IsDefault that is
        /// neither added to Settings nor saved.
        /// </summary>
        public FeatureEditorSettings CurrentSetting
        {
            get
            {
                if (m_current == null)
                {
                    m_current = new FeatureEditorSettings();
                    m_current.IsDefault = true;
                }
                return m_current;
            }
            set
            {
                m_current = value;
                Save();
            }
        }

        /// <summary>
        /// Compares names with ==, which is case-sensitive unlike the dictionary; setting must not
        /// be null.
        /// </summary>
        public bool IsCurrent(FeatureEditorSettings setting)
        {
            return m_current != null && m_current.Name == setting.Name;
        }

        #region load save
        /// <summary>
        /// Looks in Personal/&lt;entry assembly name&gt;/SegmentEditor first, and reads only one
        /// file.
        /// </summary>
        void Load() 
        {
            Assembly ass = Assembly.GetEntryAssembly();
            String appName = ass.GetName().Name;

            String appPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), appName, "SegmentEditor", "FeatureEditorConfig.xml");
            if (File.Exists(appPath))
            {
                Load(appPath);
            }
            else
            {
                appPath = System.IO.Path.Combine( EnvironmentBase.AppPath, "Configuration", "Default", "SegmentEditor", "FeatureEditorConfig.xml");
                if (File.Exists(appPath))
                    Load(appPath);
            }
        }

        /// <summary>
        /// Errors are logged rather than thrown, and settings read before the failure remain
        /// loaded.
        /// </summary>
        void Load(String cfgFile)
        {
            try
            {
                XmlDocument doc = new XmlDocument();

                log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().Name).InfoFormat("Loading {0}", cfgFile);
                doc.Load(cfgFile);

                if (doc.DocumentElement == null)
                    return;

                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    XmlElement element = node as XmlElement;
                    if (element == null)
                    {
                        continue;
                    }

                    // Only root children named Settings are read.
                    if (node.LocalName == "Settings")
                    {
                        LoadSetting(element);
                    }
                }
            }
            catch (Exception ex)
            {
                log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().Name).Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Writes a FeatureEditor root with one Settings element that carries the current name and
        /// one Setting child per entry. It creates the folders as needed and replaces any existing
        /// file.
        /// </summary>
        public void Save()
        {
            XmlDocument doc = new XmlDocument();

            doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf - 8\"?><FeatureEditor></FeatureEditor>");

            XmlElement root = doc.DocumentElement ;

            XmlElement ele = doc.CreateElement("Settings");
            root.AppendChild(ele);

            if (m_current != null)
                ele.SetAttribute("currentSetting", m_current.Name);

            foreach (var pair in m_settings)
            {
                XmlElement settingEle = doc.CreateElement("Setting");
                ele.AppendChild(settingEle);
                pair.Value.Save(settingEle, doc);
            }


            Assembly ass = Assembly.GetEntryAssembly();
            String appName = ass.GetName().Name;

            String appPath = System.IO.Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.Personal),  appName);
            if (!Directory.Exists(appPath))
                Directory.CreateDirectory(appPath);

            appPath = System.IO.Path.Combine(appPath, "SegmentEditor");
            if (!Directory.Exists(appPath))
                Directory.CreateDirectory(appPath);

            appPath = System.IO.Path.Combine(appPath, "FeatureEditorConfig.xml");

            using (XmlWriter writer = XmlWriter.Create(appPath, new XmlWriterSettings { Indent = true }))
            {
                doc.Save(writer);
            }
        }

        /// <summary>
        /// For duplicate names the first entry wins. m_current takes the first loaded setting and
        /// is then replaced by a setting whose name equals currentSetting exactly. Example:
        /// currentSetting "B" with children A and B gives A, then B.
        /// </summary>
        void LoadSetting(XmlElement settingsNode)
        {
            String currentName = settingsNode.GetAttribute("currentSetting");
            foreach (XmlNode node in settingsNode.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                {
                    continue;
                }

                FeatureEditorSettings setting = new FeatureEditorSettings();
                setting.Load(element);

                if (m_settings.ContainsKey(setting.Name))
                {
                    continue;
                }

                m_settings.Add(setting.Name, setting);

                if (m_current == null || currentName == setting.Name)
                    m_current = setting;
            }
        }
        #endregion

        /// <summary>
        /// Returns null when the name is already taken, ignoring case. With setAsCurrent, Save runs
        /// through the setter and again below.
        /// </summary>
        public FeatureEditorSettings AddNewSetting(String name, bool setAsCurrent, string modelInfoStandard, string tagInfo)
        {
            if (m_settings.ContainsKey(name))
                return null;

            FeatureEditorSettings newSetting = new FeatureEditorSettings();
            newSetting.Name = name;
            newSetting.ModelInfoStandard = modelInfoStandard;
            newSetting.TaskTagInfo = tagInfo;
            m_settings.Add(name, newSetting);

            if (setAsCurrent)
                CurrentSetting = newSetting;

            Save();
            return newSetting;
        }

        /// <summary>
        /// A new name that differs only in case returns true and leaves the name unchanged. The old
        /// key is removed before the check so the setting does not clash with itself; on a clash it
        /// is put back under its old name.
        /// </summary>
        public bool ChangeName(FeatureEditorSettings setting, String newName)
        {
            if (String.IsNullOrWhiteSpace(newName))
                return false;

            if (String.Compare(setting.Name, newName, true) == 0)
                return true;


            m_settings.Remove(setting.Name);
            if (m_settings.ContainsKey(newName))
            {
                m_settings.Add(setting.Name, setting);
                return false;
            }
            else
            {
                setting.Name = newName;
                m_settings.Add(setting.Name, setting);
                Save();
                return true;
            }
        }

        /// <summary>
        /// The current setting cannot be removed, and this method does not call Save.
        /// </summary>
        public bool RemoveSetting(FeatureEditorSettings setting)
        {
            if (IsCurrent(setting))
                return false;

            return m_settings.Remove(setting.Name);
        }
    }
}
