/*
 * Shows a grid of the files to re-import, one row per path in the supplied options, and lets the
 * user tick rows and point them at a new file or folder before confirming. Each row keeps its tick
 * in cell 0, the file name in cell 1, the folder in cell 2 and a found/not-found status in cell 3.
 * The tick handlers and the constructor call SelectionChanged, which refreshes the location label,
 * the path box and the relocate button and then SetOkButton. Relocating rewrites cells 1 to 3, and
 * any status write raises CellValueChanged, which re-evaluates the OK button. After OK, callers
 * read the final paths back through GetRelocatedFiles.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Properties;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;

namespace Cyvovo.Novapoint.Tools
{
    public partial class ReImportReselectForm : Form
    {
        /// <summary>
        /// Supplies the initial file paths and the file-type filter used by the single-file open
        /// dialog.
        /// </summary>
        private OpenFileToolOptions m_fileOptions;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReImportReselectForm"/> class.
        /// </summary>
        public ReImportReselectForm(OpenFileToolOptions fileOptions)
        {
            InitializeComponent();

            m_fileOptions = fileOptions;

            foreach (var filename in m_fileOptions.Filenames)
            {
                var fileNameOnly = Path.GetFileName(filename);
                var pathOnly = Path.GetDirectoryName(filename);

                // Each row starts with the not-found text; the loops below replace it after
                // checking the disk.
                String status = Resources.ReImportFileNotFound;
                // Cell 0 must hold a Boolean from the start, because NumberOfSelected,
                // FirstSelectedRow and the inverse handler cast it without a null check.
                m_dataGridView_Files.Rows.Add(new Object[] { false, fileNameOnly, pathOnly, status });
                m_dataGridView_Files.Rows[0].Selected = false;
            }

            int row = 0;
            foreach (DataGridViewRow dataRow in m_dataGridView_Files.Rows)
            {
                if (System.IO.File.Exists(m_dataGridView_Files.Rows[row].Cells[2].Value.ToString() + "//" + m_dataGridView_Files.Rows[row].Cells[1].Value.ToString()))
                {
                    m_dataGridView_Files.Rows[row].Cells[3].Value = Resources.ReImportFileFound;
                }
                else
                {
                    m_dataGridView_Files.Rows[row].Cells[3].Value = Resources.ReImportFileNotFound;
                }
            }

            // Whether there is one row or several, every row ends up ticked. With no rows nothing
            // is ticked and SelectionChanged is not called.
            if (m_dataGridView_Files.Rows.Count == 1)
            {
                m_dataGridView_Files.Rows[0].Cells[0].Value = true;
                SelectionChanged();
            }
            else if (m_dataGridView_Files.Rows.Count > 1)
            {
                for (int i = 0; i < m_dataGridView_Files.RowCount; i++)
                {
                    m_dataGridView_Files.Rows[i].Cells[0].Value = true;
                }

                SelectionChanged();
            }

            // Walks the rows in order and sets each status from whether folder plus file name
            // exists on disk.
            foreach (DataGridViewRow dataRow in m_dataGridView_Files.Rows)
            {
                if (System.IO.File.Exists(m_dataGridView_Files.Rows[row].Cells[2].Value.ToString() + "//" + m_dataGridView_Files.Rows[row].Cells[1].Value.ToString()))
                {
                    m_dataGridView_Files.Rows[row].Cells[3].Value = Resources.ReImportFileFound;
                }
                else
                {
                    m_dataGridView_Files.Rows[row].Cells[3].Value = Resources.ReImportFileNotFound;
                }
                row++;
            }
        }

        /// <summary>
        /// Lets the user pick one replacement file, starting in the given folder, and writes it
        /// into the first ticked row.
        /// </summary>
        private void RelocateSingleFile(String path)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.Multiselect = false;
            openFileDialog.ShowReadOnly = false;
            openFileDialog.SupportMultiDottedExtensions = false;
            openFileDialog.Filter = m_fileOptions.TemplateFilter;
            openFileDialog.Title = RibbonResources.OpenFile_OpenDialogTitle;
            openFileDialog.InitialDirectory = path;
            openFileDialog.Multiselect = false;

            // The dialog is modal, so the ticked rows cannot change before FirstSelectedRow is
            // read below.
            if (openFileDialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
            {
                var index = FirstSelectedRow();

                m_dataGridView_Files.Rows[index].Cells[1].Value = Path.GetFileName(openFileDialog.FileName);
                m_dataGridView_Files.Rows[index].Cells[2].Value = Path.GetDirectoryName(openFileDialog.FileName); ;
                // CheckFileExists makes the dialog accept only an existing file, so the row is
                // marked found without another disk check.
                m_dataGridView_Files.Rows[index].Cells[3].Value = Resources.ReImportFileFound;

                m_textBoxSelected.Text = Path.GetDirectoryName(openFileDialog.FileName) + "\\" + Path.GetFileName(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Moves every ticked row to one chosen folder, keeping each file name, and re-checks each
        /// row's file there.
        /// </summary>
        private void RelocateMultipleFiles()
        {
            BaseFolderBrowserHelper browser = BaseFolderBrowserHelper.Create();

            // The browser starts in the first ticked row's folder only if that folder still
            // exists.
            if (Directory.Exists(m_dataGridView_Files.Rows[FirstSelectedRow()].Cells[2].Value.ToString()))
            {
                browser.SelectedPath = m_dataGridView_Files.Rows[FirstSelectedRow()].Cells[2].Value.ToString();
            }

            browser.ShowNewFolderButton = false;
            browser.Description = Resources.ReLocateFolderBrowserDialogDescription;

            if (browser.BrowseFolder(Novapoint.Instance.MainForm) == DialogResult.OK)
            {
                var selectedPath = browser.SelectedPath;

                m_textBoxSelected.Text = selectedPath;

                int row = 0;
                foreach (DataGridViewRow dataRow in m_dataGridView_Files.Rows)
                {
                    if (((Boolean)m_dataGridView_Files.Rows[row].Cells[0].Value) == true)
                    {
                        m_dataGridView_Files.Rows[row].Cells[2].Value = selectedPath;
                        // Only the folder changes, so a file missing from the new folder is marked
                        // not found. It stays in the list and remains ticked.
                        if (System.IO.File.Exists(selectedPath + "//" + m_dataGridView_Files.Rows[row].Cells[1].Value.ToString()))
                        {
                            m_dataGridView_Files.Rows[row].Cells[3].Value = Resources.ReImportFileFound;
                        }
                        else
                        {
                            m_dataGridView_Files.Rows[row].Cells[3].Value = Resources.ReImportFileNotFound;
                        }
                    }
                    row++;
                }
            }
        }

        /// <summary>
        /// Returns one path per row in grid order, ticked or not, built as folder, backslash, file
        /// name. For example, "C:\Data" and "a.xml" give "C:\Data\a.xml".
        /// </summary>
        public Collection<String> GetRelocatedFiles()
        {
            Collection<String> returnValue = new Collection<String>();

            int row = 0;
            foreach (DataGridViewRow dataRow in m_dataGridView_Files.Rows)
            {
                // The left operand reads row before the post-increment on the right, so both cells
                // come from the same row.
                String filename = m_dataGridView_Files.Rows[row].Cells[2].Value.ToString() + "\\" + m_dataGridView_Files.Rows[row++].Cells[1].Value.ToString();
                returnValue.Add(filename);
            }

            return returnValue;
        }

        /// <summary>
        /// With one row ticked the user picks a file. With several ticked the user picks a folder.
        /// With none ticked the click does nothing.
        /// </summary>
        private void m_buttonRelocate_Click(object sender, EventArgs e)
        {
            if (NumberOfSelected() == 1)
            {
                var selected = FirstSelectedRow();
                RelocateSingleFile(m_dataGridView_Files.Rows[selected].Cells[2].Value.ToString());
            }
            else if (NumberOfSelected() > 1)
            {
                RelocateMultipleFiles();
            }
        }

        /// <summary>
        /// Rebuilds the location label and path box from the ticked rows. With several ticked rows
        /// it shows the shared folder, or the varies text if their folders differ, in which case
        /// relocation is disabled.
        /// </summary>
        private void SelectionChanged()
        {
            if (NumberOfSelected() == 0)
            {
                m_labelLocationType.Text = Resources.ReLocateLabelLocationTypeFile + ":";
                m_textBoxSelected.Text = "";
            }
            else if (NumberOfSelected() == 1)
            {
                m_labelLocationType.Text = Resources.ReLocateLabelLocationTypeFile + ":";

                var index = FirstSelectedRow();

                m_textBoxSelected.Text = m_dataGridView_Files.Rows[index].Cells[2].Value.ToString() + "\\" + m_dataGridView_Files.Rows[index].Cells[1].Value.ToString();
            }
            else if (NumberOfSelected() > 1)
            {
                // For example, two ticked rows in C:\A and one in C:\B make sameFolder false.
                Boolean sameFolder = true;
                var index = FirstSelectedRow();
                var folder = m_dataGridView_Files.Rows[index].Cells[2].Value.ToString();

                int row = 0;
                foreach (DataGridViewRow dataRow in m_dataGridView_Files.Rows)
                {
                    if (((Boolean)m_dataGridView_Files.Rows[row].Cells[0].Value) && (m_dataGridView_Files.Rows[row].Cells[2].Value.ToString() != folder))
                    {
                        sameFolder = false;
                    }

                    row++;
                }

                m_labelLocationType.Text = Resources.ReLocateLabelLocationTypePath + ":";

                if (sameFolder == false)
                {
                    m_buttonRelocate.Enabled = false;
                    m_textBoxSelected.Text = Resources.ReLocateTextFolderVaries;
                }
                else
                {
                    m_buttonRelocate.Enabled = true;

                    var firstIndex = FirstSelectedRow();
                    m_textBoxSelected.Text = m_dataGridView_Files.Rows[firstIndex].Cells[2].Value.ToString();
                }
            }

            // Runs for every tick count, so the OK button is re-evaluated after each selection
            // change.
            SetOkButton();
        }

        /// <summary>
        /// Enables OK as soon as any row, ticked or not, shows the found text, and disables it only
        /// when no row does. For example, statuses not-found and found enable OK.
        /// </summary>
        private void SetOkButton()
        {
            var index = 0;
            foreach (DataGridViewRow dataRow in m_dataGridView_Files.Rows)
            {
                // Compares against the localized resource string, so the status cell must be set
                // only from the same resource values.
                if (m_dataGridView_Files.Rows[index].Cells[3].Value.ToString() == Resources.ReImportFileFound)
                {
                    m_buttonOk.Enabled = true;
                    return;
                }

                index++;
            }

            m_buttonOk.Enabled = false;
        }

        /// <summary>
        /// The grid and the tick column are read-only, so the click toggles cell 0 in code. Clicks
        /// elsewhere only reset the current cell's colours.
        /// </summary>
        private void m_dataGridView_Files_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                // A row index of -1 is the column header, which toggles nothing.
                if (e.RowIndex != -1)
                {
                    m_dataGridView_Files.CurrentCell.Style.BackColor = Color.White;
                    m_dataGridView_Files.CurrentCell.Style.ForeColor = Color.Black;

                    if (m_dataGridView_Files.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                    {
                        m_dataGridView_Files.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = !(Boolean)m_dataGridView_Files.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                        SelectionChanged();
                    }
                    else
                    {
                        // A null tick becomes true without a SelectionChanged call, so the label
                        // and buttons are not refreshed by this click.
                        m_dataGridView_Files.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = true;
                        return;
                    }
                }
            }
            else
            {
                m_dataGridView_Files.CurrentCell.Style.BackColor = Color.White;
                m_dataGridView_Files.CurrentCell.Style.ForeColor = Color.Black;
            }
        }

        private void m_buttonOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it with that result.
            this.DialogResult = DialogResult.OK;
        }

        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Copies the checkbox state into every row, whether the user or code changed the checkbox.
        /// </summary>
        private void m_checkBox_SelectAll_CheckedChanged(object sender, EventArgs e)
        {
            int index = 0;
            foreach (DataGridViewRow dataRow in m_dataGridView_Files.Rows)
            {
                m_dataGridView_Files.Rows[index++].Cells[0].Value = m_checkBox_SelectAll.Checked;
            }

            SelectionChanged();
        }

        /// <summary>
        /// Counts rows whose tick is true. Each row's tick cell must hold a Boolean or the cast
        /// throws.
        /// </summary>
        private int NumberOfSelected()
        {
            int numberOfSelected = 0;
            int row = 0;
            foreach (DataGridViewRow dataRow in m_dataGridView_Files.Rows)
            {
                if (((Boolean)m_dataGridView_Files.Rows[row++].Cells[0].Value) == true)
                {
                    numberOfSelected++;
                }
            }

            return numberOfSelected;
        }

        /// <summary>
        /// Returns the index of the first ticked row, or -1 when none is ticked. Callers index rows
        /// with it only after confirming at least one tick.
        /// </summary>
        private int FirstSelectedRow()
        {
            int index = -1;
            int row = 0;
            foreach (DataGridViewRow dataRow in m_dataGridView_Files.Rows)
            {
                index = row;
                if (((Boolean)m_dataGridView_Files.Rows[row++].Cells[0].Value) == true)
                {
                    return index;
                }
            }

            return -1;
        }

        private void m_SelectAllButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < m_dataGridView_Files.RowCount; i++)
            {
                m_dataGridView_Files.Rows[i].Cells[0].Value = true;
            }

            SelectionChanged();
        }

        private void m_UnselectAllButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < m_dataGridView_Files.RowCount; i++)
            {
                m_dataGridView_Files.Rows[i].Cells[0].Value = false;
            }

            SelectionChanged();
        }

        /// <summary>
        /// Flips each row's tick independently. For example, ticked, unticked and ticked become
        /// unticked, ticked and unticked.
        /// </summary>
        private void m_InverseAllButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < m_dataGridView_Files.RowCount; i++)
            {
                m_dataGridView_Files.Rows[i].Cells[0].Value = !((Boolean)m_dataGridView_Files.Rows[i].Cells[0].Value);
            }

            SelectionChanged();
        }

        /// <summary>
        /// Subscribed to by the designer. Tick toggling is done in the CellClick handler instead.
        /// </summary>
        private void m_dataGridView_Files_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void m_textBoxSelected_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only status writes in column 3 matter here. They come from the constructor and both
        /// relocate paths and keep the OK button in step.
        /// </summary>
        private void m_dataGridView_Files_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 3)
            {
                SetOkButton();
            }
        }
    }
}
