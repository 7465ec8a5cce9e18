using System.IO;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.UI;

namespace Cyvovo.Core.Application.Configuration
{
    /// <summary>
    /// Reads layout files: a Layout root (namespace Cyvovo.Core.UI.Layout) whose UI element holds
    /// the Application layout (main window, menus, toolbars, ribbons, containers) or the user's
    /// dock layout (SandDockLayout).
    /// </summary>
    public static class ApplicationLayoutReader
    {
        /// <summary>
        /// Reads the application layout: where the main window, its bars and its windows are.
        /// </summary>
        public static void LoadApplicationLayout(string filename)
        {
            foreach (XmlNode uiNode in ReadUiNodes(filename))
            {
                ConfigurationManager.Instance.LoadApplicationLayout(uiNode);
            }
        }

        /// <summary>
        /// Reads a user or extension layout: how the views are docked.
        /// </summary>
        public static void Load(string filename)
        {
            string componentType = Path.GetFileNameWithoutExtension(filename ?? string.Empty);
            foreach (XmlNode uiNode in ReadUiNodes(filename))
            {
                ConfigurationManager.Instance.LoadLayout(uiNode, componentType);
            }
        }

        private static XmlNode[] ReadUiNodes(string filename)
        {
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
            {
                m_Log.WarnFormat("Layout file '{0}' not found", filename);
                return new XmlNode[0];
            }
            var document = new XmlDocument { XmlResolver = null };
            try
            {
                document.Load(filename);
            }
            catch (XmlException e)
            {
                m_Log.Error("Layout file '" + filename + "' is no valid XML", e);
                return new XmlNode[0];
            }
            var uiNodes = new System.Collections.Generic.List<XmlNode>();
            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.LocalName == ApplicationLayoutXmlTags.TAG_UI)
                {
                    uiNodes.Add(node);
                }
            }
            return uiNodes.ToArray();
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
