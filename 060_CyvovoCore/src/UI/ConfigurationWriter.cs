/*
 * Writes the UI section of a component's command file through a caller-supplied XmlWriter. Save
 * sets the component type on the shared ConfigurationManager and opens a UI element in the config
 * namespace. It then writes a Menus element from the application's menu manager and a Toolbars
 * element from its toolbar manager, and closes UI. Every element uses the same namespace string,
 * and each writer method closes exactly the elements it opens, so calls can be nested without
 * unbalancing the document.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Application;
using log4net;

namespace Cyvovo.Core.UI
{
    // Write a command file for the component given
    internal class ConfigurationWriter
    {
        #region Construction and destruction
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private ConfigurationManager m_ConfigManager;
        private ConfigurationWriter() { }
        public ConfigurationWriter(ConfigurationManager manager)
        {
            m_ConfigManager = manager;
        }
        #endregion // Construction and destruction

        #region Functions
        /// <summary>
        /// The caller owns the document: it must start the document before calling and end it
        /// after. This method only adds one balanced UI element. Menus are always written before
        /// Toolbars. The method reads the live menu and toolbar managers from the running
        /// application, so it reflects current state, not what was loaded. It returns true on every
        /// path that reaches the end, and any writer exception propagates to the caller.
        /// </summary>
        public bool Save(XmlWriter xmlWriter, string componentType)
        {
            xmlWriter.WriteStartElement("UI", "Cyvovo.Core.UI.Config");
            ConfigManager.CurrentComponentType = componentType;

            UiMenuManager menuManager = ApplicationBase.Instance.UI.MenuManager;
            SaveMenus(xmlWriter, menuManager);

            UiToolbarManager toolbarsManager = ApplicationBase.Instance.UI.ToolbarManager;
            SaveToolbars(xmlWriter, toolbarsManager);

            xmlWriter.WriteEndElement();   // End UI
            return true;
        }

        /// <summary>
        /// Writes a Menus element even when the main menu holds nothing. The main menu is passed as
        /// it stands and may be null if none was created.
        /// </summary>
        private void SaveMenus(XmlWriter xmlWriter, UiMenuManager manager)
        {
            UiMenubar mainMenu = manager.MainMenu;

            // Menus
            xmlWriter.WriteStartElement("Menus", "Cyvovo.Core.UI.Config");

            // Main Menu
            SaveMainMenu(xmlWriter, mainMenu);

            // End Menus
            xmlWriter.WriteEndElement();
        }

        private void SaveMainMenu(XmlWriter xmlWriter, UiMenubar mainMenu)
        {
            
        }

        /// <summary>
        /// Emits one Toolbar element per toolbar in the manager's order. An empty collection still
        /// yields an empty Toolbars element.
        /// </summary>
        private void SaveToolbars(XmlWriter xmlWriter, UiToolbarManager manager)
        {
            // Begin Toolbars
            xmlWriter.WriteStartElement("Toolbars", "Cyvovo.Core.UI.Config");

            var toolbars = manager.Toolbars;
            foreach (var toolbar in toolbars)
            {
                SaveToolbar(xmlWriter, toolbar);
            }

            // End Toolbars
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Each toolbar is written with its ID and Text as attributes, followed by one child per
        /// item in the toolbar's Items collection. The element is closed only after all items, so
        /// item output nests inside its toolbar.
        /// </summary>
        private void SaveToolbar(XmlWriter xmlWriter, UiToolbar toolbar)
        {
            xmlWriter.WriteStartElement("Toolbar", "Cyvovo.Core.UI.Config");
            xmlWriter.WriteAttributeString("ID", toolbar.ID);
            xmlWriter.WriteAttributeString("Text", toolbar.Text);

            foreach (var item in toolbar.Items)
            {
                SaveToolbarItem(xmlWriter, item);
            }

            xmlWriter.WriteEndElement();
        }

        private void SaveToolbarItem(XmlWriter xmlWriter, UiToolstripItem item)
        { }

        private void SaveViews(XmlWriter xmlWriter, object manager)
        { }

        private void SaveViewDefinition(XmlWriter xmlWriter, object form)
        {
            // Begin View
            xmlWriter.WriteStartElement("View", "Cyvovo.Core.UI.Config");

            // End View
            xmlWriter.WriteEndElement();
        }

        private void SavePlugins(XmlWriter xmlWriter, List<string> plugins)
        {
            if (plugins == null)
                return;

            if (plugins.Count == 0)
                return;

            // Begin Plugins
            xmlWriter.WriteStartElement("Plugins", "Cyvovo.Core.UI.Config");

            foreach (string plugin in plugins)
            {
                xmlWriter.WriteStartElement("Plugin", "Cyvovo.Core.UI.Config");
                xmlWriter.WriteAttributeString("ClassID", plugin);
                xmlWriter.WriteEndElement();
            }

            // End Plugins
            xmlWriter.WriteEndElement();
        }

        private void SaveViewCommands(XmlWriter xmlWriter, List<string> viewCommands)
        {
            if (viewCommands == null)
                return;

            if (viewCommands.Count == 0)
                return;

            // Begin Commands
            xmlWriter.WriteStartElement("Commands", "Cyvovo.Core.UI.Config");

            foreach (string viewCommand in viewCommands)
            {
                xmlWriter.WriteStartElement("ViewCommand", "Cyvovo.Core.UI.Config");
                xmlWriter.WriteAttributeString("ActionID", viewCommand);
                xmlWriter.WriteEndElement();
            }

            // End Commands
            xmlWriter.WriteEndElement();
        }

        private void SaveViewArguments(XmlWriter xmlWriter, Dictionary<string, string> arguments)
        {
            if (arguments == null)
                return;

            foreach (var argument in arguments)
            {
                xmlWriter.WriteStartElement("ViewArgument", "Cyvovo.Core.UI.Config");
                xmlWriter.WriteAttributeString("Name", argument.Key);
                xmlWriter.WriteAttributeString("Value", argument.Value);
                xmlWriter.WriteEndElement();
            }
        }
        #endregion // Functions

        #region Properties

        public ConfigurationManager ConfigManager
        {
            get { return m_ConfigManager; }
        }

        #endregion
    }
}
