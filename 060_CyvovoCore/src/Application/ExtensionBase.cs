using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Cyvovo.Core.Application
{
    /// <summary>
    /// Base for add-ons; activation state is tracked here, and the loaded state depends on whether
    /// an XML configuration document is set.
    /// </summary>
    public abstract class ExtensionBase
    {
        string m_Name = string.Empty;
        Icon m_Icon;

        public abstract void OnActivate();

        public abstract void OnDeactivate();

        public virtual bool IsAllowedToActivate()
        {
            return true;
        }

        internal void Activate()
        {
            // Activation does nothing when the extension is already active, and the flag is set
            // before OnActivate runs.
            if (!IsActive) {
                m_Active = true;
                OnActivate();
            }
        }

        internal void Deactivate()
        {
            // OnDeactivate is called even when the extension is not active, and the flag is
            // cleared only after it returns.
            OnDeactivate();
            m_Active = false;
        }

        bool m_Active = false;

        public bool IsActive => m_Active;

        public bool IsLoaded => m_XmlConfigurationDocument != null;

        /// <summary>
        /// Gets and sets the name of the extension.
        /// </summary>
        /// <remarks>The name is generally the same as the name of the
        /// XML configuration file; without the path.</remarks>
        public string Name {
            get => m_Name;
            set => m_Name = value;
        }
        
        public string ConfigName => GetType().Assembly.GetName().Name;

        public Icon Icon {
            get => m_Icon;
            set => m_Icon = value;
        }

        public string ConfigFilename {
            // Throws when no configuration file info has been set.
            get => XmlConfigurationFileInfo.FullName.ToString();
            set => m_XmlConfigurationFileInfo = new FileInfo(value);
        }

        /// <summary>
        /// Gets and sets the XML document that describes the extension.
        /// </summary>
        public XmlDocument XmlConfigurationDocument {
            get => m_XmlConfigurationDocument;
            set => m_XmlConfigurationDocument = value;
        }

        /// <summary>
        /// File that XmlConfigurationDocument was loaded from, if any.
        /// </summary>
        public FileInfo XmlConfigurationFileInfo {
            get => m_XmlConfigurationFileInfo;
            set => m_XmlConfigurationFileInfo = value;
        }

        private XmlDocument m_XmlConfigurationDocument;
        private FileInfo m_XmlConfigurationFileInfo;

        public bool AutoLoad { get; internal set; }

        protected ExtensionBase()
        {
        }
    }
}
