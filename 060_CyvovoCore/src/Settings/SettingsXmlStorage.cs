using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.Settings
{
    /// <summary>
    /// The user's settings in one XML file (the configuration's settings file): per category (the
    /// settings class) the serialized value of each setting, and the program version that wrote
    /// the file. A file written by another version is that version's settings, which
    /// <see cref="GetStorageForPreviousVersion"/> gives for the upgrade.
    /// </summary>
    public class SettingsXmlStorage
    {
        private const string RootElement = "Settings";
        private const string CategoryElement = "Category";
        private const string SettingElement = "Setting";
        private const string NameAttribute = "Name";
        private const string VersionAttribute = "Version";

        private static SettingsXmlStorage m_Instance;
        private static readonly object m_Lock = new object();

        private readonly string m_FileName;
        private readonly Dictionary<string, Dictionary<string, string>> m_Categories = new Dictionary<string, Dictionary<string, string>>();
        private string m_Version;

        private SettingsXmlStorage(string fileName)
        {
            m_FileName = fileName;
            Load();
        }

        /// <summary>
        /// The settings of the running program, read from the file on first use.
        /// </summary>
        public static SettingsXmlStorage Instance()
        {
            lock (m_Lock)
            {
                return m_Instance ?? (m_Instance = new SettingsXmlStorage(ApplicationBase.Instance?.Configuration?.SettingsFilename));
            }
        }

        /// <summary>
        /// Forgets the settings read, so the next <see cref="Instance"/> reads the file again.
        /// </summary>
        public void ReLoad()
        {
            lock (m_Lock)
            {
                m_Instance = null;
            }
        }

        /// <summary>
        /// The settings file as written by another version of the program, or null when the file
        /// is missing or was written by this version.
        /// </summary>
        public static SettingsXmlStorage GetStorageForPreviousVersion()
        {
            SettingsXmlStorage storage = Instance();
            if (storage.m_Version == null || storage.m_Version == CurrentVersion)
            {
                return null;
            }
            return new SettingsXmlStorage(storage.m_FileName);
        }

        /// <summary>
        /// The values of the settings of a category; a setting not stored keeps its default.
        /// </summary>
        public SettingsPropertyValueCollection GetPropertyValues(SettingsPropertyCollection properties, string categoryName)
        {
            var values = new SettingsPropertyValueCollection();
            Dictionary<string, string> category;
            m_Categories.TryGetValue(categoryName ?? string.Empty, out category);
            foreach (SettingsProperty property in properties)
            {
                var value = new SettingsPropertyValue(property);
                string serialized;
                // An empty text is no value: the setting keeps its default (Mono hands a setting never read
                // to the save as an empty text).
                if (category != null && category.TryGetValue(property.Name, out serialized) && !string.IsNullOrEmpty(serialized))
                {
                    value.SerializedValue = serialized;
                }
                value.IsDirty = false;
                values.Add(value);
            }
            return values;
        }

        /// <summary>
        /// Stores the values of the settings of a category (written by <see cref="Save"/>).
        /// </summary>
        public void SetPropertyValues(SettingsPropertyValueCollection values, string categoryName)
        {
            Dictionary<string, string> category;
            string key = categoryName ?? string.Empty;
            if (!m_Categories.TryGetValue(key, out category))
            {
                category = new Dictionary<string, string>();
                m_Categories.Add(key, category);
            }
            foreach (SettingsPropertyValue value in values)
            {
                // A setting not changed is as it was loaded: the store keeps it (Mono turns a never-read value into an
                // empty text once its SerializedValue is read).
                if (!value.IsDirty)
                    continue;
                object serialized = value.SerializedValue;
                category[value.Name] = serialized as string ?? (serialized is byte[] bytes ? Convert.ToBase64String(bytes) : null);
                value.IsDirty = false;
            }
        }

        /// <summary>
        /// Writes the settings to the file, stamped with this program's version.
        /// </summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(m_FileName))
            {
                return;
            }
            string folder = Path.GetDirectoryName(m_FileName);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            using (XmlWriter writer = XmlWriter.Create(m_FileName, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement(RootElement);
                writer.WriteAttributeString(VersionAttribute, CurrentVersion);
                foreach (KeyValuePair<string, Dictionary<string, string>> category in m_Categories)
                {
                    writer.WriteStartElement(CategoryElement);
                    writer.WriteAttributeString(NameAttribute, category.Key);
                    foreach (KeyValuePair<string, string> setting in category.Value)
                    {
                        if (setting.Value == null)
                        {
                            continue;
                        }
                        writer.WriteStartElement(SettingElement);
                        writer.WriteAttributeString(NameAttribute, setting.Key);
                        writer.WriteString(setting.Value);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            m_Version = CurrentVersion;
        }

        private void Load()
        {
            if (string.IsNullOrEmpty(m_FileName) || !File.Exists(m_FileName))
            {
                return;
            }
            var document = new XmlDocument { XmlResolver = null };
            try
            {
                document.Load(m_FileName);
            }
            catch (XmlException e)
            {
                m_Log.Error("Settings file '" + m_FileName + "' is no valid XML; the defaults are used", e);
                return;
            }
            m_Version = document.DocumentElement?.GetAttribute(VersionAttribute);
            foreach (XmlElement categoryNode in document.DocumentElement.SelectNodes(CategoryElement))
            {
                var category = new Dictionary<string, string>();
                foreach (XmlElement settingNode in categoryNode.SelectNodes(SettingElement))
                {
                    category[settingNode.GetAttribute(NameAttribute)] = settingNode.InnerText;
                }
                m_Categories[categoryNode.GetAttribute(NameAttribute)] = category;
            }
        }

        private static string CurrentVersion
        {
            get { return System.Windows.Forms.Application.ProductVersion; }
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
