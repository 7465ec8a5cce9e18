using System.Xml;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Base of the handlers that read one section (an element and its children) of the
    /// application configuration. <see cref="Cyvovo.Core.UI.Configuration.SectionHandlersConfiguration"/>
    /// makes the handler for a section from the section's element name.
    /// </summary>
    public abstract class ConfigurationSectionHandlerBase : IConfigurationSectionHandler
    {
        /// <summary>
        /// Reads the section element.
        /// </summary>
        /// <param name="node">The section element.</param>
        /// <param name="configurationContext">Where the section comes from (e.g. the file), for messages.</param>
        public abstract void Read(XmlNode node, string configurationContext);

        /// <summary>
        /// The resource aliases the section's texts and icons (alias##name) are looked up in.
        /// </summary>
        public ResourceAssemblyMap ResourceAssemblyMap { get; set; }
    }
}
