/*
 * A dialog for picking a custom CRS file, either from the recently used list or by browsing, which
 * returns the choice in SelectedCrsFile. The constructor fills the combo box from
 * RecentlyUsed.CustomCrsImportFiles and leaves OK disabled. OK is enabled once a selection with
 * non-empty text is made. Browsing adds the chosen path to the list and selects it, which enables
 * OK through the selection handler. OK copies the combo box text into SelectedCrsFile, records it
 * as recently used and closes the dialog with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Properties;
using log4net;
using System.Reflection;

namespace Cyvovo.Novapoint.Forms
{
    /// <summary>
    /// Form for selecting a custom CRS file.
    /// </summary>
    public partial class SelectCRSFileForm : Form, IContextHelp
    {
        #region Fields and Properties
        static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        private string m_SelectedCrsFile;

        public SelectCRSFileForm()
        {
            InitializeComponent();

            // set window properties
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.HelpButton = true;
            InitializeForm();
            // OK starts disabled; only m_SelectCrsFileComboBox_SelectedIndexChanged turns it on.
            m_OkButton.Enabled = false;
        }

        public string SelectedCrsFile
        {
            get { return m_SelectedCrsFile; }
            set { m_SelectedCrsFile = value; }
        }

        /// <summary>
        /// Replaces all existing entries, so a caller can call this after construction to swap out
        /// the list the constructor loaded. BeginUpdate and EndUpdate suspend redrawing while the
        /// list is rebuilt.
        /// </summary>
        public void InitializeRecentlyUsedCRSFilesList(IEnumerable<string> filenames)
        {
            this.m_SelectCrsFileComboBox.BeginUpdate();
            this.m_SelectCrsFileComboBox.Items.Clear();
            foreach (var filename in filenames)
            {
                this.m_SelectCrsFileComboBox.Items.Add(filename);
            }

            this.m_SelectCrsFileComboBox.EndUpdate();
        }

        #region IContextHelp Members

        /// <summary>
        /// ID used to get link for F1 Help of this form
        /// </summary>
        public string ContextHelpID
        {
            // The full type name serves as the help key, so renaming or moving the class changes
            // which topic is found.
            get { return GetType().FullName; }
        }

        #endregion

        /// <summary>
        /// Process help events (F1 or question mark shift help)
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling stops the title-bar help button's default pointer-help mode; help is
            // opened directly instead.
            e.Cancel = true;
            base.OnHelpButtonClicked(e);

            HelpUtility.ProcessHelpRequest(this);
        }

        public bool BinderExists { get; set; }

        /// <summary>
        /// Initialises the form
        /// </summary>
        private void InitializeForm()
        {
            // add the recently used CRS files to the list
            InitializeRecentlyUsedCRSFilesList(RecentlyUsed.CustomCrsImportFiles);
        }

        /// <summary>
        /// Sets the margin top for the control
        /// </summary>
        /// <param name="control"></param>
        /// <param name="marginTop"></param>
        private void AddMarginTop(Control control, Int32 marginTop)
        {
            if (control == null)
            {
                return;
            }

            Padding oldMargin = control.Margin;
            Padding newMargin = new Padding(oldMargin.Left, oldMargin.Top + 10, oldMargin.Right, oldMargin.Bottom);
            control.Margin = newMargin;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Reads Text rather than SelectedItem, so whatever the combo box shows is what gets
            // returned and recorded.
            this.SelectedCrsFile = m_SelectCrsFileComboBox.Text;
            RecentlyUsed.CustomCrsImportFile(this.m_SelectedCrsFile);
            DialogResult = DialogResult.OK;
        }

        private void m_BrowseFileButton_Click(object sender, EventArgs e)
        {
             FileHandlingPolicies handlingPolicies = new FileHandlingPolicies(ServiceManager.Instance);
             var crsFileFilter = Resources.CustomCrs;
             OpenFileDialog openFileDialog = handlingPolicies.CreateAndConfigureOpenDialogForFilesOnly(crsFileFilter, true);
             openFileDialog.Title = Resources.SelectCustomCrsFile;
             if (openFileDialog.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm) == DialogResult.OK)
             {
                 // Add returns the new index. Selecting it raises SelectedIndexChanged, which
                 // enables OK. Choosing the same path twice adds it twice.
                 int index = m_SelectCrsFileComboBox.Items.Add(openFileDialog.FileName);
                 m_SelectCrsFileComboBox.SelectedIndex = index;
             }
        }

        private void m_SelectCrsFileComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.m_OkButton.Enabled = (!String.IsNullOrEmpty(m_SelectCrsFileComboBox.Text));
        }
    }
}
