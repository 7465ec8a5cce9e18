/*
 * Builds toolbars from the Toolbars configuration element and registers them with the
 * application's toolbar manager. Read hands each Toolbar child to ParseToolbar. ParseToolbar
 * reuses a toolbar already registered under the same ID, or creates, registers and hides a new
 * one. Each ToolbarItem or Separator child then becomes an item appended to that toolbar.
 * Separators take a merge priority from their attributes; toolbar items also take an importance
 * and an action.
 */
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;

namespace Cyvovo.Core.UI.Configuration
{
    [Handles(UIConstants.ToolBarsElement)]
    internal class ToolbarsSectionHandler : UIConfigurationSectionHandler
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Read(XmlNode toolbarsNode, string configurationContext)
        {
            if (toolbarsNode == null)
                return;

            //Read all toolbars.
            var toolbarNodes = toolbarsNode.ChildNodes;

            // Only children named Toolbar are parsed; any other node, including comments and
            // whitespace, is skipped.
            foreach (XmlNode node in toolbarNodes)
            {
                var attr = node.LocalName;
                switch (attr)
                {
                    case "Toolbar":
                        ParseToolbar(node);
                        break;
                }
            }
        }

        private void ParseToolbar(XmlNode toolbarNode)
        {
            if (toolbarNode == null)
                return;

            // Attributes are read only from element nodes.
            if (toolbarNode.NodeType != XmlNodeType.Element)
                return;

            var id = string.Empty;
            var text = string.Empty;
            var tooltip = string.Empty;
            var tooltipTitle = string.Empty;
            var tooltipDescription = string.Empty;
            IconHandler miniIconHandler = null;

            var attributes = toolbarNode.Attributes;
            // Id, text, tooltips and the icon handler are filled by reference; whatever is not set
            // keeps the empty or null defaults above.
            ParseCommonAttributes(attributes, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDescription, ref miniIconHandler);

            var uiToolbarManager = ApplicationBase.Instance.UI.ToolbarManager;

            var toolbar = uiToolbarManager.FindToolbar(id);

            // An existing toolbar keeps its earlier text, tooltip and image and only its item list
            // grows, so a second Toolbar element with the same ID adds its items to the first one.
            if (toolbar == null)
            {
                toolbar = new UiToolbar(text, id);
                uiToolbarManager.Toolbars.Add(toolbar);
                toolbar.Tooltip = tooltip;
                if (miniIconHandler != null)
                    toolbar.Image = miniIconHandler.GetBestFitIcon(toolbar.PreferredIconSize);

                m_Log.Debug("ParseToolbar setting toolbar.Visible to false");
                // New toolbars start hidden.
                toolbar.Visible = false;
            }

            var toolbarItemNodes = toolbarNode.ChildNodes;

            foreach (XmlNode node in toolbarItemNodes)
            {
                var uiToolbar = ParseToolbarItem(node);
                // Unrecognized child nodes yield null and are not added.
                if (uiToolbar != null)
                    toolbar.Items.Add(uiToolbar);
            }
        }

        private UiToolstripItem ParseToolbarItem(XmlNode toolbarItemNode)
        {
            UiToolstripItem itemResult = null;
            if (toolbarItemNode == null)
                return null;

            // Element names other than ToolbarItem and Separator leave the result null.
            switch (toolbarItemNode.LocalName)
            {
                case "ToolbarItem":
                    itemResult = CreateToolbar(toolbarItemNode);
                    break;
                case "Separator":
                    itemResult = CreateSeparator(toolbarItemNode);
                    break;
            }

            return itemResult;
        }

        private UiToolbarItem CreateToolbar(XmlNode toolbarItemNode)
        {
            var tbAttributes = toolbarItemNode.Attributes;
            var id = XmlInterpreterTools.FindAttributeValue("ID", tbAttributes);
            var actionId = XmlInterpreterTools.FindAttributeValue("ActionID", tbAttributes);
            var mergePriorityString = XmlInterpreterTools.FindAttributeValue("MergePriority", tbAttributes);
            var importanceValue = XmlInterpreterTools.FindAttributeValue("Importance", tbAttributes);

            var mergePriority = XmlInterpreterTools.ConvertToPriority(mergePriorityString);
            // ConvertToImportance is given Medium as its fallback value.
            var importance = XmlInterpreterTools.ConvertToImportance(importanceValue, UiItemImportance.Medium);
            // The action is looked up by the ActionID attribute in the application's action
            // manager and assigned as returned.
            var action = ApplicationBase.Instance.ActionManager.Find(actionId);
            // The item is created with empty text and the configured ID.
            var uiToolbarItem = new UiToolbarItem("", id);

            uiToolbarItem.MergePriority = mergePriority;
            uiToolbarItem.ItemImportance = importance;
            uiToolbarItem.Action = action;

            return uiToolbarItem;
        }

        private UiToolstripItem CreateSeparator(XmlNode toolbarItemNode)
        {
            // A separator reads only the MergePriority attribute; no other attributes are read.
            UiToolstripItem separator = new UiSeparator();
            var attrColl = toolbarItemNode.Attributes;
            var mergePriorityString = XmlInterpreterTools.FindAttributeValue("MergePriority", attrColl);
            var mergePriority = XmlInterpreterTools.ConvertToPriority(mergePriorityString);
            separator.MergePriority = mergePriority;

            return separator;
        }
    }
}
