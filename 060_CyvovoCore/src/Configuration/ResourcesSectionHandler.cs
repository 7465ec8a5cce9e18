using log4net;
using System.Xml;
using System.Reflection;


namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Use this section handler to load assemblies.
    /// If a type were to change names or to be removed from one assembly and moved to another one, this should not affect the io, 
    /// the assemblies shall simply be aliased. 
    /// </summary>
    internal class ResourcesSectionHandler : ConfigurationSectionHandlerBase
    {
        #region SectionHandler Implementation
        /// <summary>
        /// Reads one Resource element per child and registers it under its alias. Comments and text
        /// nodes are not elements and are skipped. A tag missing any of the three attributes is
        /// logged with its context and dropped, so one bad entry never stops the rest of the
        /// section.
        /// </summary>
        public override void Read(XmlNode node, string configurationContext)
        {
            XmlElement sectionNode = node as XmlElement;

            if (sectionNode != null)
            {
                foreach (XmlNode childNode in sectionNode.ChildNodes)
                {
                    XmlElement aliasElem = childNode as XmlElement;

                    if (aliasElem != null)
                    {
                        string name = aliasElem.GetAttribute("Name");
                        string assembly = aliasElem.GetAttribute("Assembly");
                        string alias = aliasElem.GetAttribute("Alias");

                        // GetAttribute returns an empty string for a missing attribute, so only
                        // the empty check matters here. The map's Add would throw on empty values
                        // instead of logging them.
                        if ((string.IsNullOrEmpty(name)) || (string.IsNullOrEmpty(assembly)) || (string.IsNullOrEmpty(alias)))
                        {
                            m_Log.Error("Invalid resource tag! [Context:" + configurationContext + "] " + aliasElem.OuterXml);
                            continue;
                        }

                        // Add to the map
                        ResourceAssemblyMap.Add(name, assembly, alias);
                    }
                }
            }
            else
            {
                // A non-element section node is logged and nothing is registered.
                m_Log.Warn("elem is not an XMLElement");
            }
        }
        #endregion

        #region Public interfaces
        /// <summary>
        /// Write the section to configuration file
        /// </summary>
        public void Write(XmlWriter xmlWriter)
        {
            // Writes one Resource element per alias, which is the inverse of Read. Name comes from
            // the manager's BaseName, so a reloaded file registers the same alias, assembly and
            // name.
            if (ResourceAssemblyMap != null)
            {
                string[] aliases = ResourceAssemblyMap.AliasList();

                foreach (string alias in aliases)
                {
                    string name = "";
                    string assembly = "";
                    // Every alias in AliasList is a key in the map, so this lookup cannot miss.
                    ResourceAssemblyMap.GetResourceInfo(alias, out name, out assembly);

                    xmlWriter.WriteStartElement("Resource");
                    xmlWriter.WriteAttributeString("Name", name);
                    xmlWriter.WriteAttributeString("Assembly", assembly);
                    xmlWriter.WriteAttributeString("Alias", alias);

                    // End the resource node
                    xmlWriter.WriteEndElement();
                }
            }
        }
        #endregion

        #region Declare
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
