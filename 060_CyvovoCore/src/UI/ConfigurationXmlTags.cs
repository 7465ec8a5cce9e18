/*
 * Holds the XML vocabulary of the UI configuration as string constants: one namespace string,
 * element names for menus, views, windows, toolbars, ribbons, commands, plugins, actions and
 * action classes, and then attribute names. Being const, each value is copied into the code that
 * uses it at compile time. XML names are case-sensitive, so each string here must match the XML
 * character for character. No member holds state or logic.
 */
using System;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Internal and static, so only code in this assembly can read these constants and no instance
    /// is ever created.
    /// </summary>
    internal static class ConfigurationXmlTags
    {
        #region xml namespace 

        /// <summary>
        /// The value differs from LayoutXmlTags.NS_UI ("Cyvovo.Core.UI.Layout"), while element
        /// names such as "UI", "Menus", "Views" and "Plugins" are the same strings in both classes,
        /// so a local name alone does not tell the two vocabularies apart.
        /// </summary>
        public const string NS_UI = "Cyvovo.Core.UI.Config";

        #endregion

        #region tags 

        //ui 
        public const string TAG_UI = "UI";
        public const string TAG_MENUS = "Menus";
        public const string TAG_MAINMENU = "MainMenu";
        public const string TAG_MENU = "Menu";
        public const string TAG_MENU_ITEM = "MenuItem";
        public const string TAG_MENU_GROUP_ITEM = "MenuGroupItem";
        public const string TAG_VIEWS = "Views";
        public const string TAG_VIEW = "View";
        public const string TAG_VIEW_ARGUMENT = "ViewArgument";
        public const string TAG_VIEW_COMMAND = "ViewCommand";
        public const string TAG_WINDOWS = "Windows";
        public const string TAG_WINDOW = "Window";
        public const string TAG_WINDOW_ARGUMENT = "WindowArgument";
        public const string TAG_WINDOW_COMMAND = "WindowCommand";
        public const string TAG_TOOLBARS = "Toolbars";
        public const string TAG_TOOLBAR = "Toolbar";
        public const string TAG_TOOLBAR_ITEM = "ToolbarItem";
        public const string TAG_RESOURCE = "Resource";

        //ribbons
        public const string TAG_RIBBONS = "Ribbons";
        public const string TAG_RIBBON = "Ribbon";
        public const string TAG_RIBBON_ITEM = "RibbonItem";
        /// <summary>
        /// The values "ApplicationMenu" and "ApplicationMenuItem" carry no "Ribbon" prefix although
        /// their constants sit in the ribbon group; only these strings, not the constant names,
        /// take part in XML matching.
        /// </summary>
        public const string TAG_RIBBON_APPLICATIONMENU = "ApplicationMenu";
        public const string TAG_RIBBON_APPLICATIONMENUITEM = "ApplicationMenuItem";

        public const string TAG_RIBBON_TAB = "RibbonTab";

        public const string TAG_RIBBON_CHUNK = "RibbonChunk";
        public const string TAG_RIBBON_BUTTON = "RibbonButton";
        public const string TAG_RIBBON_STRIPLAYOUT = "RibbonStripLayout";
        public const string TAG_RIBBON_BUTTONGROUP = "RibbonButtonGroup";
        public const string TAG_RIBBON_DYNAMICCHUNK = "RibbonDynamicChunk";
        /// <summary>
        /// "RibbonFinishChunk" and "RibbonFinishChunkAsync" are two separate element names; an
        /// exact string match never takes one for the other.
        /// </summary>
        public const string TAG_RIBBON_FINISHCHUNK = "RibbonFinishChunk";
        public const string TAG_RIBBON_FINISHCHUNK_ASYNC = "RibbonFinishChunkAsync";


        /// <summary>
        /// Like ApplicationMenu, "QuickAccessToolbar" and "QuickAccessToolbarStandardItem" are
        /// strings without the "Ribbon" prefix.
        /// </summary>
        public const string TAG_RIBBON_QUICKACCESSTOOLBAR = "QuickAccessToolbar";
        public const string TAG_RIBBON_QUICKACCESSTOOLBAR_STANDARDITEM = "QuickAccessToolbarStandardItem";

        public const string TAG_RIBBON_GALLERY = "RibbonGallery";
        public const string TAG_RIBBON_DYNAMICGALLERY = "RibbonDynamicGallery";
        public const string TAG_RIBBON_GALLERYBUTTON = "RibbonGalleryButton";
        /// <summary>
        /// "RibbonPopupHeading" is an element name, a different string from the attribute name
        /// "PopupHeading" listed among the attributes.
        /// </summary>
        public const string TAG_RIBBON_POPUPHEADING = "RibbonPopupHeading";

        public const string TAG_RIBBON_EDITINGCONTEXTS = "RibbonEditingContexts";
        public const string TAG_RIBBON_EDITINGCONTEXT = "RibbonEditingContext";

        public const string TAG_RIBBON_TOOLOPTIONSCONTROL = "RibbonToolOptionsControl";
        public const string TAG_RIBBON_LABEL = "RibbonLabel";
        /// <summary>
        /// "RibbonSeparator" and the general "Separator" further down are different strings, as are
        /// "RibbonMenu"/"RibbonMenuItem" and "Menu"/"MenuItem" above.
        /// </summary>
        public const string TAG_RIBBON_SEPARATOR = "RibbonSeparator";
        public const string TAG_RIBBON_POPUP = "RibbonPopup";
        public const string TAG_RIBBON_MENU = "RibbonMenu";
        public const string TAG_RIBBON_MENUITEM = "RibbonMenuItem";
        public const string TAG_RIBBON_COMBOBOX = "RibbonComboBox";
        public const string TAG_RIBBON_FINISHBUTTON = "RibbonFinishButton";
        public const string TAG_RIBBON_CANCELBUTTON = "RibbonCancelButton";

        public const string TAG_RIBBON_RADIOBUTTONGROUP = "RibbonRadioButtonGroup";



        //commands
        public const string TAG_COMMANDS = "Commands";
        public const string TAG_COMMAND = "Command";
        /// <summary>
        /// "CommandOverride" is an element name; "OverrideID" and "Overridable" are separate
        /// strings listed among the attributes.
        /// </summary>
        public const string TAG_COMMANDOVERRIDE = "CommandOverride";
        public const string TAG_COMMAND_ARGUMENT = "CommandArgument";

        //plugins
        public const string TAG_PLUGINS = "Plugins";
        public const string TAG_PLUGIN = "Plugin";

        public const string TAG_SEPARATOR = "Separator";

        //actions
        public const string TAG_ACTIONS = "Actions";
        public const string TAG_ACTION = "Action";

        //actionclasses 
        public const string TAG_ACTIONCLASSES = "ActionClasses";
        public const string TAG_ACTIONCLASS = "ActionClass";


        #endregion 

        #region tag attributes
        /// <summary>
        /// "ID", "ClassID", "Text", "Height" and "Visible" here have the same values as the
        /// like-named constants in LayoutXmlTags.
        /// </summary>
        public const string TAG_ATTRIBUTE_ID = "ID";

        public const string TAG_ATTRIBUTE_ACTIONID = "ActionID";
        public const string TAG_ATTRIBUTE_FURTHER_OPTIONS_ACTIONID = "FurtherOptionsActionID";
        public const string TAG_ATTRIBUTE_CLASSID = "ClassID";
        public const string TAG_ATTRIBUTE_OVERRIDEID = "OverrideID";
        public const string TAG_ATTRIBUTE_TEXT = "Text";

        /// <summary>
        /// The casing differs between "ToolTip" here and "TooltipDescription", "TooltipTitle" and
        /// "TooltipImage"; because XML names are case-sensitive, each must be written exactly as
        /// given.
        /// </summary>
        public const string TAG_ATTRIBUTE_TOOLTIP = "ToolTip";
        public const string TAG_ATTRIBUTE_TOOLTIPDESCRIPTION = "TooltipDescription";
        public const string TAG_ATTRIBUTE_ICON = "Icon";
        public const string TAG_ATTRIBUTE_OVERRIDABLE = "Overridable";
        public const string TAG_ATTRIBUTE_SHORTCUTKEY = "ShortcutKey";
        public const string TAG_ATTRIBUTE_QUICKACCESSKEY = "QuickAccessKey";
        public const string TAG_ATTRIBUTE_MERGE_PRIORITY = "MergePriority";
        public const string TAG_ATTRIBUTE_IMPORTANCE = "Importance";
        public const string TAG_ATTRIBUTE_GROUP_TYPE = "GroupType";

        public const string TAG_ATTRIBUTE_DESCRIPTION = "Description";

        public const string TAG_ATTRIBUTE_LAYOUTDIRECTION = "LayoutDirection";
        public const string TAG_ATTRIBUTE_ITEMSPACING = "ItemSpacing";
        public const string TAG_ATTRIBUTE_ITEMJUSTIFICATION = "ItemJustification";
        public const string TAG_ATTRIBUTE_ITEMSLAYOUT = "ItemsLayout";
        public const string TAG_ATTRIBUTE_ACTASBUTTONGROUP = "ActAsButtonGroup";

        public const string TAG_ATTRIBUTE_POPUPHEADING = "PopupHeading";

        public const string TAG_ATTRIBUTE_ISBACKSTAGEEMBEDDED = "IsBackstageEmbedded";
        public const string TAG_ATTRIBUTE_CLOSEBACKSTAGEONSELECTED = "CloseBackstageOnSelected";
        public const string TAG_ATTRIBUTE_CLOSEBACKSTAGEBEFOREACTIONMETHOD = "CloseBackstageBeforeActionMethod";

        public const string TAG_ATTRIBUTE_TEXTCONTENTRELATION = "TextContentRelation";
        public const string TAG_ATTRIBUTE_PADDING = "Padding";
        public const string TAG_ATTRIBUTE_MARGIN = "Margin";
        /// <summary>
        /// These extension attribute names, "Top", "Left", "Right" and "Bottom", are the same
        /// strings as the TAG_ATTRIBUTE_DOCKSTYLE_* constants in LayoutXmlTags.
        /// </summary>
        public const string TAG_ATTRIBUTE_EXTENSION_TOP = "Top";
        public const string TAG_ATTRIBUTE_EXTENSION_LEFT = "Left";
        public const string TAG_ATTRIBUTE_EXTENSION_RIGHT = "Right";
        public const string TAG_ATTRIBUTE_EXTENSION_BOTTOM = "Bottom";
        public const string TAG_ATTRIBUTE_STYLE = "Style";
        public const string TAG_ATTRIBUTE_SHOWTEXT = "ShowText";
        public const string TAG_ATTRIBUTE_BEGINGROUP = "BeginGroup";
        public const string TAG_ATTRIBUTE_EDITABLE = "Editable";

        public const string TAG_ATTRIBUTE_GROUPNAME = "GroupName";

        public const string TAG_ATTRIBUTE_TOOLTIPTITLE = "TooltipTitle";
        public const string TAG_ATTRIBUTE_TOOLTIPIMAGE = "TooltipImage";
        public const string TAG_ATTRIBUTE_IMAGE = "Image";

        //finish chunk
        public const string TAG_ATTRIBUTE_OPTIONSBUTTONIMAGE = "OptionsButtonImage";
        public const string TAG_ATTRIBUTE_OPTIONSBUTTONTEXT = "OptionsButtonText";
        public const string TAG_ATTRIBUTE_EXITBUTTONIMAGE = "ExitButtonImage";
        public const string TAG_ATTRIBUTE_EXITBUTTONTEXT = "ExitButtonText";
        //dynamic chunk
        public const string TAG_ATTRIBUTE_RECENTDOCUMENTSHEADING = "RecentDocumentsHeading";
        /// <summary>
        /// The value is the plural "RecentDocumentsActionID", although the constant name is
        /// singular; only the value counts when matching XML.
        /// </summary>
        public const string TAG_ATTRIBUTE_RECENTDOCUMENT_ACTIONID = "RecentDocumentsActionID";

        public const string TAG_ATTRIBUTE_COLOR = "Color";
        public const string TAG_ATTRIBUTE_EDITINGCONTEXTID = "EditingContextID";
        public const string TAG_ATTRIBUTE_TEXTSPACE = "TextSpace";

        public const string TAG_ATTRIBUTE_TOOLACTIONID = "ToolActionID";
        public const string TAG_ATTRIBUTE_DEFAULTTEXT = "DefaultText";
        public const string TAG_ATTRIBUTE_HEIGHT = "Height";

        public const string TAG_ATTRIBUTE_ALIAS = "Alias";
        public const string TAG_ATTRIBUTE_ASSEMBLY = "Assembly";
        public const string TAG_ATTRIBUTE_TESTVIEW = "TestView";

        public const string TAG_ATTRIBUTE_IMAGE_SIZE = "ImageSize";
        public const string TAG_ATTRIBUTE_VIEWPORT_SIZE = "ViewportSize";

        public const string TAG_ATTRIBUTE_NAME = "Name";
        public const string TAG_ATTRIBUTE_VALUE = "Value";

        public const string TAG_ATTRIBUTE_HASFINISH = "HasFinish";
        public const string TAG_ATTRIBUTE_HASCANCEL = "HasCancel";

        public const string TAG_ATTRIBUTE_VISIBLE = "Visible";

        public const string TAG_ATTRIBUTE_FEATURE_TOGGLE = "FeatureToggle";

        #endregion 


    }
}
