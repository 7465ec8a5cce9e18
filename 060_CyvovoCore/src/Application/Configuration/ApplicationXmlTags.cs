/*
 * Gathers as constants the namespace, element and attribute names used in the application
 * configuration and layout files, so code reading those files refers to one spelling.
 */
#pragma warning disable 1591
namespace Cyvovo.Core.Application.Configuration
{
    /// <summary>
    /// XML tags used in the application configuration file.
    /// </summary>
    public static class ApplicationConfigXmlTags
    {
        /// <summary>
        /// Namespace strings for sections of the configuration file; NS_IO_CONFIGURATION has the
        /// same value as ConfigutationXmlTags.NS_IO.
        /// </summary>
        public const string NS_APPLICATION = "Cyvovo.Core.Application";
        public const string NS_EXTENSION = "Cyvovo.Core.Extension";
        public const string NS_UI_CONFIGURATION = "Cyvovo.Core.UI.Config";
        public const string NS_IO_CONFIGURATION = "Cyvovo.Core.IO.Config";

        public const string TAG_APPLICATION = "Application";
        public const string TAG_ASSEMBLIES = "Assemblies";
        public const string TAG_EXTENSION = "Extension";
        public const string TAG_EXTENSIONS = "Extensions";
        public const string TAG_SECTION_HANDLERS = "SectionHandlers";
        public const string TAG_FILE = "File";
        public const string TAG_REFERENCE = "Reference";
        public const string TAG_UI = "UI";
        public const string TAG_IO = "IO";
        public const string TAG_CONFIG_FILE = "ConfigFile";
        public const string TAG_LAYOUT_FILE = "LayoutFile";

        /// <summary>
        /// Attribute names; ID and ClassID match the literal attribute names that the action
        /// section handlers read.
        /// </summary>
        public const string TAG_ATTRIBUTE_ID = "ID";
        public const string TAG_ATTRIBUTE_CULTUREINFO = "CultureInfo";
        public const string TAG_ATTRIBUTE_NAME = "Name";
        public const string TAG_ATTRIBUTE_CLASSID = "ClassID";
        public const string TAG_ATTRIBUTE_ICON = "Icon";
        public const string TAG_ATTRIBUTE_AUTOLOAD = "AutoLoad";
        public const string TAG_ATTRIBUTE_CONFIG = "Config";
    }

    /// <summary>
    /// XML tags used in the application layout file.
    /// </summary>
    public static class ApplicationLayoutXmlTags
    {
        /// <summary>
        /// The layout file has its own namespace, but its UI tag has the same value as
        /// ApplicationConfigXmlTags.TAG_UI.
        /// </summary>
        public const string NS_UI_LAYOUT = "Cyvovo.Core.UI.Layout";

        public const string TAG_LAYOUT = "Layout";
        public const string TAG_UI = "UI";
    }
}
#pragma warning restore 1591
