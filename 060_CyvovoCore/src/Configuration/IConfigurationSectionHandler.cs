using System.Xml;
namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Defines the messages required to parse one section in the application configuration.
    /// </summary>
    public interface IConfigurationSectionHandler
    {
        /// <summary>
        /// Reads a section node (e.g. &lt;Layout&gt;) from the configuration file.
        /// </summary>
        /// <param name="node">The <see cref="XmlNode"/> to read.</param>
        /// <param name="configurationContext">The context in which the configuration occurs, e.g. the name of the file, the line where the node was found.</param>
        /// <remarks>The context is used for error messages.</remarks>
        void Read(XmlNode node, string configurationContext);

        /// <summary>
        /// Maps strings to an assembly that contain the resources.
        /// By doing this the FileSectionHandler will find resources in a different assemblies an it's still know where it is located.
        /// </summary>
        ResourceAssemblyMap ResourceAssemblyMap { get; set; }
    }
}
