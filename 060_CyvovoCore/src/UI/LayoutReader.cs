/*
 * Applies a saved window and layout state to the running application from an XML element named UI.
 * LoadApplication reads the Application child. It places and sizes the main form, then sets
 * visibility, enabled and checked flags on existing menu items and toolbar items. Finally it
 * rebuilds the view and window container layouts. Load reads a component's docking layout string
 * instead. Both entry points rebuild the same namespace-manager field, which every child lookup
 * relies on, so one of them must run before any parse method. Lookups go by ID into the
 * application's menu, toolbar and window managers; elements whose ID is not found are skipped, not
 * created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Forms;
using log4net;

namespace Cyvovo.Core.UI
{
    internal class LayoutReader
    {
        #region Construction and destruction

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ConfigurationManager m_ConfigurationManager;
        /// <summary>
        /// Binds the layout prefix used in every SelectSingleNode call. It is replaced on each
        /// LoadApplication or Load call.
        /// </summary>
        private XmlNamespaceManager m_NamespaceManager;

        public LayoutReader(ConfigurationManager configurationManager)
        {
            m_ConfigurationManager = configurationManager;
        }

        #endregion // Construction and destruction

        #region Functions
        /// <summary>
        /// Throws on null. A node not named UI, compared case-sensitively, is ignored without
        /// error, and so is a UI node with no Application child.
        /// </summary>
        public void LoadApplication(XmlNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            if (node.LocalName.CompareTo("UI") == 0)
            {
                if (node.OwnerDocument != null) m_NamespaceManager = new XmlNamespaceManager(node.OwnerDocument.NameTable);
                m_NamespaceManager.AddNamespace("Cyvovo.Core.UI.Layout", "Cyvovo.Core.UI.Layout");

                // The prefix maps to a namespace URI equal to itself, so only elements in that
                // exact namespace match.
                var applicationNode = node.SelectSingleNode("Cyvovo.Core.UI.Layout:Application", m_NamespaceManager);
                if (applicationNode != null)
                    ParseApplication(applicationNode);
            }
        }

        /// <summary>
        /// Reads only the docking layout; menus, toolbars and containers are not touched here. The
        /// component type is stored on the shared manager before parsing.
        /// </summary>
        public void Load(XmlNode node, string componentType)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            if (node.LocalName.CompareTo("UI") == 0)
            {
                if (node.OwnerDocument != null)
                    m_NamespaceManager = new XmlNamespaceManager(node.OwnerDocument.NameTable);

                m_NamespaceManager.AddNamespace("Cyvovo.Core.UI.Layout", "Cyvovo.Core.UI.Layout");

                ConfigManager.CurrentComponentType = componentType;
                var sandDockLayoutNode = node.SelectSingleNode("Cyvovo.Core.UI.Layout:SandDockLayout", m_NamespaceManager);
                // A missing SandDockLayout element clears the current layout string to empty, so a
                // component without one does not inherit the previous component's layout.
                if (sandDockLayoutNode != null)
                    ParseSandDockLayout(sandDockLayoutNode);
                else
                    ApplicationBase.Instance.UI.WindowManager.SetCurrentViewLayoutXML(String.Empty);
            }
        }

        /// <summary>
        /// Passes the ViewLayoutXML attribute to the window manager as an opaque string. An empty
        /// or missing value leaves the current layout as it was.
        /// </summary>
        private static void ParseSandDockLayout(XmlNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            var attributes = node.Attributes;

            var sSandDockLayout = XmlInterpreterTools.FindAttributeValue("ViewLayoutXML", attributes);

            if (!String.IsNullOrEmpty(sSandDockLayout))
            {
                ApplicationBase.Instance.UI.WindowManager.SetCurrentViewLayoutXML(sSandDockLayout);
            }
        }
        /// <summary>
        /// Geometry falls back to 0,0,1024x768 and Normal state when parsing fails. After the form
        /// is placed, the Menus, Toolbars, Ribbons and Containers children are handled in that
        /// order; each is optional, and the parsers return early on a null node.
        /// </summary>
        private void ParseApplication(XmlNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            var attributes = node.Attributes;

            var sX = "0";
            var sY = "0";
            var sWidth = "1024";
            var sHeight = "768";
            var useCenter = false;
            var windowState = FormWindowState.Normal;

            sX = XmlInterpreterTools.FindAttributeValue("X", attributes);
            sY = XmlInterpreterTools.FindAttributeValue("Y", attributes);
            sWidth = XmlInterpreterTools.FindAttributeValue("Width", attributes);
            sHeight = XmlInterpreterTools.FindAttributeValue("Height", attributes);
            var sWindowsState = XmlInterpreterTools.FindAttributeValue("WindowState", attributes);
            // Enum.IsDefined matches names case-sensitively, so "Maximized" is accepted but
            // "maximized" falls through. The else branch then tests for "CENTERED" ignoring case.
            // Any other value keeps Normal.
            if (Enum.IsDefined(typeof(FormWindowState), sWindowsState))
            {
                windowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), sWindowsState, true);
                // A saved Minimized state is restored as Maximized, so the application never
                // starts hidden in the taskbar.
                if (windowState == FormWindowState.Minimized)
                    windowState = FormWindowState.Maximized;
            }
            else if (sWindowsState.ToUpper() == "CENTERED")
            {
                windowState = FormWindowState.Normal;
                useCenter = true;
            }
            

            m_Log.Debug(String.Format("Trying to set windowState to: {0}", windowState));

            // These defaults are what the form gets for any value the try block did not reach. For
            // example, if Width is "abc", x and y come from the file, width and height stay 1024
            // and 768, and no adjustment or centering runs.
            int x = 0, y = 0, width = 1024, height = 768;
            // Centering replaces all four values, so with CENTERED the X, Y, Width and Height
            // attributes only need to parse; their numbers are discarded.
            try
            {
                x = Convert.ToInt32(sX);
                y = Convert.ToInt32(sY);
                width = Convert.ToInt32(sWidth);
                height = Convert.ToInt32(sHeight);
                if (useCenter)
                    MakeApplicationAppearCentered(ref x, ref y, ref width, ref height);
                else
                    AdjustApplicationCoordinates(ref x, ref y, ref width, ref height);
            }
            catch (ArgumentException)
            {
                m_Log.Error("Invalid argument in application coordinates.");
            }
            catch (OverflowException)
            {
                m_Log.Error("Argument overflow in application coordinates.");
            }
            catch (FormatException)
            {
                m_Log.Error("Unknown format in application coordinates.");
            }

            // The form is skipped if it does not exist yet. The menu, toolbar and container
            // parsing below still runs.
            var mainForm = ApplicationBase.Instance.MainForm;
            if (mainForm != null)
            {

                mainForm.Location = new Point(x, y);
                mainForm.Size = new Size(width, height);
                mainForm.WindowState = windowState;
                m_Log.Debug(String.Format("Window state is now: {0}", mainForm.WindowState));
            }

            // SelectSingleNode returns null when the child is absent, and each parser treats null
            // as nothing to do.
            var menusNode = node.SelectSingleNode("Cyvovo.Core.UI.Layout:Menus", m_NamespaceManager);
            ParseMenus(menusNode);

            var toolbarsNode = node.SelectSingleNode("Cyvovo.Core.UI.Layout:Toolbars", m_NamespaceManager);
            ParseToolbars(toolbarsNode);

            var ribbonsNode = node.SelectSingleNode("Cyvovo.Core.UI.Layout:Ribbons", m_NamespaceManager);
            ParseRibbons(ribbonsNode);

            var containersNode = node.SelectSingleNode("Cyvovo.Core.UI.Layout:Containers", m_NamespaceManager);
            ParseContainers(containersNode);
        }
        private static void SetMainFormWindowState(FormWindowState windowState)
        {
            var form = ApplicationBase.Instance.MainForm;
            form.WindowState = windowState;
            m_Log.Debug(String.Format("Setting window state: {0}", windowState));
        }

        // Extension is part of the component we want to load
        // Extension contains menus and toolbars of the component we want to load
        // These elements then extends the previously loaded config
        private void ParseExtension(XmlNode extensionNode)
        {
            if (extensionNode == null)
                return;

            var menusNode = extensionNode.SelectSingleNode("Cyvovo.Core.UI.Layout:Menus", m_NamespaceManager);
            ParseMenus(menusNode);

            var toolbarsNode = extensionNode.SelectSingleNode("Cyvovo.Core.UI.Layout:Toolbars", m_NamespaceManager);

            ParseToolbars(toolbarsNode);
        }

        /// <summary>
        /// Keeps a restored window on the display it mostly overlaps. Nothing changes if the
        /// rectangle already fits. Otherwise positions past the width or height wrap back by one
        /// screen size and negatives clamp to 0. Width then shrinks to reach the right edge, and
        /// height shrinks to stop 32 pixels above the bottom. Example on 1920x1080: x=2000, y=400,
        /// 1024x768 gives x=80. x+width=1104 fits, but y+height=1168 exceeds 1080, so height
        /// becomes 1080-32-400=648.
        /// </summary>
        private void AdjustApplicationCoordinates(ref int x, ref int y, ref int width, ref int height)
        {
            var primaryScreen = Screen.PrimaryScreen;
            var taskBarHeight = 32;

            var windowsBounds = new Rectangle(x, y, width, height);
            var desktopBounds = Screen.GetBounds(windowsBounds);
            // The checks below compare against the display's Width and Height, treating its origin
            // as 0,0.
            if (desktopBounds.Contains(windowsBounds) == false)
            {
                if (x > desktopBounds.Width)
                    x = x - desktopBounds.Width;
                if (x < 0)
                    x = 0;
                if (y > desktopBounds.Height)
                    y = y - desktopBounds.Height;
                if (y < 0)
                    y = 0;

                if ((x + width) > desktopBounds.Width)
                    width = desktopBounds.Width - x;

                if ((y + height) > desktopBounds.Height)
                    height = desktopBounds.Height - taskBarHeight - y;      
            }
        }

        /// <summary>
        /// Uses the primary screen, not the saved position, and covers its middle three quarters
        /// with an eighth margin on each side. On 1920x1080 this gives width 1440, height 810, x
        /// 240 and y 135.
        /// </summary>
        private void MakeApplicationAppearCentered(ref int x, ref int y, ref int width, ref int height)
        {
            Rectangle primaryScreen = Screen.PrimaryScreen.Bounds;

            width = primaryScreen.Width - (primaryScreen.Width/4);
            height = primaryScreen.Height - (primaryScreen.Height/4);
            x = primaryScreen.Width/8;
            y = primaryScreen.Height/8;
        }

        /// <summary>
        /// Only MainMenu children are handled; other menu kinds and non-element nodes are ignored.
        /// </summary>
        private void ParseMenus(XmlNode menusNode)
        {
            if (menusNode == null)
                return;

            if (menusNode.NodeType != XmlNodeType.Element)
                return;

            var subNodes = menusNode.ChildNodes;
            foreach (XmlNode subNode in subNodes)
            {
                var subNodeName = subNode.LocalName;
                switch (subNodeName)
                {
                    case "MainMenu":
                        ParseMainMenu(subNode);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Creates an empty main menubar with the saved ID only when none exists yet. An existing
        /// menubar keeps its own ID, and items are then matched by their own IDs.
        /// </summary>
        private void ParseMainMenu(XmlNode mainMenuNode)
        {
            if (mainMenuNode == null)
                return;

            if (mainMenuNode.NodeType != XmlNodeType.Element)
                return;

            var attributes = mainMenuNode.Attributes;
            var sID = XmlInterpreterTools.FindAttributeValue("ID", attributes);

            var sVisible = XmlInterpreterTools.FindAttributeValue("Visible", attributes);
            bool bVisible = (sVisible.CompareTo(false.ToString())) != 0;

            var menuManager = ApplicationBase.Instance.UI.MenuManager;
            if (menuManager.MainMenu == null)
                menuManager.MainMenu = new UiMenubar(String.Empty, sID);

            var subNodes = mainMenuNode.ChildNodes;
            foreach (XmlNode subNode in subNodes)
            {
                var sSubNodeName = subNode.LocalName;
                switch (sSubNodeName)
                {
                    case "MenuItem":
                        ParseMenuItem(subNode);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Applies saved state to an already registered menu item and recurses into nested MenuItem
        /// elements. The item is looked up by ID across the menu manager, so the XML nesting does
        /// not have to match the real menu tree.
        /// </summary>
        private void ParseMenuItem(XmlNode menuItemNode)
        {
            if (menuItemNode == null)
                return;

            if (menuItemNode.NodeType != XmlNodeType.Element)
                return;

            var attributes = menuItemNode.Attributes;
            var sID = XmlInterpreterTools.FindAttributeValue("ID", attributes);

            var sVisible = XmlInterpreterTools.FindAttributeValue("Visible", attributes);
            // Visible and Enabled are false only for the exact text "False", while Checked is true
            // only for the exact text "True". The comparison is case-sensitive, so "false" leaves
            // an item visible and "true" leaves it unchecked. A missing attribute therefore means
            // visible, enabled and unchecked.
            bool bVisible = (sVisible.CompareTo(false.ToString())) != 0;

            var sChecked = XmlInterpreterTools.FindAttributeValue("Checked", attributes);
            bool bChecked = (sChecked.CompareTo(true.ToString())) == 0;
            
            var sEnabled = XmlInterpreterTools.FindAttributeValue("Enabled", attributes);
            bool bEnabled = (sEnabled.CompareTo(false.ToString())) != 0;

            var menuManager = ApplicationBase.Instance.UI.MenuManager;
            var uiMenuItem = menuManager.FindMenuItem(sID) as UiMenuItem;
            // An unknown ID stops here, so nested items under it are not visited either.
            if (uiMenuItem == null)
                return;
            uiMenuItem.Visible = bVisible;
            uiMenuItem.Enabled = bEnabled;
            uiMenuItem.Checked = bChecked;

            var subNodes = menuItemNode.ChildNodes;
            foreach (XmlNode subNode in subNodes)
            {
                var sSubNodeName = subNode.LocalName;
                switch (sSubNodeName)
                {
                    case "MenuItem":
                        ParseMenuItem(subNode);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Handles only Toolbar children. Unlike the menu parser, it does not check that the node
        /// is an element.
        /// </summary>
        private void ParseToolbars(XmlNode toolbarsNode)
        {
            if (toolbarsNode == null)
                return;

            var subNodes = toolbarsNode.ChildNodes;
            foreach (XmlNode subNode in subNodes)
            {
                var subNodeName = subNode.LocalName;
                switch (subNodeName)
                {
                    case "Toolbar":
                        ParseToolbar(subNode);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Sets visibility and docking position on a registered toolbar. Its ToolbarItem children
        /// are applied even when the toolbar ID is not found, because items are looked up by their
        /// own IDs.
        /// </summary>
        private void ParseToolbar(XmlNode toolbarNode)
        {
            if (toolbarNode == null)
                return;

            var attributes = toolbarNode.Attributes;
            var toolbarId = XmlInterpreterTools.FindAttributeValue("ID", attributes);

            var sVisible = XmlInterpreterTools.FindAttributeValue("Visible", attributes);
            bool bVisible = (sVisible.CompareTo(false.ToString())) != 0;

            var dockStyle = XmlInterpreterTools.FindAttributeValue("DockStyle", attributes);
            // Docking style and the X and Y coordinates are converted by the shared helpers and
            // passed together to SetDocking.
            UiDockStyle uiDockStyle = XmlInterpreterTools.ConvertToDockStyle(dockStyle);

            var sX = XmlInterpreterTools.FindAttributeValue("X", attributes);
            var sY = XmlInterpreterTools.FindAttributeValue("Y", attributes);
            var x = XmlInterpreterTools.ConvertToInt(sX);
            var y = XmlInterpreterTools.ConvertToInt(sY);

            var toolbarManager = ApplicationBase.Instance.UI.ToolbarManager;
            var toolbar = toolbarManager.FindToolbar(toolbarId);
            if (toolbar != null)
            {
                toolbar.Visible = bVisible;
                toolbar.SetDocking(uiDockStyle, x, y);
            }

            var subNodes = toolbarNode.ChildNodes;
            foreach (XmlNode subNode in subNodes)
            {
                var subNodeName = subNode.LocalName;
                switch (subNodeName)
                {
                    case "ToolbarItem":
                        ParseToolbarItem(subNode);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the same flag rules as menu items: only "False" hides or disables, and only "True"
        /// checks. An unknown ID or an item that is not a UiToolbarItem is left unchanged.
        /// </summary>
        private void ParseToolbarItem(XmlNode toolbarItemNode)
        {
            if (toolbarItemNode == null)
                return;

            if (toolbarItemNode.NodeType != XmlNodeType.Element)
                return;

            var attributes = toolbarItemNode.Attributes;
            var id = XmlInterpreterTools.FindAttributeValue("ID", attributes);

            var sVisible = XmlInterpreterTools.FindAttributeValue("Visible", attributes);
            var bVisible = (sVisible.CompareTo(false.ToString())) != 0;

            var sChecked = XmlInterpreterTools.FindAttributeValue("Checked", attributes);
            var bChecked = (sChecked.CompareTo(true.ToString())) == 0;

            var sEnabled = XmlInterpreterTools.FindAttributeValue("Enabled", attributes);
            var bEnabled = (sEnabled.CompareTo(false.ToString())) != 0;

            var toolbarManager = ApplicationBase.Instance.UI.ToolbarManager;
            var uiToolbarItem = toolbarManager.FindToolbarItem(id) as UiToolbarItem;
            if (uiToolbarItem != null)
            {
                uiToolbarItem.Visible = bVisible;
                uiToolbarItem.Enabled = bEnabled;
                uiToolbarItem.Checked = bChecked;
            }
        }

        /// <summary>
        /// Dispatches each Ribbon child to ParseRibbon and ignores every other child name.
        /// </summary>
        private void ParseRibbons(XmlNode ribbonsNode)
        {
            if (ribbonsNode == null)
                return;

            var subNodes = ribbonsNode.ChildNodes;
            foreach (XmlNode subNode in subNodes)
            {
                var subNodeName = subNode.LocalName;
                switch (subNodeName)
                {
                    case "Ribbon":
                        ParseRibbon(subNode);
                        break;
                    default:
                        break;
                }
            }
        }

        private void ParseRibbon(XmlNode ribbonNode)
        {
            
        }

        private void ParseRibbonItem(XmlNode ribbonItemNode)
        {
            
        }

        /// <summary>
        /// Rebuilds the window manager's layouts from container elements. The view layout is
        /// replaced even when no ViewContainer was read, with an empty list, as long as the
        /// Containers element exists.
        /// </summary>
        private void ParseContainers(XmlNode containersNode)
        {
            if (containersNode == null)
                return;

            if (containersNode.NodeType != XmlNodeType.Element)
                return;

            // View containers are gathered and handed over once after the loop. Each window
            // container is handed over as soon as it is parsed, so with several the manager
            // receives them in document order.
            var viewLayouts = new List<UiViewContainer>();

            var subNodes = containersNode.ChildNodes;

            foreach (XmlNode subNode in subNodes)
            {
                var layout = ParseContainer(subNode);
                if (layout == null)
                    continue;

                // ParseContainer returns null for any other name, so only these two cases reach
                // the switch.
                switch (subNode.LocalName)
                {
                    case "ViewContainer":
                        viewLayouts.Add(layout as UiViewContainer);
                        break;
                    case "WindowContainer":
                        var windowContainer = layout as UiWindowContainer;
                        ApplicationBase.Instance.UI.WindowManager.SetCurrentWindowLayout(windowContainer);
                        break;
                }
            }

            ApplicationBase.Instance.UI.WindowManager.SetCurrentViewLayout(viewLayouts);
        }

        /// <summary>
        /// Builds one container of the type named by the element and fills it with ViewLayout,
        /// WindowLayout and SplitLayout children. Any other child name, and any child that parses
        /// to null, is skipped.
        /// </summary>
        private UiLayoutContainerBase ParseContainer(XmlNode containerNode)
        {
            if (containerNode == null)
                return null;

            if (containerNode.NodeType != XmlNodeType.Element)
                return null;

            UiLayoutContainerBase layout = null;
            switch (containerNode.LocalName)
            {
                case "WindowContainer":
                    layout = new UiWindowContainer();
                    break;
                case "ViewContainer":
                    layout = new UiViewContainer();
                    break;
            }

            // An element with an unrecognised name yields null, and the caller skips it.
            if (layout == null)
                return null;

            // Obtiene atributos del nodo
            var attributes = containerNode.Attributes;
            SetContainerAttributes(layout, attributes);

            // Check childs
            var subNodes = containerNode.ChildNodes;
            foreach (XmlNode subNode in subNodes)
            {
                UiLayoutBase childLayout = null;
                switch (subNode.LocalName)
                {
                    case "ViewLayout":
                        childLayout = ParseViewLayout(subNode);
                        break;
                    case "WindowLayout":
                        childLayout = ParseWindowLayout(subNode);
                        break;
                    case "SplitLayout":
                        childLayout = ParseSplitLayout(subNode);
                        break;
                }

                if (childLayout == null)
                    continue;

                // Children go into the container's root layout in document order, which is the
                // order they are shown.
                layout.Layout.Layouts.Add(childLayout);
            }
            return layout;
        }

        /// <summary>
        /// Copies dock style, size and location from the element's attributes onto the container,
        /// using the shared conversion helpers for each value.
        /// </summary>
        private static void SetContainerAttributes(UiLayoutContainerBase container, XmlAttributeCollection attributes)
        {
            var sDockStyle = XmlInterpreterTools.FindAttributeValue("DockStyle", attributes);
            var sSplitStyle = XmlInterpreterTools.FindAttributeValue("SplitStyle", attributes);
            var sWidth = XmlInterpreterTools.FindAttributeValue("Width", attributes);
            var sHeight = XmlInterpreterTools.FindAttributeValue("Height", attributes);
            var sX = XmlInterpreterTools.FindAttributeValue("X", attributes);
            var sY = XmlInterpreterTools.FindAttributeValue("Y", attributes);

            UiDockStyle uiDockStyle = XmlInterpreterTools.ConvertToDockStyle(sDockStyle);
            Orientation orientation = XmlInterpreterTools.ConvertToSplitStyle(sSplitStyle);

            int width = XmlInterpreterTools.ConvertToInt(sWidth);
            int height = XmlInterpreterTools.ConvertToInt(sHeight);

            int x = XmlInterpreterTools.ConvertToInt(sX);
            int y = XmlInterpreterTools.ConvertToInt(sY);

            container.DockStyle = uiDockStyle;
            container.Size = new Size(width, height);
            container.Location = new Point(x, y);
        }

        /// <summary>
        /// Creates a new view layout with the saved size and fills it with the registered views
        /// named by its View children.
        /// </summary>
        private UiLayoutBase ParseViewLayout(XmlNode viewLayoutNode)
        {
            if (viewLayoutNode == null)
                return null;

            if (viewLayoutNode.NodeType != XmlNodeType.Element)
                return null;

            var attributes = viewLayoutNode.Attributes;
            var sWidth = XmlInterpreterTools.FindAttributeValue("Width", attributes);
            var sHeight = XmlInterpreterTools.FindAttributeValue("Height", attributes);
            var width = XmlInterpreterTools.ConvertToInt(sWidth);
            var height = XmlInterpreterTools.ConvertToInt(sHeight);

            var layout = new UiViewLayout();
            layout.Size = new Size(width, height);
            
            var children = viewLayoutNode.ChildNodes;
            ParseViewLayoutChildren(layout, children);
            return layout;
        }

        /// <summary>
        /// Only View children count. A view ID that the window manager does not know is dropped, so
        /// the layout holds only existing views.
        /// </summary>
        private void ParseViewLayoutChildren(UiViewLayout layout, XmlNodeList children)
        {
            foreach (XmlNode subNode in children)
            {
                var name = subNode.LocalName;
                switch (name)
                {
                    case "View":
                        var view = ParseView(subNode);
                        if (view != null)
                            layout.Views.Add(view);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a window layout whose windows are fresh instances created from registered
        /// definitions.
        /// </summary>
        private UiLayoutBase ParseWindowLayout(XmlNode windowLayoutNode)
        {
            if (windowLayoutNode == null)
                return null;

            if (windowLayoutNode.NodeType != XmlNodeType.Element)
                return null;

            var attributes = windowLayoutNode.Attributes;
            var width = XmlInterpreterTools.FindAttributeValue("Width", attributes);
            var height = XmlInterpreterTools.FindAttributeValue("Height", attributes);
            var convertedWidth = XmlInterpreterTools.ConvertToInt(width);
            var convertedHeight = XmlInterpreterTools.ConvertToInt(height);

            var layout = new UiWindowLayout();
            layout.Size = new Size(convertedWidth, convertedHeight);
            var children = windowLayoutNode.ChildNodes;
            // A Window child that fails to resolve or instantiate is left out; the layout is still
            // returned with the rest.
            foreach (XmlNode subNode in children)
            {
                if (subNode.LocalName == "Window")
                {
                    var window = ParseWindow(subNode);
                    if (window != null)
                        layout.Windows.Add(window);
                }
            }
            return layout;
        }

        /// <summary>
        /// Recursive: a split layout can hold view, window or further split layouts, so an
        /// arbitrarily deep tree of splits is rebuilt. The split style sets the orientation of its
        /// children.
        /// </summary>
        private UiLayoutBase ParseSplitLayout(XmlNode splitLayoutNode)
        {
            if (splitLayoutNode == null)
                return null;

            if (splitLayoutNode.NodeType != XmlNodeType.Element)
                return null;

            var attributes = splitLayoutNode.Attributes;
            var sOrientation = XmlInterpreterTools.FindAttributeValue("SplitStyle", attributes);
            var sWidth = XmlInterpreterTools.FindAttributeValue("Width", attributes);
            var sHeight = XmlInterpreterTools.FindAttributeValue("Height", attributes);
            Orientation style = XmlInterpreterTools.ConvertToSplitStyle(sOrientation);
            var width = XmlInterpreterTools.ConvertToInt(sWidth);
            var height = XmlInterpreterTools.ConvertToInt(sHeight);

            var layout = new UiSplitLayout();
            layout.SplitStyle = style;
            layout.Size = new Size(width, height);

            var children = splitLayoutNode.ChildNodes;
            // Children keep document order, and any null from a child parser is skipped without
            // stopping the loop.
            foreach (XmlNode childNode in children)
            {
                UiLayoutBase childLayout = null;
                switch (childNode.LocalName)
                {
                    case "ViewLayout":
                        childLayout = ParseViewLayout(childNode);
                        break;
                    case "WindowLayout":
                        childLayout = ParseWindowLayout(childNode);
                        break;
                    case "SplitLayout":
                        childLayout = ParseSplitLayout(childNode);
                        break;
                }

                if (childLayout != null)
                    layout.Layouts.Add(childLayout);
            }
            return layout;
        }

        /// <summary>
        /// Returns the existing view registered under the ID, or null if none. Nothing is created
        /// here.
        /// </summary>
        private UiViewBase ParseView(XmlNode viewNode)
        {
            if (viewNode == null)
                return null;

            if (viewNode.NodeType != XmlNodeType.Element)
                return null;

            var attributes = viewNode.Attributes;
            var id = XmlInterpreterTools.FindAttributeValue("ID", attributes);
            var collapsed = XmlInterpreterTools.FindAttributeValue("Collapsed", attributes);
            var view = ApplicationBase.Instance.UI.WindowManager.FindView(id);
            // Found views are flagged as on screen, so views placed by the layout are marked
            // shown.
            if (view != null)
                view.OnScreen = true;

            return view;
        }

        /// <summary>
        /// Each Window element creates a new instance from the window definition with that ID and
        /// gives it the saved title. A missing definition or a failed creation is logged and yields
        /// null.
        /// </summary>
        private UiWindowBase ParseWindow(XmlNode windowNode)
        {
            if (windowNode == null)
                return null;

            if (windowNode.NodeType != XmlNodeType.Element)
                return null;

            var attributes = windowNode.Attributes;
            var id = XmlInterpreterTools.FindAttributeValue("ID", attributes);
            var text = XmlInterpreterTools.FindAttributeValue("Text", attributes);

            // An unknown ID is logged with the ID that was looked up, and null is returned so the
            // caller skips this window.
            var windowDefinition = ApplicationBase.Instance.UI.WindowManager.FindWindowDefinition(id);
            if (windowDefinition == null)
            {
                m_Log.Error("Could not find the window definition with id " + id);
                return null;
            }

            var window = windowDefinition.CreateInstance() as UiWindowBase;
            if (window == null)
            {
                m_Log.Error("Could not create the window from the definition " + id);
                return null;
            }

            window.Text = text;
            // The new window is also registered with the window manager, so it is tracked there as
            // well as in the layout that receives it.
            ApplicationBase.Instance.UI.WindowManager.Windows.Add(window);

            return window;
        }

        private ConfigurationManager ConfigManager
        {
            get { return m_ConfigurationManager; }
        }

        #endregion
    }
}
