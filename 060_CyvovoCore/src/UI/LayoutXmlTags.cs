/*
 * Holds the XML vocabulary of a UI layout as string constants: a namespace string, element names
 * for the application, extensions, menus, toolbars, ribbons, window and view containers, their
 * layouts and contents, and plugins, then attribute names and some fixed attribute values. Const
 * values are copied into the code that uses them at compile time, and XML names are
 * case-sensitive, so each string must match the XML exactly.
 */
namespace Cyvovo.Core.UI
{
    internal static class LayoutXmlTags
    {
        #region xml namespace 

        /// <summary>
        /// The value differs from ConfigurationXmlTags.NS_UI ("Cyvovo.Core.UI.Config"), which
        /// shares many of the element names below.
        /// </summary>
        public const string NS_UI = "Cyvovo.Core.UI.Layout";

        #endregion

        #region tags 

        //ui 
        public const string TAG_UI = "UI";
        public const string TAG_APPLICATION = "Application";
        public const string TAG_EXTENSION = "Extension";
        public const string TAG_MENUS = "Menus";
        public const string TAG_MAINMENU = "MainMenu";
        public const string TAG_MENU = "Menu";
        public const string TAG_MENU_ITEM = "MenuItem";

        //toolbars
        public const string TAG_TOOLBARS = "Toolbars";
        public const string TAG_TOOLBAR = "Toolbar";
        public const string TAG_TOOLBAR_ITEM = "ToolbarItem";

        // ribbon
        public const string TAG_RIBBONS = "Ribbons";
        public const string TAG_RIBBON = "Ribbon";
        public const string TAG_RIBBON_ITEM = "RibbonItem";


        //containers
        public const string TAG_CONTAINERS = "Containers";
        public const string TAG_WINDOW_CONTAINER = "WindowContainer";
        public const string TAG_VIEW_CONTAINER = "ViewContainer";


        //container layout
        public const string TAG_SPLIT_LAYOUT = "SplitLayout";
        public const string TAG_VIEW_LAYOUT = "ViewLayout";
        public const string TAG_SANDDOCK_LAYOUT = "SandDockLayout";
        public const string TAG_WINDOW_LAYOUT = "WindowLayout";

        //container content
        public const string TAG_VIEWS = "Views";
        public const string TAG_VIEW = "View";
        public const string TAG_WINDOWS = "Windows";
        public const string TAG_WINDOW = "Window";

        public const string TAG_PLUGINS = "Plugins";
        public const string TAG_PLUGIN = "Plugin";

        #endregion

        #region Tag Attributes
        //common attributes 
        public const string TAG_ATTRIBUTE_ID = "ID";
        public const string TAG_ATTRIBUTE_CLASSID = "ClassID";
        public const string TAG_ATTRIBUTE_DEFINITIONID = "DefinitionID";

        public const string TAG_ATTRIBUTE_TEXT = "Text";

        public const string TAG_ATTRIBUTE_SIZE = "Size";
        public const string TAG_ATTRIBUTE_HEIGHT = "Height";
        public const string TAG_ATTRIBUTE_WIDTH = "Width";

        public const string TAG_ATTRIBUTE_SPLITSTYLE = "SplitStyle";
        public const string TAG_ATTRIBUTE_DOCKSTYLE = "DockStyle";
        public const string TAG_ATTRIBUTE_COLLAPSED = "Collapsed";

        public const string TAG_ATTRIBUTE_VISIBLE = "Visible";
        public const string TAG_ATTRIBUTE_ENABLED = "Enabled";
        public const string TAG_ATTRIBUTE_CHECKED = "Checked";
        public const string TAG_ATTRIBUTE_WINDOWSTATE = "WindowState";

        /// <summary>
        /// The value ends in upper-case "XML"; matching is exact, so "ViewLayoutXml" would count as
        /// a different name.
        /// </summary>
        public const string TAG_ATTRIBUTE_VIEWLAYOUT_XML = "ViewLayoutXML";

        //special attributes 
        public const string TAG_ATTRIBUTE_POS_X = "X";
        public const string TAG_ATTRIBUTE_POS_Y = "Y";
        public const string TAG_ATTRIBUTE_SPLIT_HORIZONTAL = "Horizontal";
        public const string TAG_ATTRIBUTE_SPLIT_VERTICAL = "Vertical";
        public const string TAG_ATTRIBUTE_DOCKSTYLE_TOP = "Top";
        public const string TAG_ATTRIBUTE_DOCKSTYLE_BOTTOM = "Bottom";
        public const string TAG_ATTRIBUTE_DOCKSTYLE_LEFT = "Left";
        public const string TAG_ATTRIBUTE_DOCKSTYLE_RIGHT = "Right";
        public const string TAG_ATTRIBUTE_DOCKSTYLE_DOCUMENT = "Document";

        #endregion 


    }
}
