/*
 * Builds the application's main menu from an XML configuration section. Read scans the section's
 * children and passes each MainMenu element to ParseMainMenu, which makes sure the menu manager
 * has a menubar and adds the parsed tree to it. ParseMenuItem and ParseMenuItemChildren recurse
 * through MenuItem, MenuGroupItem and Separator elements. CreateMenu, CreateGroupMenu and
 * CreateSeparator each turn one element's attributes into an item. CreateMenu first looks an item
 * up by name in the menu manager, so a later section that names an existing item updates it rather
 * than building a second one.
 */
using Cyvovo.Core.Application;
using Cyvovo.Core.Actions;

using log4net;
using log4net.Config;
using System;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Core.UI.Configuration
{
    // Class that handles menu sections in configuration.
    internal class MenusSectionHandler : UIConfigurationSectionHandler
    {
        #region Construction
        
        /// <summary>
        /// Entry point for one menus section. A null or non-element node is ignored. So is every
        /// child whose local name is not MainMenu, including text and comment nodes, whose
        /// LocalName is "#text" or "#comment".
        /// </summary>
        public override void Read(XmlNode menusNode, string configurationContext)
        {
            if (menusNode == null)
                return;
            if (menusNode.NodeType != XmlNodeType.Element)
                return;

            var roots = menusNode.ChildNodes;
            foreach (XmlNode root in roots)
            {
                var xmlName = root.LocalName;
                switch (xmlName)
                {
                    case "MainMenu":
                        ParseMainMenu(root);
                        break;
                    default:                    
                        break;
                }
            }
        }
        #endregion

        #region Private
        
        private void ParseMainMenu(XmlNode mainMenuNode)
        {
            if (mainMenuNode == null)
                return;
            if (mainMenuNode.NodeType != XmlNodeType.Element)
                return;

            // The menubar is created on first use with a fixed name and id, so several MainMenu
            // elements, or several sections, all add into the same menubar.
            var menuManager = ApplicationBase.Instance.UI.MenuManager;

            if (menuManager.MainMenu == null)
                menuManager.MainMenu = new UiMenubar("MenuBar", "MenuBarId");

            // The MainMenu element itself becomes one top-level item of the menubar and is parsed
            // like a MenuItem. The Contains check keeps an item that CreateMenu reused from being
            // added to the menubar a second time.
            var mainMenu = ParseMenuItem(mainMenuNode);
            if ((mainMenu != null) && (!menuManager.MainMenu.Items.Contains(mainMenu)))
                menuManager.MainMenu.Items.Add(mainMenu);
        }

        /// <summary>
        /// Returns null for a null or non-element node and for any name other than MainMenu,
        /// MenuItem or Separator. Any item it does create also has its child elements parsed, and
        /// that includes a Separator's children.
        /// </summary>
        private UiToolstripItem ParseMenuItem(XmlNode menuItemNode)
        {
            if (menuItemNode == null)
                return null;
            if (menuItemNode.NodeType != XmlNodeType.Element)
                return null;

            UiToolstripItem menu = null;
            switch (menuItemNode.LocalName)
            {
                case "MainMenu":
                case "MenuItem":
                    menu = CreateMenu(menuItemNode);
                    break;
                case "Separator":
                    menu = CreateSeparator(menuItemNode);
                    break;
            }
            if (menu == null)
                return null;

            // Check if there are child nodes
            ParseMenuItemChildren(menuItemNode.ChildNodes, menu);
            
            return menu;
        }

        /// <summary>
        /// Adds each recognised child element to menuItem. MenuItem children recurse through
        /// ParseMenuItem, MenuGroupItem children are created without reading their own child nodes,
        /// and other names are skipped.
        /// </summary>
        private void ParseMenuItemChildren(XmlNodeList children, UiToolstripItem menuItem)
        {
            foreach (XmlNode child in children)
            {
                var localName = child.LocalName;
                switch (localName)
                {
                    case "MenuItem":
                        var menu = ParseMenuItem(child);
                        if ((menu != null) && (!menuItem.Items.Contains(menu)))
                            menuItem.Items.Add(menu);
                        break;
                    case "MenuGroupItem":
                        var groupItem = CreateGroupMenu(child);
                        if ((groupItem != null) && (!menuItem.Items.Contains(groupItem)))
                            menuItem.Items.Add(groupItem);
                        break;
                    case "Separator":
                        // Separators get no Contains check, so every Separator element adds a new
                        // separator item.
                        var separator = CreateSeparator(child);
                        if (separator != null)
                            menuItem.Items.Add(separator);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds or updates a plain menu item from the element's attributes. ParseCommonAttributes
        /// fills the ref locals, which start out empty.
        /// </summary>
        private UiToolstripItem CreateMenu(XmlNode menuItemNode)
        {
            var attributes = menuItemNode.Attributes;

            var name = "";
            var fullName = "";
            var tooltip = "";
            var allowedProfile = string.Empty;
            var prohibitedProfile = string.Empty;
            IconHandler iconHandler = null;
            ParseCommonAttributes(
                attributes,
                ref name,
                ref fullName,
                ref tooltip,
                ref allowedProfile,
                ref prohibitedProfile,
                ref iconHandler);

            var strActionID = XmlInterpreterTools.FindAttributeValue("ActionID", attributes);
            var strMergePriority = XmlInterpreterTools.FindAttributeValue("MergePriority", attributes);
            var strImportance = XmlInterpreterTools.FindAttributeValue("Importance", attributes);

            // MergePriority and Importance are converted through XmlInterpreterTools, with
            // UiItemImportance.Medium passed in alongside the Importance string.
            int mergePriority = XmlInterpreterTools.ConvertToPriority(strMergePriority);
            var imporw = XmlInterpreterTools.ConvertToImportance(strImportance, UiItemImportance.Medium);

            UiToolstripItem menuItem = null;
            var menuManager = ApplicationBase.Instance.UI.MenuManager;

            // An item the menu manager already knows under this name is reused, and its tooltip,
            // priority, importance and visibility are overwritten. Otherwise a new UiMenuItem is
            // made from fullName and name.
            menuItem = menuManager.FindMenuItem(name);
            if (menuItem == null)
                menuItem = new UiMenuItem(fullName, name);

            menuItem.Tooltip = tooltip;
            menuItem.MergePriority = mergePriority;
            menuItem.ItemImportance = imporw;
            // Every item returned by CreateMenu starts hidden, whether it is new or reused.
            menuItem.Visible = false;
            // With no ActionID the action is left untouched. An ID that ActionManager cannot find
            // is logged and also leaves the item's existing Action in place.
            if (!string.IsNullOrEmpty(strActionID))
            {
                ActionBase action = ApplicationBase.Instance.ActionManager.Find(strActionID);
                if (action != null)
                    menuItem.Action = action;
                else
                    m_Log.ErrorFormat("Action for menu item '{0}' not found. ActionId: '{1}'.", name, strActionID);
            }

            return menuItem;
        }

        /// <summary>
        /// Uses the same attribute handling as CreateMenu, but always constructs a new
        /// UiMenuGroupItem, with no lookup of an existing item by name.
        /// </summary>
        private UiToolstripItem CreateGroupMenu(XmlNode menuItemNode)
        {
            var attributes = menuItemNode.Attributes;

            var name = "";
            var fullName = "";
            var tooltip = "";
            var allowedProfile = string.Empty;
            var prohibitedProfile = string.Empty;
            IconHandler iconHandler = null;
            ParseCommonAttributes(
                attributes,
                ref name,
                ref fullName,
                ref tooltip,
                ref allowedProfile,
                ref prohibitedProfile,
                ref iconHandler);

            var strActionID = XmlInterpreterTools.FindAttributeValue("ActionID", attributes);
            var strMergePriority = XmlInterpreterTools.FindAttributeValue("MergePriority", attributes);
            var strImportance = XmlInterpreterTools.FindAttributeValue("Importance", attributes);

            int mergePriority = XmlInterpreterTools.ConvertToPriority(strMergePriority);
            var imporw = XmlInterpreterTools.ConvertToImportance(strImportance, UiItemImportance.Medium);

            UiToolstripItem menu = new UiMenuGroupItem(fullName, name);

            menu.Tooltip = tooltip;
            menu.MergePriority = mergePriority;
            menu.ItemImportance = imporw;
            m_Log.Debug("CreateGroupMenu setting menuItem.Visible to false");
            menu.Visible = false;
            if (!string.IsNullOrEmpty(strActionID))
            {
                ActionBase action = ApplicationBase.Instance.ActionManager.Find(strActionID);
                if (action != null)
                    menu.Action = action;
                else
                    m_Log.ErrorFormat("Action for menu item '{0}' not found. ActionId: '{1}'.", name, strActionID);
            }

            return menu;
        }

        /// <summary>
        /// Separators read only MergePriority; any other attributes on the element are ignored.
        /// </summary>
        private UiToolstripItem CreateSeparator(XmlNode menuItemNode)
        {
            UiSeparator separator = new UiSeparator();

            var attributes = menuItemNode.Attributes;
            var strMergePriority = XmlInterpreterTools.FindAttributeValue("MergePriority", attributes);
            int mergePriority = XmlInterpreterTools.ConvertToPriority(strMergePriority);
            separator.MergePriority = mergePriority;
            
            return separator;
        }
        #endregion

        #region Attributes

        // Log

        static readonly ILog m_Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
