/*
 * XML element and attribute names read from tool configuration files.
 */
namespace Cyvovo.Core.Tools.Configuration
{
	internal static class ToolsConfigurationXmlTags
  {
    public const string TAG_TOOLS = "Tools";
    public const string TAG_TOOL = "Tool";
    public const string TAG_ATTRIBUTE_CLASSID = "ClassID";
    /// <summary>
    /// Attribute naming the tool that this tool is a sub tool of.
    /// </summary>
    public const string TAG_ATTRIBUTE_SUBTOOL_OF = "SubToolOf";
  }
}
