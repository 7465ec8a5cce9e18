/*
 * Shows classification task templates in a read-only grid and passes the chosen one to the owner
 * form for auto-filling. The constructor builds the controls, binds the grid to a BindingSource
 * and then fills it from three sources: user templates, one installed template matched by exact
 * name, and one row per ProjectRules task in the current model. Each selection change rebuilds a
 * file path from the current row's name and location cells. The AutoFill button wraps that path in
 * a FileInfo, hands it to the owner's AutoFillFromTemplate and closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using static Cyvovo.Core.Templates.TemplateManager;

using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools.FillClasses
{
    public class ClassificationTemplateForm : Form
    {
        private FieldCodeSetToolOptions m_Options;
        private BindingSource m_DataSource;
        private FillClassesPropertiesForm m_ownerForm;
        private IContainer components;
        private DataGridView templateDataGridView;
        private TableLayoutPanel tableLayoutPanel1;
        private Button SelectButton;
        private Button CancelButton2;
        private DataGridViewTextBoxColumn TaskTemplateColumn;
        private DataGridViewTextBoxColumn TypeColumn;
        private DataGridViewTextBoxColumn LocationColumn;
        /// <summary>
        /// Empty until the grid raises SelectionChanged; then holds location + "\" + name + ".xml"
        /// for SelectButton_Click to read.
        /// </summary>
        private string m_selectedFile = "";

        public ClassificationTemplateForm(FieldCodeSetToolOptions options, FillClassesPropertiesForm ownerForm)
        {
            m_Options = options;
            m_ownerForm = ownerForm;
            InitializeComponent();
            // Order matters: InitializeComponent creates the columns that InitailizeGrid looks up
            // by name, and the BindingSource must exist before rows are added to it.
            InitailizeGrid();
            ShowAllTemplateNameAndLocation();
        }

        private void InitailizeGrid()
        {
            m_DataSource = new BindingSource();
            // Only the three designer columns appear, bound through their DataPropertyName values
            // Name, Type and Location.
            templateDataGridView.AutoGenerateColumns = false;
            templateDataGridView.DataSource = m_DataSource;
            templateDataGridView.DataError += new DataGridViewDataErrorEventHandler(templateDataGridView_DataError);
            templateDataGridView.SelectionChanged += new EventHandler(templateDataGridView_SelectionChanged);
            templateDataGridView.ReadOnly = true;
            templateDataGridView.Columns["TaskTemplateColumn"].DefaultCellStyle.BackColor = Color.LightGray;
            templateDataGridView.Columns["TypeColumn"].DefaultCellStyle.BackColor = Color.LightGray;
            templateDataGridView.Columns["LocationColumn"].DefaultCellStyle.BackColor = Color.LightGray;
        }

        private void ShowAllTemplateNameAndLocation()
        {
            IEnumerable<TemplateItemInfoBase> userTaskTemplateInfos =
                NovapointConfiguration.GetUserTaskTemplateInfos(((QuadriTaskDefinition)m_Options.CurrentCompositeTaskDefinition).TaskTypeTag);

            foreach (var userTaskTemplateInfo in userTaskTemplateInfos)
            {
                // Keeps only the text before the first dot, so "Roads.v2.xml" becomes
                // "Roads.GDTasks".
                string taskTemplateName = userTaskTemplateInfo.File.Name.Split('.')[0] + ".GDTasks";
                ClassificationTemplate file = new ClassificationTemplate(taskTemplateName, "User Templates", userTaskTemplateInfo.File.DirectoryName);
                m_DataSource.Add(file);
            }

            IEnumerable<TemplateItemInfoBase> taskTemplateInfos =
                NovapointConfiguration.GetTaskTemplateInfos(((QuadriTaskDefinition)m_Options.CurrentCompositeTaskDefinition).TaskTypeTag);

            foreach (var taskTemplateInfo in taskTemplateInfos)
            {
                string taskTemplateName = taskTemplateInfo.File.Name.Split('.')[0] + ".GDTasks";
                // The loop stops at the first match, so at most one installed template is listed.
                if (taskTemplateName == "SVV Prosesskoden_201802.GDTasks")
                {
                    ClassificationTemplate file = new ClassificationTemplate(taskTemplateName, "Installed Templates", taskTemplateInfo.File.DirectoryName);
                    m_DataSource.Add(file);
                    break;
                }
            }

            string path = m_Options.currentModel.GetModelPath();
            List<QuadriTaskDefinition> tasks = m_Options.currentModel.TaskTree.GetAllTaskDefinitions();
            int prCounter = 0;
            foreach (QuadriTaskDefinition task in tasks)
            {
                if (task.TaskTypeTag == "ProjectRules")
                {
                    // The base name comes from the current composite task's type, so every
                    // ProjectRules row shares it and prCounter tells them apart: for
                    // "ClassificationRules" the rows are "Classifica.GDTasks", then
                    // "Classifica_1.GDTasks".
                    string typeName = ((QuadriTaskType)m_Options.CurrentCompositeTaskDefinition).Name;
                    string shortName = typeName.Substring(0, Math.Min(10, typeName.Length));
                    if (prCounter > 0)
                    {
                        shortName += "_" + prCounter;
                    }
                    string taskTemplateName = shortName + ".GDTasks";
                    // Builds model path \ task GUID \ project-rules template folder tag \ task
                    // type tag \ short name.
                    string location = path + "\\" + task.GUID.ToString() + "\\" + NovapointConfiguration.ProjectRulesTaskTemplatesFolderTag + "\\" + ((QuadriTaskDefinition)m_Options.CurrentCompositeTaskDefinition).TaskTypeTag + "\\" + shortName;
                    ClassificationTemplate file = new ClassificationTemplate(taskTemplateName, "Project Rule Templates", location);
                    m_DataSource.Add(file);
                    prCounter++;
                }
            }
        }

        private void templateDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Only this combo-box error, matched by its message text, is suppressed; other data
            // errors keep the grid's default handling.
            if (e.Exception.Message == "DataGridViewComboBoxCell value is not valid.")
            {
                e.ThrowException = false;
            }
        }

        private void templateDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Cells 0 and 2 are the Name and Location columns, in the order they were added.
            // Because Name already ends in ".GDTasks", the resulting path ends in ".GDTasks.xml".
            string fileName = templateDataGridView.CurrentRow.Cells[0].Value?.ToString();
            string location = templateDataGridView.CurrentRow.Cells[2].Value?.ToString();
            m_selectedFile = location + "\\" + fileName + ".xml";
        }

        private void SelectButton_Click(object sender, EventArgs e)
        {
            FileInfo fileSelected = new FileInfo(m_selectedFile);
            m_ownerForm.AutoFillFromTemplate(fileSelected);
            Close();
        }

        private void CancelButton2_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid sits at the top, and the buttons fill the two 10% columns of the bottom panel.
        /// AcceptButton maps Enter to AutoFill. BeginInit and SuspendLayout defer layout until the
        /// matching EndInit and ResumeLayout calls at the end.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle taskTemplateCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle typeCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle locationCellStyle = new DataGridViewCellStyle();
            templateDataGridView = new DataGridView();
            tableLayoutPanel1 = new TableLayoutPanel();
            SelectButton = new Button();
            CancelButton2 = new Button();
            TaskTemplateColumn = new DataGridViewTextBoxColumn();
            TypeColumn = new DataGridViewTextBoxColumn();
            LocationColumn = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)templateDataGridView).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // templateDataGridView
            // 
            templateDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font("Microsoft Sans Serif", 7.875f, FontStyle.Bold, GraphicsUnit.Point, 0);
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            templateDataGridView.ColumnHeadersDefaultCellStyle = headerCellStyle;
            templateDataGridView.ColumnHeadersHeight = 46;
            templateDataGridView.Columns.AddRange(new DataGridViewColumn[] { TaskTemplateColumn, TypeColumn, LocationColumn });
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 7.875f, FontStyle.Regular, GraphicsUnit.Point, 0);
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            templateDataGridView.DefaultCellStyle = defaultCellStyle;
            templateDataGridView.Location = new Point(0, 0);
            templateDataGridView.Name = "templateDataGridView";
            templateDataGridView.RowHeadersWidth = 82;
            templateDataGridView.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            templateDataGridView.RowTemplate.Height = 33;
            templateDataGridView.Size = new Size(1781, 726);
            templateDataGridView.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 80f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10f));
            tableLayoutPanel1.Controls.Add(SelectButton, 1, 0);
            tableLayoutPanel1.Controls.Add(CancelButton2, 2, 0);
            tableLayoutPanel1.Dock = DockStyle.Bottom;
            tableLayoutPanel1.Location = new Point(0, 733);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 41f));
            tableLayoutPanel1.Size = new Size(1780, 41);
            tableLayoutPanel1.TabIndex = 1;
            // 
            // SelectButton
            // 
            SelectButton.AutoSize = true;
            SelectButton.Dock = DockStyle.Fill;
            SelectButton.Location = new Point(1427, 3);
            SelectButton.Name = "SelectButton";
            SelectButton.Size = new Size(172, 35);
            SelectButton.TabIndex = 0;
            SelectButton.Text = "AutoFill";
            SelectButton.UseVisualStyleBackColor = true;
            SelectButton.Click += new EventHandler(SelectButton_Click);
            // 
            // CancelButton2
            // 
            CancelButton2.AutoSize = true;
            CancelButton2.DialogResult = DialogResult.Cancel;
            CancelButton2.Dock = DockStyle.Fill;
            CancelButton2.Location = new Point(1605, 3);
            CancelButton2.Name = "CancelButton2";
            CancelButton2.Size = new Size(172, 35);
            CancelButton2.TabIndex = 1;
            CancelButton2.Text = "Cancel";
            CancelButton2.UseVisualStyleBackColor = true;
            CancelButton2.Click += new EventHandler(CancelButton2_Click);
            // 
            // TaskTemplateColumn
            // 
            TaskTemplateColumn.DataPropertyName = "Name";
            taskTemplateCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            TaskTemplateColumn.DefaultCellStyle = taskTemplateCellStyle;
            TaskTemplateColumn.HeaderText = "Name";
            TaskTemplateColumn.MinimumWidth = 10;
            TaskTemplateColumn.Name = "TaskTemplateColumn";
            TaskTemplateColumn.Width = 599;
            // 
            // TypeColumn
            // 
            TypeColumn.DataPropertyName = "Type";
            typeCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            TypeColumn.DefaultCellStyle = typeCellStyle;
            TypeColumn.HeaderText = "Type";
            TypeColumn.MinimumWidth = 10;
            TypeColumn.Name = "TypeColumn";
            TypeColumn.Width = 299;
            // 
            // LocationColumn
            // 
            LocationColumn.DataPropertyName = "Location";
            locationCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            locationCellStyle.NullValue = null;
            LocationColumn.DefaultCellStyle = locationCellStyle;
            LocationColumn.HeaderText = "Location";
            LocationColumn.MinimumWidth = 10;
            LocationColumn.Name = "LocationColumn";
            LocationColumn.Width = 799;
            // 
            // ClassificationTemplateForm
            // 
            AcceptButton = SelectButton;
            AutoScaleMode = AutoScaleMode.Inherit;
            AutoSize = true;
            ClientSize = new Size(1780, 774);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(templateDataGridView);
            IsMdiContainer = true;
            Name = "ClassificationTemplateForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Classification Template";
            ((ISupportInitialize)templateDataGridView).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
