/*
 * Shows the users that hold a lock on a file and lets the user remove their lock entries before
 * opening it. The constructor stores the LockFile, fills both labels and builds one list row per
 * lock entry, and each row keeps its LockFileUserData in Tag. The remove button, the context menu
 * item and the Delete key all call onRemmoveLock, which removes each selected entry from the
 * LockFile and its row. Open closes the dialog with OK; Cancel closes it with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Cyvovo.Core;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Forms
{
    public partial class LockFileForm : Form
    {
        public LockFileForm(LockFile lockFile, string message)
        {
            InitializeComponent();

            m_LockFile = lockFile;
            labelMessage.Text = message;
            labelLockedFileName.Text = m_LockFile.FileName;

            InitiateListView();
        }


        /// <summary>
        /// Clears the list first, then adds one row per UserData entry, with subitems in the
        /// designer's column order: user, computer, access, time, comment.
        /// </summary>
        private void InitiateListView()
        {
            listViewLockInfo.Items.Clear();
            foreach (var kvp in m_LockFile.UserData)
            {
                LockFileUserData userData = kvp.Value;
                ListViewItem newItem = new ListViewItem(userData.m_User);
                newItem.SubItems.Add(userData.m_Computer);
                // Only a true m_Read shows "Read"; anything else shows "Write".
                if (userData.m_Read == true)
                {
                    newItem.SubItems.Add("Read");
                }
                else
                {
                    newItem.SubItems.Add("Write");
                }
                // Short date and short time in the current culture, joined by a space.
                newItem.SubItems.Add(userData.m_Time.ToShortDateString() + " " + userData.m_Time.ToShortTimeString());
                newItem.SubItems.Add(userData.m_Comment);
                // Tag keeps the entry so removal can get computer and user without parsing the row
                // text.
                newItem.Tag = userData;
                listViewLockInfo.Items.Add(newItem);
            }
        }

        #region Callback

        /// <summary>
        /// The Delete key calls this with null sender and args, which are not used. With no
        /// selected row it does nothing, and it asks for confirmation before removing.
        /// </summary>
        private void onRemmoveLock(Object sender, EventArgs e)
        {
            if (listViewLockInfo.SelectedItems != null && listViewLockInfo.SelectedItems.Count > 0)
            {
                var result = VnMessageBox.Show(
                    "Are you sure wou want to remove the lock ?",
                    "Remove locks",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    // Stays disabled until ItemSelectionChanged fires again.
                    buttonRemoveLock.Enabled = false;
                    foreach (ListViewItem item in listViewLockInfo.SelectedItems)
                    {
                        LockFileUserData userData = (LockFileUserData)item.Tag;
                        m_LockFile.RemoveUser(userData.m_Computer, userData.m_User);
                        listViewLockInfo.Items.Remove(item);
                    }

                    // Open is enabled only once no rows remain; with two rows and one removed,
                    // Open is disabled.
                    buttonOpen.Enabled = listViewLockInfo.Items.Count == 0;
                }
            }
        }

        private void listViewLockInfo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                onRemmoveLock(null, null);
            }
        }

        private void listViewLockInfo_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            bool selected = e.IsSelected;
            // Follows the selection state of the item whose state just changed.
            buttonRemoveLock.Enabled = selected;
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
             DialogResult = DialogResult.OK;
             Close();
        }

        #endregion

        #region HelpHandler

        public string ContextHelpID
        {
            get { return GetType().FullName; }
        }

        /// <summary>
        /// Setting Cancel stops the default help-cursor mode, so HelpUtility handles the request
        /// instead.
        /// </summary>
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            base.OnHelpButtonClicked(e);
            HelpUtility.ProcessHelpRequest(this);
        }

        #endregion

        #region attributes

        private LockFile m_LockFile;

        #endregion
    }
}
