/*
 * Modal dialog that lets the user take entries out of a list of search paths and reports which
 * ones were taken out. The list passed in is edited in place, while a copy made at construction is
 * used when the user cancels. Each removal, by button or by double-click, drops the entry from
 * both that list and the list box and appends it to RemovedPaths. Callers read SearchPaths and
 * RemovedPaths after RunDialog returns.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    /// <summary>
    /// Dialog for editing Orthophoto search path
    /// </summary>
    public partial class OrthophotoRemovePathsForm : Form, IContextHelp
    {
        #region Fields
        /// <summary>
        /// Same list instance the caller passed in, so removals are visible to the caller; after
        /// Cancel it points at the snapshot instead.
        /// </summary>
        private List<string> m_SearchPaths;
        /// <summary>
        /// Snapshot of the incoming paths, taken before any edits.
        /// </summary>
        private List<string> m_OriginalSearchPaths;
        private List<string> m_RemovedPaths;
        #endregion

        #region Constructor/Destructor
        public OrthophotoRemovePathsForm(List<string> searchPaths)
        {
            InitializeComponent();

            m_SearchPaths = searchPaths;
            m_OriginalSearchPaths = new List<string>(m_SearchPaths);
            m_RemovedPaths = new List<string>();

            if (m_SearchPaths != null)
            {
                foreach (string path in m_SearchPaths)
                {
                    m_ListBoxSearchPaths.Items.Add(path);
                }
            }

            // Stays disabled until the user clicks in the list box.
            m_ButtonRemovePath.Enabled = false;
        }
        #endregion

        /// <summary>
        /// Form load event
        /// </summary>
        private void OrthophotoRemoveSourceForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Show the dialog
        /// </summary>
        internal bool RunDialog()
        {
            ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm);
            // The result is true however the dialog was closed, so callers must look at
            // DialogResult or RemovedPaths to tell OK from Cancel.
            return true;
        }

        /// <summary>
        /// Cancel button event
        /// </summary>
        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            // Swapping the reference makes SearchPaths return the contents as they were when the
            // dialog opened.
            m_SearchPaths = m_OriginalSearchPaths; // Put back the old path
            m_RemovedPaths.Clear();
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void m_OkButton_Click(object sender, EventArgs e)
        {
        }

        #region IContextHelp Members

        public string ContextHelpID
        {
            // The form's full type name serves as its help topic id.
            get { return this.GetType().FullName; }
        }

        #endregion

        public List<string> SearchPaths
        {
            get { return m_SearchPaths; }
        }

        public List<string> RemovedPaths
        {
            get { return m_RemovedPaths; }
        }

        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            // Cancelling before the base call stops WinForms from entering its what's-this help
            // mode, so only the help request below runs.
            e.Cancel = true;

            base.OnHelpButtonClicked(e);

            // process the help request for the current help id
            HelpUtility.ProcessHelpRequest(this);
        }
        private void m_ListBoxSearchPaths_Click(object sender, EventArgs e)
        {
            m_ButtonRemovePath.Enabled = true;
        }

        private void m_ButtonRemovePath_Click(object sender, EventArgs e)
        {
            // ToList copies the selection first, because removing from Items changes SelectedItems
            // while it is being enumerated. List.Remove drops only the first equal string, so with
            // duplicate paths each selected entry removes one occurrence.
            foreach( string path in m_ListBoxSearchPaths.SelectedItems.OfType<string>().ToList())
            {
                m_SearchPaths.Remove(path);
                m_ListBoxSearchPaths.Items.Remove(path);
                m_RemovedPaths.Add(path);
            }
            m_ButtonRemovePath.Enabled = false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void m_ListBoxSearchPaths_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int index = m_ListBoxSearchPaths.SelectedIndex;

            // SelectedIndex is -1 when nothing is selected. The index must also fit m_SearchPaths,
            // because removal by position assumes both lists are in the same order. Example: with
            // paths A, B, C and B double-clicked, the index is 1, so B is added to RemovedPaths
            // and removed from both lists.
            if ((index >= 0) && (index < m_ListBoxSearchPaths.Items.Count) && (index < m_SearchPaths.Count))
            {
                m_RemovedPaths.Add(m_SearchPaths[index]);
                m_SearchPaths.RemoveAt(index);
                m_ListBoxSearchPaths.Items.RemoveAt(index);
            }
        }

    }
}
