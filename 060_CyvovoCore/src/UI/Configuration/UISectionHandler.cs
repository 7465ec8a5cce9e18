/*
 * Dispatches each child of the UI configuration element to the section handler created for that
 * child's name, and logs handlers that take more than 50 milliseconds. Any exception from a child
 * is logged with the node name and rethrown, so reading stops at the first failing section.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.UI.Configuration
{
    // /UI
    [Handles(UIConstants.UIElement)]
    internal class UISectionHandler : ConfigurationSectionHandlerBase
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Read(XmlNode uiNode, string configurationContext)
        {
            var nodes = uiNode.ChildNodes;

            foreach (XmlNode node in nodes)
            {
                try
                {
                    // The created handler must be a UIConfigurationSectionHandler, otherwise the
                    // cast throws into the catch below; a null result skips the node.
                    var handler = (UIConfigurationSectionHandler)SectionHandlersConfiguration.Instance.CreateSectionHandler(node.Name);
                    if (handler == null)
                        continue;

                    var sw = Stopwatch.StartNew();
                    handler.ResourceAssemblyMap = ResourceAssemblyMap;
                    handler.Read(node, configurationContext);
                    var microsec = sw.ElapsedMilliseconds;
                    if (microsec > 50)
                        m_Log.DebugFormat("UI handler {0} used {1} ms", handler.GetType(), microsec);
                }
                catch (Exception ex)
                {
                    m_Log.Error("Error reading configuration '" + node.Name + "'", ex);
                    throw;
                }
            }
        }
    }
}
