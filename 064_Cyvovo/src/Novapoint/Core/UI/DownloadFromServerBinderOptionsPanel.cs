using System;

namespace Cyvovo.Novapoint.Core.UI
{
    public partial class DownloadFromServerBinderOptionsPanel : Cyvovo.Core.UI.OptionsPanel
    {
        public DownloadFromServerBinderOptionsPanel()
            : base(Cyvovo.Novapoint.Properties.Settings.Default)
        {
            this.InitializeComponent();
            this.MenuText = Cyvovo.Novapoint.Properties.Resources.MenuText_Server;
            this.HeaderText = Cyvovo.Novapoint.Properties.Resources.HeaderText_Download_from_Server_Binder_Path;
        }

        #region OptionsPanel overrides
        /// <summary>
        /// Overrides the StartupInit Function. Manages the Control / Method flow
        /// </summary>
        /// <returns></returns>
        public override bool StartupInit()
        {
            InitPanel();
            return base.StartupInit();
        }

        /// <summary>
        /// Overrides the Reset function.
        /// <para>
        /// If Cancel button was pressed in the Options Dialog, values are set to stored values
        /// </para>
        /// </summary>
        /// <returns></returns>
        public override bool Reset()
        {
            InitPanel();
            return base.Reset();
        }

        /// <summary>
        /// Init the Panel components values
        /// </summary>
        private void InitPanel()
        {   
            
            // Loads the stored path so that the panel matches the saved setting on startup and
            // after Cancel.
            this.CustomPath = Core.NovapointConfiguration.DownloadFromServerCustomBinderPath;
        }

        /// <summary>
        /// When User has accepted options, this function sets stored settings values.
        /// </summary>
        /// <returns></returns>
        public override bool UpdateAppSettings()
        {           
            Core.NovapointConfiguration.DownloadFromServerCustomBinderPath = this.CustomPath;
            // Always reports success; the path is stored as shown, without any check on it.
            return true;
        }

        #endregion

        #region Properties
        /// <summary>
        /// The text box is read-only, so this value changes only through the browse dialog, the
        /// default button or InitPanel.
        /// </summary>
        private string CustomPath
        {
            get { return textBox1.Text; }
            set { textBox1.Text = value; }
        }
        #endregion

        #region Private UI Handler
        private void m_SelectPathButton_Click(object sender, EventArgs e)
        {
            Cyvovo.Core.UI.Utils.BaseFolderBrowserHelper folderBrowser = Cyvovo.Core.UI.Utils.BaseFolderBrowserHelper.Create();
            // Opens the dialog at the path currently shown.
            folderBrowser.SelectedPath = this.CustomPath;
            System.Windows.Forms.DialogResult result = folderBrowser.BrowseFolder();
            // Any other result, such as cancel, leaves the shown path unchanged.
            if (result == System.Windows.Forms.DialogResult.OK)
                this.CustomPath = folderBrowser.SelectedPath;
        }

        private void m_ResetToDefaultButton_Click(object sender, EventArgs e)
        {
            // Writes the stored setting at once rather than on accept, so a later Reset reloads
            // the default path, not the one shown before.
            Core.NovapointConfiguration.DownloadFromServerCustomBinderPath = Core.NovapointConfiguration.DownloadFromServerDefaultBinderPath;
            this.CustomPath = Core.NovapointConfiguration.DownloadFromServerDefaultBinderPath;
        }

        #endregion
    }
}
