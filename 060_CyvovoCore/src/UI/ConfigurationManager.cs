using System.Xml;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Reads the UI sections of the configuration into the UI model, reads the layout (which
    /// toolbars, windows and views are shown where) and writes the UI configuration back.
    /// </summary>
    internal class ConfigurationManager
    {
        private static ConfigurationManager m_Manager;
        private readonly ConfigurationReader m_ConfigReader;
        private readonly ConfigurationWriter m_ConfigWriter;
        private readonly LayoutReader m_LayoutReader;

        private ConfigurationManager()
        {
            m_ConfigReader = new ConfigurationReader(this);
            m_ConfigWriter = new ConfigurationWriter(this);
            m_LayoutReader = new LayoutReader(this);
        }

        public static ConfigurationManager Instance
        {
            get { return m_Manager ?? (m_Manager = new ConfigurationManager()); }
        }

        /// <summary>
        /// The component (application or extension) whose configuration is being read or written.
        /// </summary>
        public string CurrentComponentType { get; set; }

        public bool LoadConfiguration(XmlNode uiNode, string componentType)
        {
            return m_ConfigReader.Load(uiNode, componentType);
        }

        public bool SaveConfiguration(XmlWriter xmlWriter, string componentType)
        {
            return m_ConfigWriter.Save(xmlWriter, componentType);
        }

        public void LoadApplicationLayout(XmlNode layoutNode)
        {
            m_LayoutReader.LoadApplication(layoutNode);
        }

        public void LoadLayout(XmlNode layoutNode, string componentType)
        {
            m_LayoutReader.Load(layoutNode, componentType);
        }
    }
}
