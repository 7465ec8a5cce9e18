/*
 * Loads the UI configuration for one component type from an XML element named UI. Load resets the
 * namespace manager and records the component type on the shared ConfigurationManager. It then
 * gives each child element to the section handler that the handler registry creates for that
 * element's name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using log4net;

namespace Cyvovo.Core.UI
{
    // ConfigurationReader gets its input from ConfigurationManager.
    // The reading is started by invoking ConfigurationReader.Load().
    // Each section of the UI node is read by its own section handler.
    internal class ConfigurationReader
    {
        private static Dictionary<string, List<UiItem>> m_commandReferencesToResolve = new Dictionary<string, List<UiItem>>();

        #region Construction and destruction
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private XmlNamespaceManager m_namespaceManager;
        private ConfigurationManager m_ConfigManager;
        private ConfigurationReader() { }

        public ConfigurationReader(ConfigurationManager manager)
        {
            m_ConfigManager = manager;
        }

        #endregion // Construction and destruction

        #region Functions

        /// <summary>
        /// Returns false only when the node is null; any other node, including one not named UI,
        /// gives true whether or not anything was read.
        /// </summary>
        public bool Load(XmlNode xmlNode, string componentType)
        {
            if (xmlNode == null)
                return false;

            // CompareTo is case-sensitive here, so an element named "ui" is ignored.
            if (xmlNode.LocalName.CompareTo("UI") == 0)
            {
                m_namespaceManager = new XmlNamespaceManager(xmlNode.OwnerDocument.NameTable);
                m_namespaceManager.AddNamespace("Cyvovo.Core.UI.Config", "Cyvovo.Core.UI.Config");

                // Set before any handler runs, so handlers reading the manager see this
                // component's type.
                ConfigManager.CurrentComponentType = componentType;
                foreach (XmlNode subNode in xmlNode.ChildNodes)
                {
                    // Create specific section handler according to node type
                    var sectionHandler = Configuration.SectionHandlersConfiguration.Instance.CreateSectionHandler(subNode.Name);
                    // Children with no registered handler, such as comments or unknown sections,
                    // are skipped silently.
                    if (sectionHandler != null)
                        sectionHandler.Read(subNode, componentType);
                }
            }

            return true;
        }

        #endregion

        #region Properties

        public ConfigurationManager ConfigManager
        {
            get { return m_ConfigManager; }
        }

        #endregion
    }
}
