/*
 * Dialog for editing named chainage segments (name, from, to) of one alignment in a three-column
 * grid. The constructor loads the given list into the grid. Add and Remove edit rows, and the From
 * and To columns take only digits and control keys while typing. Cell validation rejects chainages
 * outside the start–end range. Save rebuilds the list from the grid rows and lets the dialog close
 * only when every cell of every row has a value. The caller then reads SegmentInfos.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Extensions.Design.Properties;


namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    public class SegmentationEditor : Form
    {
        /// <summary>
        /// When the caller passes a list, this is the caller's own instance: Save clears and
        /// refills it in place, so the caller's reference sees the edits too.
        /// </summary>
        private List<SegmentInfo> m_SegmentInfos = null;
        /// <summary>
        /// Lower bound, together with m_EndChainage, of the inclusive range allowed in the From and
        /// To cells.
        /// </summary>
        private double            m_StartChainage;
        private double            m_EndChainage;
        private string            m_AlignmentTaskName;
        private Button            SaveButton;
        private Label             AlignmentLabel;
        private Button            AddButton;
        private Button            RemoveButton;
        private TextBox           AlignmentTextBox;
        protected DataGridView    SegmentGridView;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SegmentationEditor(List<SegmentInfo> segmentInfos, double startChainage, double endChainage, string alignmentTaskName)
        {
            InitializeComponent();
            m_SegmentInfos      = segmentInfos;
            m_StartChainage     = startChainage;
            m_EndChainage       = endChainage;
            m_AlignmentTaskName = alignmentTaskName;

            SegmentGridView.MultiSelect = false;
            AlignmentTextBox.Text       = m_AlignmentTaskName;
            AlignmentTextBox.IsAccessible = false;
            InitialSegmentGridView();
        }

        /// <summary>
        /// Columns are added here, not in InitializeComponent. Other handlers rely on their
        /// indexes: 0 is the name, 1 is From, 2 is To. Format N3 shows three decimals, so 12.5
        /// displays as "12.500" with the current culture's separators.
        /// </summary>
        private void InitialSegmentGridView()
        {
            string segmentationHeaderTextName = RibbonResources.VolumeCustomSegmentrationForm_SegmentNameHeaderText;
            string segmentFromText            = RibbonResources.VolumeCustomSegmentrationForm_FromHeaderText;
            string segmentToText              = RibbonResources.VolumeCustomSegmentrationForm_ToHeaderText;

            SegmentGridView.Columns.Add("SegmentName", segmentationHeaderTextName);
            SegmentGridView.Columns.Add("From", segmentFromText);
            SegmentGridView.Columns.Add("To", segmentToText);

            SegmentGridView.Columns["SegmentName"].Width = 160;
            SegmentGridView.Columns["From"].Width = 78;
            SegmentGridView.Columns["To"].Width = 78;
            SegmentGridView.Columns["From"].DefaultCellStyle.Format = "N3";
            SegmentGridView.Columns["To"].DefaultCellStyle.Format = "N3";

            // A null list leaves an empty grid that still has its columns.
            if (m_SegmentInfos == null)
                return;

            for (var i = 0; i < m_SegmentInfos.Count; i++)
            {
                // The grid starts empty and the user can't add rows, so the new row's index equals
                // i.
                SegmentGridView.Rows.Add();
                SegmentGridView.Rows[i].Cells[0].Value = m_SegmentInfos[i].Name;
                SegmentGridView.Rows[i].Cells[1].Value = m_SegmentInfos[i].From;
                SegmentGridView.Rows[i].Cells[2].Value = m_SegmentInfos[i].To;
            }
        }

        /// <summary>
        /// SaveButton has DialogResult OK, so a click closes the dialog unless this handler resets
        /// DialogResult to None.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (m_SegmentInfos == null)
                m_SegmentInfos = new List<SegmentInfo>();

            // The list is cleared before the rows are checked, so a failed save leaves only the
            // rows before the first incomplete one. For example, if rows 0 and 1 are complete and
            // row 2 has no To, the list holds 2 entries.
            m_SegmentInfos.Clear();

            var convertToDoubleSuccessful = true;

            for (var i = 0; i < SegmentGridView.Rows.Count; i++)
            {
                var cell1 = SegmentGridView.Rows[i].Cells[0];
                var cell2 = SegmentGridView.Rows[i].Cells[1];
                var cell3 = SegmentGridView.Rows[i].Cells[2];

                // The first row with any null cell stops the loop. An empty grid passes and saves
                // an empty list.
                if (cell1.Value == null || cell2.Value == null || cell3.Value == null)
                {
                    convertToDoubleSuccessful = false;
                    break;
                }

                SegmentInfo segmentInfo = new SegmentInfo();
                segmentInfo.Name        = cell1.Value.ToString();
                // Loaded values are already doubles, while typed values are converted from text
                // with the current culture. Text that can't be parsed throws FormatException.
                segmentInfo.From        = Convert.ToDouble(cell2.Value);
                segmentInfo.To          = Convert.ToDouble(cell3.Value);
                m_SegmentInfos.Add(segmentInfo);
            }

            if (convertToDoubleSuccessful)
            {
                Close();
            }
            else
            {

                string messageBoxText = RibbonResources.VolumeCustomSegmentrationForm_SegmentationIsNotCompletedText1;
                messageBoxText += "\n";
                messageBoxText +=
                    RibbonResources.VolumeCustomSegmentrationForm_SegmentationIsNotCompletedText2;

                MessageBox.Show(messageBoxText, RibbonResources.VolumeCustomSegmentrationForm_SegmentationIsNotCompletedCaption,
                    MessageBoxButtons.OK);
                // Cancels the close that the button's OK result would otherwise trigger, so the
                // user can finish the rows.
                DialogResult = DialogResult.None;
            }
        }

        public List<SegmentInfo> SegmentInfos
        {
            get { return m_SegmentInfos; }
        }

        /// <summary>
        /// Only true changes anything. Passing false does not re-enable the controls.
        /// </summary>
        public void ReadOnly(bool status)
        {
            if(status)
            {
                SaveButton.Enabled       = false;
                AddButton.Enabled        = false;
                RemoveButton.Enabled     = false;
                SegmentGridView.ReadOnly = true;
            }
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // Appends a blank row and starts editing its name cell, so a new segment begins with
            // its name.
            SegmentGridView.Rows.Add();

            var currentRowIndex        = SegmentGridView.RowCount-1;
            SegmentGridView.CurrentCell = SegmentGridView.Rows[currentRowIndex].Cells[0];
            SegmentGridView.BeginEdit(true);
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            // Without a current cell there is nothing to remove.
            if (SegmentGridView.CurrentCell == null)
                return;
            var currentRowIndex = SegmentGridView.CurrentCell.RowIndex;
            if(currentRowIndex < 0)
                return;
            SegmentGridView.Rows.RemoveAt(currentRowIndex);
        }

        private void SegmentGridView_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Handles only the From and To columns. It parses the cell's edited text and, when the
        /// value falls outside the chainage range, shows the range message and moves focus back to
        /// that cell.
        /// </summary>
        private void VerifyChainage(int row, int column)
        {
            if (column != 1 &&  column != 2)
                return;

            DataGridViewCell cell = SegmentGridView.Rows[row].Cells[column];
            var value             = Convert.ToDouble(cell.EditedFormattedValue);

            if (value < m_StartChainage || value > m_EndChainage)
            {
                ShowChainageIsOutOfRangeMessageBox();
                SegmentGridView.CurrentCell = cell;
            }
        }

        private void ShowChainageIsOutOfRangeMessageBox()
        {
            string msg1    = RibbonResources.VolumeCustomSegmentrationForm_ChainageIsOutOfRangeText1;
            string msg2    = RibbonResources.VolumeCustomSegmentrationForm_ChainageIsOutOfRangeText2;
            string caption = RibbonResources.VolumeCustomSegmentrationForm_ChainageIsOutOfRangeCaption;

            // Builds text1, then "start - end.", a line break, then text2. With start 0 and end
            // 1500 the middle reads "0 - 1500.".
            string text = msg1;
            text += m_StartChainage.ToString();
            text += " - ";
            text += m_EndChainage.ToString();
            text += ".\n";
            text += msg2;
            MessageBox.Show(text, caption, MessageBoxButtons.OK);
        }

        private void SegmentGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void SegmentGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses its editing TextBox across columns. The handler is removed first so
            // it never stacks up and is attached again only for From and To.
            e.Control.KeyPress -= new KeyPressEventHandler(ChainageColumn_KeyPress);
            if (SegmentGridView.CurrentCell.ColumnIndex == 1 || SegmentGridView.CurrentCell.ColumnIndex == 2)
            {
                TextBox txtBox = e.Control as TextBox;
                if (txtBox != null)
                {
                    txtBox.KeyPress += new KeyPressEventHandler(ChainageColumn_KeyPress);
                }
            }
        }

        private void ChainageColumn_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace get through, so separators and signs
            // can't be typed and typed chainages are whole numbers.
            if (!char.IsControl(e.KeyChar)
                && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void SegmentGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex != 1 && e.ColumnIndex != 2)
                return;

            // Blank cells pass here and are caught only by the null check in Save.
            if (string.IsNullOrEmpty(Convert.ToString(e.FormattedValue)))
                return;

            var value = Convert.ToDouble(e.FormattedValue);

            // The range check is inclusive. With start 100 and end 500, typing 600 shows the
            // message, and e.Cancel keeps focus in the cell until the value is fixed.
            if (value < m_StartChainage || value > m_EndChainage)
            {
                ShowChainageIsOutOfRangeMessageBox();
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SegmentGridView = new System.Windows.Forms.DataGridView();
            SaveButton = new Button();
            AlignmentLabel = new Label();
            AddButton = new Button();
            RemoveButton = new Button();
            AlignmentTextBox = new TextBox();
            ((System.ComponentModel.ISupportInitialize)(SegmentGridView)).BeginInit();
            SuspendLayout();
            // 
            // SegmentGridView
            // 
            SegmentGridView.AllowUserToAddRows = false;
            SegmentGridView.AllowUserToDeleteRows = false;
            SegmentGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            SegmentGridView.Location = new Point(13, 66);
            SegmentGridView.Margin = new Padding(3, 2, 3, 2);
            SegmentGridView.MultiSelect = false;
            SegmentGridView.Name = "SegmentGridView";
            SegmentGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            SegmentGridView.RowHeadersVisible = false;
            SegmentGridView.RowTemplate.Height = 24;
            SegmentGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            SegmentGridView.Size = new Size(427, 302);
            SegmentGridView.TabIndex = 0;
            SegmentGridView.CellEndEdit += SegmentGridView_CellEndEdit;
            SegmentGridView.EditingControlShowing += SegmentGridView_EditingControlShowing;
            this.SegmentGridView.CellValidating += SegmentGridView_CellValidating;
            this.SegmentGridView.CellLeave += SegmentGridView_CellLeave;
            // 
            // SaveButton
            // 
            SaveButton.DialogResult = DialogResult.OK;
            SaveButton.Image = Resources.Save;
            SaveButton.Location = new Point(405, 20);
            SaveButton.Margin = new Padding(3, 2, 3, 2);
            SaveButton.Name = "SaveButton";
            SaveButton.Size = new Size(35, 31);
            SaveButton.TabIndex = 1;
            SaveButton.UseVisualStyleBackColor = true;
            SaveButton.Click += SaveButton_Click;
            // 
            // AlignmentLabel
            // 
            AlignmentLabel.AutoSize = true;
            AlignmentLabel.Location = new Point(13, 27);
            AlignmentLabel.Name = "AlignmentLabel";
            AlignmentLabel.Size = new Size(76, 16);
            AlignmentLabel.TabIndex = 2;
            AlignmentLabel.Text = "Alignment : ";
            // 
            // AddButton
            // 
            AddButton.Location = new Point(272, 378);
            AddButton.Margin = new Padding(3, 2, 3, 2);
            AddButton.Name = "AddButton";
            AddButton.Size = new Size(83, 31);
            AddButton.TabIndex = 4;
            AddButton.Text = "Add";
            AddButton.UseVisualStyleBackColor = true;
            AddButton.Click += AddButton_Click;
            // 
            // RemoveButton
            // 
            RemoveButton.Location = new Point(361, 378);
            RemoveButton.Margin = new Padding(3, 2, 3, 2);
            RemoveButton.Name = "RemoveButton";
            RemoveButton.Size = new Size(79, 31);
            RemoveButton.TabIndex = 5;
            RemoveButton.Text = "Remove";
            RemoveButton.UseVisualStyleBackColor = true;
            RemoveButton.Click += RemoveButton_Click;
            // 
            // AlignmentTextBox
            // 
            AlignmentTextBox.BackColor = SystemColors.HighlightText;
            AlignmentTextBox.ForeColor = SystemColors.MenuText;
            AlignmentTextBox.Location = new Point(103, 23);
            AlignmentTextBox.Margin = new Padding(4);
            AlignmentTextBox.Name = "AlignmentTextBox";
            AlignmentTextBox.ReadOnly = true;
            AlignmentTextBox.Size = new Size(295, 22);
            AlignmentTextBox.TabIndex = 6;
            // 
            // SegmentationEditor
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(451, 422);
            Controls.Add(AlignmentTextBox);
            Controls.Add(RemoveButton);
            Controls.Add(AddButton);
            Controls.Add(AlignmentLabel);
            Controls.Add(SaveButton);
            Controls.Add(SegmentGridView);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(3, 2, 3, 2);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SegmentationEditor";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Segmentation Editor";
            ((System.ComponentModel.ISupportInitialize)(SegmentGridView)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
