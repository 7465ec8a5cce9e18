/*
 * Registers views described by View elements with the application's window manager. Each View is
 * checked against its feature toggle and its ClassID is resolved to a type. A view already in the
 * window manager with exactly that type is reused; otherwise a new instance is created and given
 * its ID, text, icons and tooltips. Plugin types from Plugins children are appended before
 * InitializePlugins runs and the view is added to Views.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Core.UI.Configuration
{
    // /UI/Views
    [Handles(UIConstants.ViewsElement)]
    internal class ViewsSectionHandler : UIConfigurationSectionHandler
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Read(XmlNode viewsNode, string configurationContext)
        {
            if (viewsNode == null)
                return;

            if (viewsNode.NodeType != XmlNodeType.Element)
                return;

            var nodes = viewsNode.ChildNodes;

            // Only children named View are parsed; every other node is ignored.
            foreach (XmlNode node in nodes)
            {
                var attr = node.LocalName;
                switch (attr)
                {
                    case "View":
                        // Catching per view keeps one bad View element from stopping the rest; the
                        // full element XML is logged so the element can be found.
                        try
                        {
                            ParseView(node);
                        }
                        catch (Exception ex)
                        {
                            m_Log.Error(string.Format("Exception in {0}. See details below..", node.OuterXml), ex);
                        }
                        break;
                }
            }
        }

        private void ParseView(XmlNode viewNode)
        {
            if (viewNode == null)
                return;

            if (viewNode.NodeType != XmlNodeType.Element)
                return;

            // Feature toggle check
            if (!IsItemEnabledByFeatureToggle((XmlElement)viewNode))
                return;

            var id = string.Empty;
            var text = string.Empty;
            var tooltip = string.Empty;
            var tooltipTitle = string.Empty;
            var tooltipDescription = string.Empty;
            IconHandler miniIconHandler = null;

            var attrColl = viewNode.Attributes;
            // Common attributes are filled by reference; whatever is not set stays empty or null.
            ParseCommonAttributes(attrColl, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDescription, ref miniIconHandler);

            var classIdValue = XmlInterpreterTools.FindAttributeValue("ClassID", attrColl);
            var tooltipImage = XmlInterpreterTools.FindAttributeValue("TooltipImage", attrColl);
            var testView = XmlInterpreterTools.FindAttributeValue("TestView", attrColl);

            // The type lookup ignores case and returns null instead of throwing when the type
            // cannot be found, which the check below handles.
            var viewTypeToFind = Type.GetType(classIdValue, false, true);
            if (null == viewTypeToFind)
            {
                m_Log.ErrorFormat("Could not get the view type '{0}'", classIdValue);
                return;
            }

            var alreadyDefinedViews = ApplicationBase.Instance.UI.WindowManager.Views;
            UiViewBase view = null;
            foreach (UiViewBase currentDefView in alreadyDefinedViews)
            {
                // The comparison is on exact type, so a view of a derived class does not count as
                // a match.
                if (currentDefView.GetType() == viewTypeToFind)
                {
                    view = currentDefView;
                    break;
                }
            }

            if (view == null)
            {
                // The type is instantiated through a parameterless constructor. A type without one
                // throws, and Read catches and logs that. A type that is not a UiViewBase gives
                // null from the as-cast and is reported below.
                view = viewTypeToFind.InvokeMember(null, BindingFlags.CreateInstance, null, null, null) as UiViewBase;
                if (view == null)
                {
                    m_Log.ErrorFormat("Unable to make an instance of the view '{0}'.", viewTypeToFind.FullName);
                    return;
                }

                // Identity, text, icons and tooltips are set only on a newly created view; a
                // reused view keeps the values it already had.
                view.ID = id;
                view.Text = text;

                if (miniIconHandler != null)
                {
                    view.Image = miniIconHandler.GetSmallestIcon();
                    view.Icons = miniIconHandler;
                }

                view.Tooltip = tooltip;
                view.TooltipTitle = tooltipTitle;
                view.TooltipDescription = tooltipDescription;
                SetToolTipImage(view, tooltipImage);
                view.TestView(testView);
            }

            // plugins
            XmlNodeList nodes = viewNode.ChildNodes;
            foreach (XmlNode childNode in nodes)
            {
                var childElm = childNode as XmlElement;
                // Only element children named Plugins are read, and their Plugin entries are
                // appended to view.PluginTypes, which on a reused view may already hold entries.
                if (childElm != null && childNode.LocalName == "Plugins")
                    ParseViewPlugins(childNode, view.PluginTypes);
            }

            // Plugins are initialized after every Plugins child has been parsed, so all listed
            // types are known at that point.
            view.InitializePlugins();

            ApplicationBase.Instance.UI.WindowManager.Views.Add(view);
        }

        private void SetToolTipImage(UiViewBase view, string tooltip, System.Drawing.Image defaultImage = null)
        {
            if (null == view)
                throw new ArgumentNullException("view");

            // The TooltipImage attribute value is passed to LoadLargestIcon. If that yields no
            // image and no default is passed, TooltipImage is left unchanged.
            var toolTipImage = LoadLargestIcon(tooltip);
            if (toolTipImage != null)
            {
                view.TooltipImage = toolTipImage;
                m_Log.Debug(string.Format("Set view '{0}' tooltip image to '{1}'", view.Name, tooltip));
            }
            else if (defaultImage != null)
            {
                view.TooltipImage = defaultImage;
                m_Log.Debug(string.Format("Override view '{0}' tooltip image using default image", view.Name));
            }
        }

        private void ParseViewPlugins(XmlNode pluginsNode, List<Type> pluginTypes)
        {
            var nodes = pluginsNode.ChildNodes;

            foreach (XmlNode node in nodes)
            {
                if (node is XmlElement && node.LocalName == "Plugin")
                {
                    var type = ParseViewPlugin(node);
                    if (!string.IsNullOrEmpty(type))
                    {
                        try
                        {
                            // Type.GetType throws here on an unknown name, so each failed plugin
                            // is logged as a warning and skipped without affecting the others.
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

        private string ParseViewPlugin(XmlNode pluginNode)
        {
            // A null or non-element node gives an empty string, which the caller logs as an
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
