namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Element names of the UI configuration that section handlers are registered for.
    /// </summary>
    public static class UIConstants
    {
        public const string UIElement = ConfigurationXmlTags.TAG_UI;
        public const string WindowsElement = ConfigurationXmlTags.TAG_WINDOWS;
        public const string ViewsElement = ConfigurationXmlTags.TAG_VIEWS;
        public const string ToolBarsElement = ConfigurationXmlTags.TAG_TOOLBARS;
    }
}
