using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.Application.Configuration
{
    /// <summary>
    /// Reads extension files: the root element (Extension) names the extension class (ClassID),
    /// its name (Name) and its icon (Icon, a resource reference); its sections are read like those
    /// of the application configuration when the extension is loaded. Sealed files (.sxml) are
    /// read through <see cref="SealedFileConfigReader"/>.
    /// </summary>
    public class ExtensionConfigReader
    {
        /// <summary>
        /// Makes the extension the file describes; null when the file cannot be read or names no
        /// extension class.
        /// </summary>
        public ExtensionBase LoadExtension(string filename)
        {
            XmlDocument document = ReadDocument(filename);
            XmlElement root = document?.DocumentElement;
            if (root == null)
            {
                return null;
            }
            string classId = root.GetAttribute(ApplicationConfigXmlTags.TAG_ATTRIBUTE_CLASSID);
            Type type = string.IsNullOrEmpty(classId) ? null : Type.GetType(classId, false, true);
            if (type == null || !typeof(ExtensionBase).IsAssignableFrom(type))
            {
                m_Log.ErrorFormat("Extension class '{0}' of '{1}' not found", classId, filename);
                return null;
            }
            var extension = (ExtensionBase)Activator.CreateInstance(type, true);
            string name = root.GetAttribute(ApplicationConfigXmlTags.TAG_ATTRIBUTE_NAME);
            extension.Name = string.IsNullOrEmpty(name) ? Path.GetFileNameWithoutExtension(filename) : name;
            extension.ConfigFilename = filename;
            extension.XmlConfigurationDocument = document;
            string icon = root.GetAttribute(ApplicationConfigXmlTags.TAG_ATTRIBUTE_ICON);
            if (!string.IsNullOrEmpty(icon))
            {
                var image = ApplicationConfigReader.ResourceAssemblyMap.LoadIcons(icon)?.GetSmallestIcon() as System.Drawing.Bitmap;
                if (image != null)
                {
                    extension.Icon = System.Drawing.Icon.FromHandle(image.GetHicon());
                }
            }
            return extension;
        }

        /// <summary>
        /// Reads the sections of the extension's configuration into the application.
        /// </summary>
        public void LoadExtensionConfiguration(ExtensionBase extension)
        {
            if (extension?.XmlConfigurationDocument == null)
            {
                return;
            }
            new ApplicationConfigReader().ReadSections(extension.XmlConfigurationDocument.DocumentElement, extension.ConfigFilename);
        }

        private static XmlDocument ReadDocument(string filename)
        {
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
            {
                m_Log.ErrorFormat("Extension file '{0}' not found", filename);
                return null;
            }
            var document = new XmlDocument { XmlResolver = null };
            try
            {
                if (filename.EndsWith(".sxml", StringComparison.OrdinalIgnoreCase))
                {
                    using (StreamReader reader = new SealedFileConfigReader(filename).ReadSourceStream())
                    {
                        document.Load(reader);
                    }
                }
                else
                {
                    document.Load(filename);
                }
            }
            catch (Exception e)
            {
                m_Log.Error("Extension file '" + filename + "' could not be read", e);
                return null;
            }
            return document;
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
