using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.Configuration;

namespace Cyvovo.Core.Application.Configuration
{
    /// <summary>
    /// Reads an application (or extension) configuration file: each section under the root is
    /// read by the section handler registered for its element name. SectionHandlers registers
    /// further handlers (in document order, so it comes first) and IO goes to the IO
    /// configuration; all sections share one resource map, so resource aliases defined by a
    /// Resources section are known to the sections after it and to the extensions read later.
    /// </summary>
    public class ApplicationConfigReader
    {
        private const string SealedExtension = ".sxml";
        private const string PlainExtension = ".xml";

        /// <summary>
        /// The resource aliases of the application, shared by every configuration read.
        /// </summary>
        public static ResourceAssemblyMap ResourceAssemblyMap { get; } = new ResourceAssemblyMap();

        /// <summary>
        /// Reads the configuration file; false when it is missing or is no XML.
        /// </summary>
        public bool Load(string filename)
        {
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
            {
                m_Log.ErrorFormat("Configuration file '{0}' not found", filename);
                return false;
            }
            var document = new XmlDocument { XmlResolver = null };
            try
            {
                document.Load(filename);
            }
            catch (XmlException e)
            {
                m_Log.Error("Configuration file '" + filename + "' is no valid XML", e);
                return false;
            }
            ReadSections(document.DocumentElement, filename);
            return true;
        }

        /// <summary>
        /// Reads the sections under the root element of a configuration.
        /// </summary>
        internal void ReadSections(XmlElement root, string configurationContext)
        {
            if (root == null)
            {
                return;
            }
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                switch (node.LocalName)
                {
                    case ApplicationConfigXmlTags.TAG_SECTION_HANDLERS:
                        SectionHandlersConfiguration.Instance.Read(node, configurationContext);
                        break;
                    case ApplicationConfigXmlTags.TAG_IO:
                        Cyvovo.Core.IO.ConfigurationManager.Instance.LoadConfiguration(node, configurationContext);
                        break;
                    default:
                        ReadSection(node, configurationContext);
                        break;
                }
            }
        }

        private static void ReadSection(XmlNode node, string configurationContext)
        {
            ConfigurationSectionHandlerBase handler = SectionHandlersConfiguration.Instance.CreateSectionHandler(node.LocalName);
            if (handler == null)
            {
                m_Log.WarnFormat("No section handler for '{0}' (Config: {1})", node.LocalName, configurationContext);
                return;
            }
            handler.ResourceAssemblyMap = ResourceAssemblyMap;
            handler.Read(node, configurationContext);
        }

        /// <summary>
        /// The sealed (.sxml) file of a plain configuration file name when that file exists; else
        /// the name as given.
        /// </summary>
        public static string GetSealedFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !fileName.EndsWith(PlainExtension, StringComparison.OrdinalIgnoreCase))
            {
                return fileName;
            }
            string sealedFileName = Path.ChangeExtension(fileName, SealedExtension);
            return File.Exists(sealedFileName) ? sealedFileName : fileName;
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
