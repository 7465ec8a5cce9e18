/*
 * Holds the settings for external delivery: whether export goes to a connection, which provider,
 * project, repository and objects it targets, and whether the controls are enabled.
 * DoExportToConnection, Enabled and ShowConnectorUiAtReExport call NotifyChange only when the
 * value actually changes. The Connected* properties are plain storage and raise no notification.
 * Reset turns export off, clears the connection fields and enables the controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Defines all the options available in the external delivery tool.
    /// </summary>
    public class ExternalDeliveryToolOptions : ToolOptions
    {
        #region Private attributes

        private bool m_DoExportToConnection;
        private bool m_Enabled;
        #endregion

        /// <summary>
        /// Reset all tool options to default values.
        /// </summary>
        public override void Reset()
        {
            // Reset leaves ShowConnectorUiCheckbox, ShowConnectorUiAtReExport and
            // ConnectedSelectionIdPathList as they are.
            DoExportToConnection = false;

            ConnectedProject = String.Empty;
            ConnectedServiceProvider = String.Empty;
            ConnectedRepositoryId = String.Empty;
            // ConnectedObjects has no initializer, so it is cleared only when a list has been
            // assigned; a null list stays null.
            if (ConnectedObjects != null)
            {
                ConnectedObjects.Clear();
            }
            Enabled = true;
        }

        public bool DoExportToConnection
        {
            get { return m_DoExportToConnection; }
            set
            {
                // Returning early on an equal value keeps NotifyChange from firing for assignments
                // that change nothing.
                if (value == m_DoExportToConnection)
                    return;
                m_DoExportToConnection = value;
                NotifyChange();
            }
        }

        public bool ShowConnectorUiCheckbox { get; set; }

        public bool ShowConnectorUiAtReExport
        {
            // Backed by the application settings object rather than a field, so every instance
            // reads and writes the same ShowConnectorUi value.
            get { return Settings.Default.ShowConnectorUi; }
            set
            {
                if (value == Settings.Default.ShowConnectorUi)
                    return; 
                Settings.Default.ShowConnectorUi = value;
                NotifyChange();
            }
        }

        public bool IsConnectorChanged(string compareConnector)
        {
            // True when the given name differs from ConnectedServiceProvider; string.Equals on
            // strings compares ordinally and case-sensitively.
            return !compareConnector.Equals(ConnectedServiceProvider);
        }

        public string ConnectedProject { get; set; }
        
        public string ConnectedRepositoryId { get; set; }

        public List<string> ConnectedObjects { get; set; }

        public string ConnectedServiceProvider { get; set; }

        public List<string> ConnectedSelectionIdPathList { get; set; }

        /// <summary>
        /// Enabled or disable the controls in the UI. E.g. if the user is logged out from ExternalDeliveryConnection-service.
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value == m_Enabled)
                    return;
                m_Enabled = value;
                NotifyChange();
            }
        }
    }
}
