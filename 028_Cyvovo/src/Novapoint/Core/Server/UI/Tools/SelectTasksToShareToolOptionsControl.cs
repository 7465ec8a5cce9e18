using System;
using System.Reflection;
using System.Windows.Forms;
using QuadriBIMClientAPI.Model;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Properties;
using log4net;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using MessageBox = System.Windows.Forms.MessageBox;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;
using ControlBindingsCollection = System.Windows.Forms.ControlBindingsCollection;
using ICollection = System.Collections.ICollection;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace Cyvovo.Novapoint.Core.Server.UI.Tools
{
    public partial class SelectTasksToShareToolOptionsControl : RibbonToolOptionsControl
    {
		private static readonly IUserLog m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private UiRibbonButton m_button;

        public SelectTasksToShareToolOptionsControl()
        {
            CreateRibbonUI();
        }
        
        public override Type ToolOptionsType
        {
            get { return typeof(ShareToolOptions); }
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            UpdateButtonText();
        }

        private void SelectTasksToShare_Clicked(object sender, EventArgs e)
        {
            ShareToolOptions options = Options as ShareToolOptions;
            if (options != null)
            {
                try
                {
                    string quadriModelName = Utilities.GetQuadriModelNameFromQuadriModel(options.CurrentModel);

                    bool connected = false;
                    if (ServerManagerFactory.Instance().isConnected(Utilities.getWorksetProperties(options.CurrentModel))
                        || ServerUI.QuadriDCMConnect(quadriModelName, out connected))
                    {
                        if (!connected)
                        {
                            ServerProperties serverProperties = Utilities.getWorksetProperties(quadriModelName);
                            if (!ServerManagerFactory.Instance().isConnected(serverProperties))
                            {
                                m_log.Error("Could not connect to server '" + serverProperties.ServerName + "'.");
                                MessageBox.Show(string.Format(ResourceDialogStrings.CouldNotConnectToServer, serverProperties.ServerName), ResourceDialogStrings.Error,
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                        Cursor.Current = Cursors.WaitCursor;

                        QuadriInstanceInfo quadriInstanceInfo = ServerManagerFactory.Instance().getQuadriInstanceInfo();
                        if (quadriInstanceInfo != null && quadriInstanceInfo.ShareSelectedTasksSupport)
                        {
                            options.OpenSelectTasksToShareDialog();
                        }
                        else
                        {
                            VnMessageBox.Show(ApplicationBase.Instance.MainForm, Resource1.SelectTasksToShare_Error_NotSupportedByServer, Resource1.ShareSelectedTitle, MessageBoxButtons.OK, VnMessageBoxIcon.Exclamation);
                        }
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void UpdateButtonText()
        {
            ShareToolOptions options = Options as ShareToolOptions;
            if (options == null)
            {
                return;
            }
            if (m_button == null)
            {
                return;
            }

            string title = Resource1.SelectTasksToShare_ButtonText;

            if (options.ShareAll)
            {
                m_button.Text = title + " (" + Resource1.SelectTasksToShare_ButtonText_ShareAll + ")";
            }
            else if (options.ItemsToShare != null)
            {
                m_button.Text = title + " (" + options.TasksToShareCount + ")";
            }
        }
    }
}
