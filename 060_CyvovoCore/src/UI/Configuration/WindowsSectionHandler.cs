/*
 * Turns each Window element of the Windows configuration into a window definition and adds it to
 * the window manager's WindowDefinitions. A definition carries the ID, text, tooltip and smallest
 * icon, along with the window type resolved from ClassID. It also holds the plugin types listed
 * under Plugins children. Windows are not instantiated here; only their type is stored. A window
 * whose type cannot be resolved is logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Core.UI.Configuration
{
    // /UI/Windows
    [Handles(UIConstants.WindowsElement)]
    internal class WindowsSectionHandler : UIConfigurationSectionHandler
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Read(XmlNode windowsNode, string configurationContext)
        {
            if (windowsNode == null)
                return;

            if (windowsNode.NodeType != XmlNodeType.Element)
                return;

            var nodes = windowsNode.ChildNodes;

            foreach (XmlNode node in nodes)
            {
                var elm = node as XmlElement;
                // Non-element nodes and elements other than Window are skipped.
                if (elm == null || elm.LocalName != "Window")
                    continue;

                ParseWindow(node);
            }
        }

        private void ParseWindow(XmlNode windowNode)
        {
            if (windowNode == null)
                return;

            if (windowNode.NodeType != XmlNodeType.Element)
                return;

            var id = "";
            var text = "";
            var tooltip = "";
            var tooltipTitle = string.Empty;
            var tooltipDescription = string.Empty;
            IconHandler miniIconHandler = null;

            var attrColl = windowNode.Attributes;
            // Common attributes are filled by reference; those not set keep the empty defaults
            // above.
            ParseCommonAttributes(attrColl, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDescription, ref miniIconHandler);

            var classIdValue = XmlInterpreterTools.FindAttributeValue("ClassID", attrColl);

            // Any exception inside this block, such as an unresolved ClassID, is logged with the
            // ClassID. That window is not added, and the remaining windows are still read.
            try
            {
                // The lookup ignores case and throws when the type is not found, which sends
                // control to the catch below.
                var windowTypeToLoad = Type.GetType(classIdValue, true, true);
                var windowDefinition = new UiWindowDefinition(id);
                if (miniIconHandler != null)
                    windowDefinition.Image = miniIconHandler.GetSmallestIcon();
                windowDefinition.Text = text;
                windowDefinition.Tooltip = tooltip;
                windowDefinition.WindowType = windowTypeToLoad;

                var nodes = windowNode.ChildNodes;
                foreach (XmlNode node in nodes)
                {
                    var elm = node as XmlElement;
                    if (elm != null && elm.LocalName == "Plugins")
                        ParseWindowPlugins(node, windowDefinition.PluginTypes);
                }

                // The definition is added only after type resolution and plugin parsing have
                // finished without an exception.
                ApplicationBase.Instance.UI.WindowManager.WindowDefinitions.Add(windowDefinition);
            }
            catch (Exception ex)
            {
                m_Log.Error(string.Format("Failed to read window definition ('{0}')", classIdValue), ex);
            }
        }

        private void ParseWindowPlugins(XmlNode pluginsNode, List<Type> pluginTypes)
        {
            var nodes = pluginsNode.ChildNodes;

            foreach (XmlNode node in nodes)
            {
                if (node is XmlElement && node.LocalName == "Plugin")
                {
                    var type = ParseWindowPlugin(node);
                    if (!string.IsNullOrEmpty(type))
                    {
                        try
                        {
                            // A plugin type that cannot be loaded is logged as a warning and
                            // skipped; the window definition itself is still added.
                            var typeToLoad = Type.GetType(type, true, true);
                            pluginTypes.Add(typeToLoad);
                        }
                        catch (Exception ex)
                        {
                            m_Log.Warn("Unable to load plugin '" + type + "' for window", ex);
                        }
                    }
                    else
                        m_Log.WarnFormat("Invalid window plugin element in config file: {0}", node.OuterXml);
                }
            }
        }

        private string ParseWindowPlugin(XmlNode pluginNode)
        {
            // A null or non-element node yields an empty string, which the caller reports as an
            // invalid plugin element.
            if (pluginNode == null)
                return "";

            if (pluginNode.NodeType != XmlNodeType.Element)
                return "";

            var attrColl = pluginNode.Attributes;
            var classIdValue = XmlInterpreterTools.FindAttributeValue("ClassID", attrColl);
            return classIdValue;
        }
    }
}
