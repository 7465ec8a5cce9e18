using System.Drawing;
using System.Xml;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;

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

        /// <summary>
        /// Reads the attributes most elements have: ID, Text, ToolTip, TooltipTitle,
        /// TooltipDescription (texts may be resource references, alias##name) and Icon. Only the
        /// values of the attributes present are set; the others keep what was passed in.
        /// </summary>
        protected void ParseCommonAttributes(XmlAttributeCollection attributes, ref string id, ref string text, ref string tooltip,
                                             ref string tooltipTitle, ref string tooltipDescription, ref IconHandler icons)
        {
            if (attributes == null)
            {
                return;
            }
            if (attributes[ConfigurationXmlTags.TAG_ATTRIBUTE_ID] != null)
            {
                id = attributes[ConfigurationXmlTags.TAG_ATTRIBUTE_ID].Value;
            }
            ReadText(attributes, ConfigurationXmlTags.TAG_ATTRIBUTE_TEXT, ref text);
            ReadText(attributes, ConfigurationXmlTags.TAG_ATTRIBUTE_TOOLTIP, ref tooltip);
            ReadText(attributes, ConfigurationXmlTags.TAG_ATTRIBUTE_TOOLTIPTITLE, ref tooltipTitle);
            ReadText(attributes, ConfigurationXmlTags.TAG_ATTRIBUTE_TOOLTIPDESCRIPTION, ref tooltipDescription);
            string icon = XmlInterpreterTools.FindAttributeValue(ConfigurationXmlTags.TAG_ATTRIBUTE_ICON, attributes);
            if (icon.Length > 0 && ResourceAssemblyMap != null)
            {
                icons = ResourceAssemblyMap.LoadIcons(icon);
            }
        }

        /// <summary>
        /// Reads the QuickAccessKey attribute (the key tip shown for the item) if present.
        /// </summary>
        protected void ParseQuickAccessKey(XmlAttributeCollection attributes, ref string quickAccessKey)
        {
            if (attributes?[ConfigurationXmlTags.TAG_ATTRIBUTE_QUICKACCESSKEY] != null)
            {
                quickAccessKey = attributes[ConfigurationXmlTags.TAG_ATTRIBUTE_QUICKACCESSKEY].Value;
            }
        }

        /// <summary>
        /// The image the TooltipImage attribute names (its largest size), or null.
        /// </summary>
        protected Image GetTooltipImage(XmlAttributeCollection attributes)
        {
            return LoadLargestIcon(XmlInterpreterTools.FindAttributeValue(ConfigurationXmlTags.TAG_ATTRIBUTE_TOOLTIPIMAGE, attributes));
        }

        /// <summary>
        /// The largest size of the icon the resource reference (alias##name) names, or null.
        /// </summary>
        protected Image LoadLargestIcon(string resourceReference)
        {
            IconHandler icons = LoadIcons(resourceReference);
            return icons == null ? null : icons.GetLargestIcon() ?? (icons.HasSvgIcon() ? icons.GetSvgIcon(64, 64) : null);
        }

        /// <summary>
        /// The smallest size of the icon the resource reference (alias##name) names, or null.
        /// </summary>
        protected Image LoadSmallestIcon(string resourceReference)
        {
            IconHandler icons = LoadIcons(resourceReference);
            return icons == null ? null : icons.GetSmallestIcon() ?? (icons.HasSvgIcon() ? icons.GetSvgIcon(16, 16) : null);
        }

        /// <summary>
        /// The image resource the reference (alias##name) names, or null.
        /// </summary>
        protected Image LoadResourceImage(string resourceReference)
        {
            return string.IsNullOrWhiteSpace(resourceReference) || ResourceAssemblyMap == null ? null : ResourceAssemblyMap.LoadImage(resourceReference);
        }

        private IconHandler LoadIcons(string resourceReference)
        {
            return string.IsNullOrWhiteSpace(resourceReference) || ResourceAssemblyMap == null ? null : ResourceAssemblyMap.LoadIcons(resourceReference);
        }

        private void ReadText(XmlAttributeCollection attributes, string name, ref string value)
        {
            XmlAttribute attribute = attributes[name];
            if (attribute != null)
            {
                value = ResourceAssemblyMap != null ? ResourceAssemblyMap.TranslateString(attribute.Value) : attribute.Value;
            }
        }
    }
}
