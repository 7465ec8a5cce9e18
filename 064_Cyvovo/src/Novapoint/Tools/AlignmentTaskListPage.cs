/*
 * Shows a page where the user picks which alignments should get a task created. It can also show a
 * combo box for choosing an alignment task template. Callers set Alignments, AlignmentTaskTag and
 * SelectedTemplateName, and FileNameColumnEnabled if wanted, before the control loads. The Load
 * handler then builds the grid columns, binds them to the shared BindingList and fills the
 * template list. After the user has made changes, Alignments and SelectedTemplateName are read
 * back. The toolbar buttons act only on the last grid column, which holds the CreateTask check
 * boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tasks;

namespace Cyvovo.Novapoint.Tools
{
    public class AlignmentTaskListPage : UserControl
    {
        private System.Windows.Forms.DataGridView alignmentGridView;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox m_cbAlignmentTaskTemplates;
        private System.Windows.Forms.ToolStrip toolStripSelectButtons;
        private System.Windows.Forms.ToolStripButton SelectAllButton;
        private System.Windows.Forms.ToolStripButton DeselectAllButton;
        private System.Windows.Forms.ToolStripButton InvertSelectionButton;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Stays the same list object for the control's life, because the grid's DataSource is
        /// bound to it at load; the Alignments setter refills it in place instead of replacing it.
        /// </summary>
        private BindingList<AlignmentInfo> m_BoundAlignments = new BindingList<AlignmentInfo>();
        /// <summary>
        /// Builds the GenericTaskCreator that supplies the templates; if it is null or empty, the
        /// template controls are hidden.
        /// </summary>
        private string m_alignmentTaskTag;
        /// <summary>
        /// On input it names the template to preselect, matched case-insensitively; after that,
        /// OnSelectedTaskTemplateChanged keeps it equal to the combo box choice.
        /// </summary>
        private string m_selectedTemplateName;
        private bool m_FileNameColumnEnabled;
        /// <summary>
        /// Both flags are read by InitializeComponent and the Load handler, so they must be set
        /// before InitializeComponent runs.
        /// </summary>
        private bool m_UseTemplate = true;
        private bool m_UseGroup = true;

        public bool FileNameColumnEnabled
        {
            get
            {
                return m_FileNameColumnEnabled;
            }
            set
            {
                m_FileNameColumnEnabled = true;
            }
        }
        /// <summary>
        /// Returns a new List, so changes to the returned list do not reach the grid, but the
        /// AlignmentInfo objects inside it are the same ones the grid edits.
        /// </summary>
        public List<AlignmentInfo> Alignments
        {
            get
            {
                return new List<AlignmentInfo>(m_BoundAlignments);
            }
            set
            {
                m_BoundAlignments.Clear();

                foreach (AlignmentInfo info in value)
                {
                    m_BoundAlignments.Add(info);
                }

            }

        }
        public string AlignmentTaskTag
        {
            get
            {
                return m_alignmentTaskTag;
            }
            set
            {
                m_alignmentTaskTag = value;
            }
        }

        public string SelectedTemplateName
        {
            get { return m_selectedTemplateName; }
            set { m_selectedTemplateName = value; }
        }

        public AlignmentTaskListPage()
        {
            m_BoundAlignments = new BindingList<AlignmentInfo>();
            m_FileNameColumnEnabled = false;
            InitializeComponent();
        }

        /// <summary>
        /// The flags are assigned before InitializeComponent because that method decides from
        /// m_UseTemplate whether to set up and add the template label and combo box.
        /// </summary>
        public AlignmentTaskListPage(bool useTemplate, bool useGroup)
        {
            m_BoundAlignments = new BindingList<AlignmentInfo>();
            m_UseTemplate = useTemplate;
            m_UseGroup = useGroup;
            m_FileNameColumnEnabled = false;
            InitializeComponent();
        }

        ~AlignmentTaskListPage()
        {

        }

        private void InitializeComponent()
        {
            this.alignmentGridView = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_cbAlignmentTaskTemplates = new System.Windows.Forms.ComboBox();
            this.toolStripSelectButtons = new System.Windows.Forms.ToolStrip();
            this.SelectAllButton = new System.Windows.Forms.ToolStripButton();
            this.DeselectAllButton = new System.Windows.Forms.ToolStripButton();
            this.InvertSelectionButton = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.alignmentGridView)).BeginInit();
            this.toolStripSelectButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // alignmentGridView
            // 
            this.alignmentGridView.AllowUserToAddRows = false;
            this.alignmentGridView.AllowUserToDeleteRows = false;
            this.alignmentGridView.AllowUserToOrderColumns = true;
            this.alignmentGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alignmentGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.alignmentGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.alignmentGridView.Location = new System.Drawing.Point(30, 80);
            this.alignmentGridView.Name = "alignmentGridView";
            this.alignmentGridView.RowHeadersVisible = false;
            this.alignmentGridView.RowHeadersWidth = 51;
            this.alignmentGridView.Size = new System.Drawing.Size(407, 295);
            this.alignmentGridView.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(30, 10);
            this.label1.MaximumSize = new System.Drawing.Size(500, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(407, 49);
            this.label1.TabIndex = 1;
            this.label1.Text = "FooBar";
            if (m_UseTemplate)
            {
                // 
                // label2
                // 
                this.label2.AutoSize = true;
                this.label2.Location = new System.Drawing.Point(30, 56);
                this.label2.Name = "label2";
                this.label2.Size = new System.Drawing.Size(163, 13);
                this.label2.TabIndex = 3;
                this.label2.Text = "Select Alignment Task Template:";
                // 
                // m_cbAlignmentTaskTemplates
                // 
                this.m_cbAlignmentTaskTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
                this.m_cbAlignmentTaskTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.m_cbAlignmentTaskTemplates.FormattingEnabled = true;
                this.m_cbAlignmentTaskTemplates.Location = new System.Drawing.Point(220, 53);
                this.m_cbAlignmentTaskTemplates.Name = "m_cbAlignmentTaskTemplates";
                this.m_cbAlignmentTaskTemplates.Size = new System.Drawing.Size(217, 21);
                this.m_cbAlignmentTaskTemplates.TabIndex = 4;
                this.m_cbAlignmentTaskTemplates.SelectedValueChanged += new System.EventHandler(this.OnSelectedTaskTemplateChanged);
            }
            // 
            // toolStripSelectButtons
            // 
            this.toolStripSelectButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.toolStripSelectButtons.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripSelectButtons.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripSelectButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SelectAllButton,
            this.DeselectAllButton,
            this.InvertSelectionButton});
            this.toolStripSelectButtons.Location = new System.Drawing.Point(30, 386);
            this.toolStripSelectButtons.Name = "toolStripSelectButtons";
            this.toolStripSelectButtons.Size = new System.Drawing.Size(84, 27);
            this.toolStripSelectButtons.TabIndex = 5;
            this.toolStripSelectButtons.Text = "toolStrip1";
            // 
            // SelectAllButton
            // 
            this.SelectAllButton.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.SelectAllButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SelectAllButton.Image = Cyvovo.Novapoint.Properties.Resources.Selection_SelectAll_16;
            this.SelectAllButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.Size = new System.Drawing.Size(24, 24);
            this.SelectAllButton.ToolTipText = "Select All";
            this.SelectAllButton.Click += new System.EventHandler(this.OnButtonSelectAll_Click);
            // 
            // DeselectAllButton
            // 
            this.DeselectAllButton.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.DeselectAllButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeselectAllButton.Image = Cyvovo.Novapoint.Properties.Resources.Selection_SelectNone_16;
            this.DeselectAllButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.DeselectAllButton.Name = "DeselectAllButton";
            this.DeselectAllButton.Size = new System.Drawing.Size(24, 24);
            this.DeselectAllButton.Text = "toolStripButton2";
            this.DeselectAllButton.ToolTipText = "Unselect All";
            this.DeselectAllButton.Click += new System.EventHandler(this.OnButtonUnselectAll_Click);
            // 
            // InvertSelectionButton
            // 
            this.InvertSelectionButton.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.InvertSelectionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.InvertSelectionButton.Image = Cyvovo.Novapoint.Properties.Resources.Selection_Invert_16;
            this.InvertSelectionButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.InvertSelectionButton.Name = "InvertSelectionButton";
            this.InvertSelectionButton.Size = new System.Drawing.Size(24, 24);
            this.InvertSelectionButton.ToolTipText = "Invert Selection";
            this.InvertSelectionButton.Click += new System.EventHandler(this.OnButtonInvertSelection_Click);
            // 
            // AlignmentTaskListPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripSelectButtons);
            if (m_UseTemplate)
            {
                this.Controls.Add(this.m_cbAlignmentTaskTemplates);
                this.Controls.Add(this.label2);
            }
            this.Controls.Add(this.label1);
            this.Controls.Add(this.alignmentGridView);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AlignmentTaskListPage";
            this.Size = new System.Drawing.Size(447, 432);
            this.Load += new System.EventHandler(this.AlignmentTaskListPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.alignmentGridView)).EndInit();
            this.toolStripSelectButtons.ResumeLayout(false);
            this.toolStripSelectButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs once when the control loads, so the columns and binding reflect the flags and
        /// properties set up to that point.
        /// </summary>
        void AlignmentTaskListPage_Load(object sender, EventArgs e)
        {
            if (m_UseTemplate)
            {
                LoadAlignmentTaskTemplate();
            }
            else
            {
                // Without the template row, the grid moves up under the explanation label: label1
                // is at y 10 with height 49, so its bottom is 59 and the grid top becomes 69
                // instead of 80.
                alignmentGridView.Top = label1.Bottom + 10;
            }
            label1.Text = ReadOptionResources.ExplanatoryTextForAlignments;

            // Turning off auto-generation means only the columns added below appear, each mapped
            // by DataPropertyName to an AlignmentInfo property.
            alignmentGridView.AutoGenerateColumns = false;
            if (FileNameColumnEnabled)
            {
                DataGridViewTextBoxColumn textboxColumnF = AddTextBoxColumn(ReadOptionResources.FileColumnTitle, "FileName");
                textboxColumnF.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            }
            if (m_UseGroup)
            {
                DataGridViewTextBoxColumn textboxColumnGroup = AddTextBoxColumn(ReadOptionResources.GroupColumnTitle, "GroupName");
                textboxColumnGroup.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            }
            DataGridViewTextBoxColumn textboxColumnAlignment = AddTextBoxColumn(ReadOptionResources.AlignmentColumnTitle, "AlignmentName");
            textboxColumnAlignment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            DataGridViewTextBoxColumn textboxColumnLength = AddTextBoxColumn(ReadOptionResources.LengthColumnTitle, "Length");
            AddTextBoxColumn(ReadOptionResources.ProfileColumnTitle, "ProfileType");
            AddCheckBoxColumn(ReadOptionResources.CreateTaskColumnTitle, "CreateTask");

            // The DataSource is assigned after the columns exist, so binding fills the explicit
            // columns.
            alignmentGridView.DataSource = m_BoundAlignments;

            // Format the data of the lengths to consice format
            int lengthColumnIndex = alignmentGridView.Columns.Count - 3;

            // The Length column is always third from the end, before ProfileType and CreateTask.
            // With both optional columns there are 6 columns, so the index is 3. Cell strings that
            // parse as decimals are rewritten with three decimals in the current culture. In a
            // culture that uses a comma to group digits, "1234.5" becomes "1,234.500". Values that
            // do not parse are left as they are.
            for (int i = 0; i < alignmentGridView.Rows.Count; i++)
            {
                string s = alignmentGridView.Rows[i].Cells[lengthColumnIndex].Value as string;
                decimal aheadValue;
                if (decimal.TryParse(s, out aheadValue))
                {
                    alignmentGridView.Rows[i].Cells[lengthColumnIndex].Value = aheadValue.ToString("N3");
                }
            }
        }

        /// <summary>
        /// Text columns are read-only, so the only cells the user can edit are in the check box
        /// column.
        /// </summary>
        DataGridViewTextBoxColumn AddTextBoxColumn(string title, string prop)
        {
            DataGridViewTextBoxColumn textboxColumn = new DataGridViewTextBoxColumn();
            textboxColumn.HeaderText = title;
            textboxColumn.DataPropertyName = prop;
            textboxColumn.ReadOnly = true;
            textboxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            alignmentGridView.Columns.Add(textboxColumn);
            return textboxColumn;
        }

        DataGridViewCheckBoxColumn AddCheckBoxColumn(string title, string prop)
        {
            DataGridViewCheckBoxColumn checkboxColumn = new DataGridViewCheckBoxColumn();
            checkboxColumn.HeaderText = title;
            checkboxColumn.DataPropertyName = prop;
            checkboxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            alignmentGridView.Columns.Add(checkboxColumn);
            return checkboxColumn;
        }


        /// <summary>
        /// Fills the combo box with every template from every category of the task tag's template
        /// manager. If the tag is empty or loading throws, the error is logged and the template row
        /// is hidden.
        /// </summary>
        void LoadAlignmentTaskTemplate()
        {
            bool NotLoadAlignmentTaskTemplate = String.IsNullOrEmpty(m_alignmentTaskTag);
            if (!NotLoadAlignmentTaskTemplate)
            {
                try
                {
                    GenericTaskCreator taskCreator = new GenericTaskCreator(m_alignmentTaskTag);
                    TaskTemplateHelper taskHelper = new TaskTemplateHelper(taskCreator, taskCreator.DummyShowWizard);

                    List<TemplateCategory> allCategories = taskHelper.TemplateManager.TemplateCategories;
                    foreach (TemplateCategory templateCategory in allCategories)
                    {
                        foreach (Template template in templateCategory.Templates)
                        {
                            // If SelectedTemplateName is set, only a matching name is selected;
                            // otherwise a default template is chosen. When more than one template
                            // qualifies, the last one added stays selected.
                            int index = m_cbAlignmentTaskTemplates.Items.Add(template.Name);

                            if (!String.IsNullOrEmpty(m_selectedTemplateName))
                            {
                                if (m_selectedTemplateName.Equals(template.Name, StringComparison.OrdinalIgnoreCase))
                                {
                                    m_cbAlignmentTaskTemplates.SelectedIndex = index;
                                }
                            }
                            else if (TaskTemplateHelper.IsDefaultTemplate(template.SourceFile))
                            {
                                m_cbAlignmentTaskTemplates.SelectedIndex = index;
                            }
                        }
                    }
                    label2.Text = ReadOptionResources.AlignmentTaskTemplate;
                }
                catch (Exception ex)
                {
                    ILog logger = LogManager.GetLogger(this.GetType());
                    logger.Error(ex.Message, ex);
                    NotLoadAlignmentTaskTemplate = true;
                }
            }
            if (NotLoadAlignmentTaskTemplate)
            {
                // The grid moves up to y 56, where label2 was, to take the space of the hidden
                // template row.
                alignmentGridView.Top = label2.Top;
                label2.Visible = false;
                m_cbAlignmentTaskTemplates.Visible = false;
            }
        }


        // Alignment format data, lengths shown with three decimals.
        protected void GridView_DataBound(object sender, EventArgs e)
        {
            DataGridView gv = (DataGridView)sender;
            // The Length column is found the same way as in the Load handler, third from the end.
            System.Windows.Forms.DataGridViewColumn lengthColumn = alignmentGridView.Columns[alignmentGridView.Columns.Count - 3];

            int lengthColumnIndex = alignmentGridView.Columns.Count - 3;

            for (int i = 0; i < gv.Rows.Count; i++)
            {
                string s = gv.Rows[i].Cells[lengthColumnIndex].Value as string;
                decimal aheadValue;
                if (decimal.TryParse(s, out aheadValue))
                {
                    gv.Rows[i].Cells[lengthColumnIndex].Value = aheadValue.ToString("N3");
                }
            }
        }

        private void OnSelectedTaskTemplateChanged(object sender, EventArgs e)
        {
            // A null check covers the case where the combo box has no selection, which keeps the
            // last known name.
            if (m_cbAlignmentTaskTemplates.SelectedItem != null)
            {
                m_selectedTemplateName = m_cbAlignmentTaskTemplates.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// The last column is the CreateTask check box column, because AddCheckBoxColumn is called
        /// last in the Load handler.
        /// </summary>
        void OnButtonSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in alignmentGridView.Rows)
            {
                row.Cells[alignmentGridView.ColumnCount - 1].Value = true;
            }
        }

        void OnButtonUnselectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in alignmentGridView.Rows)
            {
                row.Cells[alignmentGridView.ColumnCount - 1].Value = false;
            }
        }

        /// <summary>
        /// Reads each row's current check box value as a bool and writes back its negation.
        /// </summary>
        void OnButtonInvertSelection_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in alignmentGridView.Rows)
            {
                bool value = (bool)row.Cells[alignmentGridView.ColumnCount - 1].Value;
                row.Cells[alignmentGridView.ColumnCount - 1].Value = !value;
            }
        }
    }
}
