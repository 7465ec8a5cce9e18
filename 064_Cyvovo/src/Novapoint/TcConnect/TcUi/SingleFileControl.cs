/*
 * One checkbox row that ties a file's checked state to the shared view model, finding its file by
 * ListIndex in DisplayFileList. Checking adds the file to SelectedFiles, raises CheckedCounter and
 * makes the file SelectedFile. The check is undone with a logged warning when an entry with the
 * same Id but a different Sequence is already selected. Unchecking removes the matching entry and
 * sets SelectedFile to the first remaining selection or to an empty string.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.TcConnect.TcUi
{
    public class SingleFileControl : UserControl
    {
        #region declarations/instances

        SelectFileViewModel m_SelectFileViewModel;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox m_FileSelectCheckBox;

        #endregion

        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="index"></param>
        /// <param name="check"></param>
        /// <param name="enable"></param>
        public SingleFileControl(SelectFileViewModel viewModel, int index, bool check, bool enable)
        {
            InitializeComponent();
            // The view model and ListIndex are stored before Checked is set, because check=true
            // raises CheckedChanged at once and its handler reads both.
            m_SelectFileViewModel = viewModel;
            ListIndex = index;
            m_FileSelectCheckBox.Checked = check;
            m_FileSelectCheckBox.Enabled = enable;
        }

        /// <summary>
        /// Uncheck the checkbox
        /// </summary>
        public void UncheckCheckBox()
        {
            // Changing Checked from code raises CheckedChanged, so this goes through the same
            // bookkeeping as a click; the same holds for CheckCheckBox.
            m_FileSelectCheckBox.Checked = false;
        }

        /// <summary>
        /// Check the checkbox
        /// </summary>
        public void CheckCheckBox()
        {
            m_FileSelectCheckBox.Checked = true;
        }

        /// <summary>
        /// Disable the checkbox
        /// </summary>
        public void DisableCheckBox()
        {
            m_FileSelectCheckBox.Enabled = false;
        }

        /// <summary>
        /// Enable the checkbox
        /// </summary>
        public void EnableCheckBox()
        {
            m_FileSelectCheckBox.Enabled = true;
        }

        public Int32 ListIndex
        {
            get; set;
        }

        private void m_FileSelectCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_FileSelectCheckBox.Checked)
            {
                // Adds the file only when no entry with this Id is selected yet, so the counter
                // counts distinct Ids.
                if (!m_SelectFileViewModel.SelectedFiles.Any(s => s.Id == m_SelectFileViewModel.DisplayFileList[ListIndex].Id))
                {
                    m_SelectFileViewModel.SelectedFiles.Add(m_SelectFileViewModel.DisplayFileList[ListIndex]);
                    m_SelectFileViewModel.CheckedCounter++;
                    m_SelectFileViewModel.SelectedFile = m_SelectFileViewModel.DisplayFileList[ListIndex].Name;
                }
                // A selected entry with the same Id but another Sequence blocks the check.
                // Example: with {Id 5, Seq 1} selected, checking {Id 5, Seq 2} adds nothing above
                // and matches here. UncheckCheckBox then re-enters the handler, and the unchecked
                // branch removes nothing because no entry has Seq 2.
                if (m_SelectFileViewModel.SelectedFiles.Any(s => s.Id == m_SelectFileViewModel.DisplayFileList[ListIndex].Id && !(s.Sequence == m_SelectFileViewModel.DisplayFileList[ListIndex].Sequence)))
                {
                    UncheckCheckBox();
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(Resources.IllegalFileSelection);
                }
            }
            else
            {
                // Removal needs both Id and Sequence to match, so a refused row never removes the
                // other version's entry or lowers the counter.
                if (m_SelectFileViewModel.SelectedFiles.Any(s => s.Id == m_SelectFileViewModel.DisplayFileList[ListIndex].Id && s.Sequence == m_SelectFileViewModel.DisplayFileList[ListIndex].Sequence))
                {
                    m_SelectFileViewModel.SelectedFiles.Remove(m_SelectFileViewModel.DisplayFileList[ListIndex]);
                    m_SelectFileViewModel.CheckedCounter--;
                }
                // SelectedFile is set to the first remaining selection, or to an empty string when
                // none is left.
                if (m_SelectFileViewModel.SelectedFiles.Any())
                {
                    m_SelectFileViewModel.SelectedFile = m_SelectFileViewModel.SelectedFiles[0].Name;
                }
                else
                {
                    m_SelectFileViewModel.SelectedFile = String.Empty;
                }
            }
        }

        /// <summary>
        /// Returns true when every selected file's extension equals that of selectedFile, and also
        /// for an empty selection. The string comparison is case-sensitive.
        /// </summary>
        private Boolean HasFilesWithSameExtension(string selectedFile)
        {
            Boolean hasfilewithSameExt = true;
            foreach (var file in m_SelectFileViewModel.SelectedFiles)
            {
                if (System.IO.Path.GetExtension(selectedFile) != System.IO.Path.GetExtension(file.Name))
                {
                    hasfilewithSameExt = false;
                    break;
                }
            }
            return hasfilewithSameExt;
        }

        #region Dispose and InitializeComponent
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_FileSelectCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_FileSelectCheckBox
            // 
            m_FileSelectCheckBox.AutoSize = true;
            m_FileSelectCheckBox.Dock = System.Windows.Forms.DockStyle.Left;
            m_FileSelectCheckBox.Location = new System.Drawing.Point(0, 0);
            m_FileSelectCheckBox.Name = "m_FileSelectCheckBox";
            m_FileSelectCheckBox.Size = new System.Drawing.Size(28, 42);
            m_FileSelectCheckBox.TabIndex = 0;
            m_FileSelectCheckBox.UseVisualStyleBackColor = true;
            m_FileSelectCheckBox.CheckedChanged += new System.EventHandler(m_FileSelectCheckBox_CheckedChanged);
            // 
            // SingleFileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(m_FileSelectCheckBox);
            this.Name = "SingleFileControl";
            this.Size = new System.Drawing.Size(144, 42);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
