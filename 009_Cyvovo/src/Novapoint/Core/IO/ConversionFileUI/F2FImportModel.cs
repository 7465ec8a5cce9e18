/*
 * A three-step wizard dialog in which the user picks source feature types, then attribute
 * settings, then an optional destination, after which an ImportModel built from the given
 * Conversion generates the import. The current-step field drives the dialog: Next and Back move it
 * by one, and WizardStep shows the matching panel, sets the buttons, highlights the step in the
 * left-hand list and loads the data that step needs. Grids and combo boxes bind to the model's
 * collections and properties, so the user's choices reach the model as they are made. Finish calls
 * Generate and hides the form with OK, and Cancel hides it with Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Novapoint.Core.Domain;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using static Cyvovo.Novapoint.Core.IO.ConversionFileDomain.FeatureCatalog;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain.Import;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public class F2FImportModel:Form
    {

        /// <summary>
        /// Row object for the step list: colHeader shows DisplayText, and Value holds the
        /// WizardStepEnum that WizardStep compares with the current step.
        /// </summary>
        class ComboItem
        {
          
            public ComboItem(string displayText, object value)
            {
                DisplayText = displayText;
                Value = value;
            }

            public string DisplayText { get; set; }
            public object Value { get; set; }
        }

        /// <summary>
        /// Member order is the step order, because Next and Back use ++ and -- on the field.
        /// </summary>
        private enum WizardStepEnum
        {
            Step1SelectSourceFeatures,
            Step2DefineConversionKeys,
            Step3SelectDestinationFeatures
        }

        /// <summary>
        /// Has no initializer, so it starts at the first member, Step1SelectSourceFeatures.
        /// </summary>
        private WizardStepEnum m_CurrentWizardStep;
        private readonly ImportModel m_ImportModel;

        private IContainer components;
        private DataGridView gridHeaders;
        private DataGridViewTextBoxColumn colHeader;
        private DataGridView gridAttributes;
        private Panel panel3;
        private Button btnBack;
        private Button btnFinish;
        private Panel panStep2;
        private Label label6;
        private Label label13;
        private Label label14;
        private Button btnNext;
        private Label label9;
        private Label lblHeading;
        private DataGridView gridFeatureTypes;
        private Panel panStep1;
        private OpenFileDialog openImportFile;
        private Button btnCancel;
        private ToolTip toolTip1;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panStep3;
        private Label label1;
        private TableLayoutPanel tableLayoutPanel3;
        private Label label2;
        private Label label3;
        private RadioButton optDestinationNone;
        private RadioButton optDestinationFeatureType;
        private RadioButton optDestinationMapping;
        private Label lblDestinationFeatureType;
        private ComboBox cmbDestinationFeatureTypes;
        private Label lblDestinationMapping1;
        private ComboBox cmbDestinationAttributeSetting;
        private Label lblDestinationMapping2;
        private Button btnDestinationMapping;
        private DataGridViewCheckBoxColumn colSelect;
        private DataGridViewTextBoxColumn colSourceFeature;
        private DataGridViewCheckBoxColumn cSelect;
        private DataGridViewTextBoxColumn colAttributeType;
        private DataGridViewTextBoxColumn colNameTextColumn;
        private Button btnSelectAll;
        private Button btnSelectInvert;
        private Button btnSelectNone;

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public F2FImportModel(Conversion conversion)
        {


            // The model is created before the controls exist; data is bound later, in the Load
            // handler.
            m_ImportModel = new ImportModel(conversion);

            InitializeComponent();

            
        }

        private void F2FImportModel_Load(object sender, EventArgs e)
        {
            // One row per step, listed in enum order so the list reads top to bottom.
            List<ComboItem> displayList = new List<ComboItem>
            {
              new ComboItem(Resources.F2FImportModel_F2FImportModel_Load_Source_Features,
                    WizardStepEnum.Step1SelectSourceFeatures),
                new ComboItem(Resources.F2FImportModel_F2FImportModel_Load_Define_Conversion_Keys, WizardStepEnum.Step2DefineConversionKeys),
                new ComboItem(Resources.F2FImportModel_F2FImportModel_Load_Destination_Features, WizardStepEnum.Step3SelectDestinationFeatures)
            };

   
            // Turned off so only colHeader is shown, not a column for each ComboItem property.
            gridHeaders.AutoGenerateColumns = false;
            gridHeaders.DataSource = displayList;

            PopulateImportModel();

            // Applies the initial step's panels and buttons once the data is bound.
            WizardStep();

        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // No range check here: WizardStep disables Next on the last step, so the value never
            // goes past Step3.
            m_CurrentWizardStep++;

            WizardStep();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Likewise kept at or above Step1 because Back is disabled on the first step.
            m_CurrentWizardStep--;

            WizardStep();
        }

        private void WizardStep()
        {
            btnNext.Enabled = m_CurrentWizardStep != WizardStepEnum.Step3SelectDestinationFeatures;
            btnBack.Enabled = m_CurrentWizardStep != WizardStepEnum.Step1SelectSourceFeatures;
            btnFinish.Enabled = m_CurrentWizardStep == WizardStepEnum.Step3SelectDestinationFeatures;

            panStep1.Visible = m_CurrentWizardStep == WizardStepEnum.Step1SelectSourceFeatures;
            panStep2.Visible = m_CurrentWizardStep == WizardStepEnum.Step2DefineConversionKeys;
            panStep3.Visible = m_CurrentWizardStep == WizardStepEnum.Step3SelectDestinationFeatures;

            // Moves the grid's current cell to the row whose Value matches the current step. A row
            // with no ComboItem ends the whole method, so the step-specific loading below is
            // skipped.
            foreach (DataGridViewRow step in gridHeaders.Rows)
            {
                ComboItem value = step.DataBoundItem as ComboItem;

                if (value == null) return;

                if ((WizardStepEnum)value.Value == m_CurrentWizardStep)
                {
                    gridHeaders.CurrentCell = step.Cells[colHeader.Index];
                    break;
                }
            }

            // Step two reloads attributes every time it is entered, including when coming back
            // from step three. Step three resyncs the destination controls with the radio buttons.
            // Step one needs nothing here.
            switch (m_CurrentWizardStep)
            {
                    
                case WizardStepEnum.Step2DefineConversionKeys:
                    PopulateAttributes();

                    break;
               
                case WizardStepEnum.Step3SelectDestinationFeatures:
                    EnableDestinationFeatureTypeControls();
                    break;

            }

        }

        private void PopulateAttributes()
        {
            SuspendLayout();

            // Unbinds first and lets pending messages run, so the grid repaints empty before the
            // model call that may take time under the wait cursor.
            gridAttributes.DataSource = null;

            Application.DoEvents();

            Cursor.Current = Cursors.WaitCursor;

            m_ImportModel.PopulateAttributes();

            Cursor.Current = Cursors.Default;

            gridAttributes.AutoGenerateColumns = false;
            gridAttributes.DataSource = m_ImportModel.SourceAttributeSettings;
            
            // The same list instance may be bound again on a later visit, so the currency manager
            // is refreshed to make the grid reread its contents.
            var _cm = gridAttributes.BindingContext[m_ImportModel.SourceAttributeSettings] as CurrencyManager;
            
            if (_cm != null)
            {
                _cm.Refresh();
            }

             // DisplayMember is set before DataSource so the items show that property as soon as
             // the list is bound.
             cmbDestinationAttributeSetting.DisplayMember = "AttributeTypeDisplayMember";
            
            cmbDestinationAttributeSetting.DataSource = m_ImportModel.SourceAttributeSettings;
            
            // Cleared first because this method runs on every visit to step two, and WinForms
            // throws if a second binding targets the same SelectedItem property.
            cmbDestinationAttributeSetting.DataBindings.Clear();
            
            cmbDestinationAttributeSetting.DataBindings.Add("SelectedItem", m_ImportModel, "DestinationAttributeSetting", true,DataSourceUpdateMode.OnPropertyChanged);

            ResumeLayout();
        }

        private void PopulateImportModel()
        {
            
            var rows = m_ImportModel.FeatureTypes;

            gridFeatureTypes.AutoGenerateColumns = false;

            // Binds a copy of the feature types sorted by name, not the model's own collection.
            gridFeatureTypes.DataSource = rows.OrderBy(f => f.FeatureTypeName).ToList();

            // Display and value members come from the typed table's column names rather than
            // literal strings.
            cmbDestinationFeatureTypes.DisplayMember = m_ImportModel.Conversion.DestinationFeatureCatalog.FeatureTypes.FeatureTypeNameColumn.ColumnName;
            cmbDestinationFeatureTypes.ValueMember = m_ImportModel.Conversion.DestinationFeatureCatalog.FeatureTypes.FeatureTypePidColumn.ColumnName;

            cmbDestinationFeatureTypes.DataBindings.Clear();
            
            // SelectedItem is bound here, so the model's DestinationFeatureType receives the row
            // object the combo box holds.
            cmbDestinationFeatureTypes.DataBindings.Add("SelectedItem", m_ImportModel, "DestinationFeatureType", true,
                DataSourceUpdateMode.OnPropertyChanged);

            // DataTable.Select with a sort expression returns the rows as a DataRow array ordered
            // by FeatureTypeName.
            cmbDestinationFeatureTypes.DataSource = m_ImportModel.Conversion.DestinationFeatureCatalog.FeatureTypes.Select(string.Empty, "FeatureTypeName");

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

            this.Hide();
            
        }

        /// <summary>
        /// If Generate throws, the exception is logged at Debug level, DialogResult is not set and
        /// the form stays open. The finally block restores the cursor in both cases.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                m_ImportModel.Generate();

                DialogResult = DialogResult.OK;

                this.Hide();
            }
            catch (Exception ex)
            {
                m_Log.Debug("Error in Import Preview Model");
                m_Log.Debug(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

    

        /// <summary>
        /// NotSet means invert, True means check all, and False means clear all. When inverting, a
        /// null cell value counts as false, so it becomes true. A row whose first column cell is
        /// not a check box cell ends the loop.
        /// </summary>
        private void SelectRow(DataGridViewTriState value)
        {
         
            foreach (DataGridViewRow r in gridFeatureTypes.Rows)
            {
                DataGridViewCheckBoxCell check = r.Cells[colSelect.Index] as DataGridViewCheckBoxCell;

                if (check == null) return;

                switch (value)
                {
                    case DataGridViewTriState.NotSet:
                        if (check.Value == null)
                        {
                            check.Value = false;
                        }
                        check.Value = !(bool)check.Value;
                        break;
                    case DataGridViewTriState.True:
                        check.Value = true;
                        break;
                    case DataGridViewTriState.False:
                        check.Value = false;
                        break;
                    
                }
            }
        }


        private void  labelHeading_Paint(object sender, PaintEventArgs e)
        {
            Label l = sender as Label;

            if (l == null) return;

            // Stretches the label's image to fill the whole label, then draws the text over it.
            e.Graphics.DrawImage(l.Image,0,0,l.Width,l.Height);

            SizeF textSize = e.Graphics.MeasureString(l.Text, l.Font);

            // Text starts at x = 0 and is centred vertically: a label 30 high with text 14 high is
            // drawn at y = 8.
            e.Graphics.DrawString(l.Text, l.Font, Brushes.Black, 0, (l.Height - textSize.Height) / 2F);
        }

        private void OptionDestination_CheckedChanged(object sender, EventArgs e)
        {
            EnableDestinationFeatureTypeControls();
        }

        /// <summary>
        /// Three exclusive modes. Each mode disables the controls of the other choices and sets
        /// their model properties to null, so at most one destination stays set in the model.
        /// </summary>
        private void EnableDestinationFeatureTypeControls()
        {
            if (optDestinationFeatureType.Checked)
            {
                cmbDestinationFeatureTypes.Enabled = true;
                lblDestinationFeatureType.Enabled = true;
                cmbDestinationAttributeSetting.Enabled = false;
                cmbDestinationAttributeSetting.SelectedItem = null;
                m_ImportModel.DestinationAttributeSetting = null;
                lblDestinationMapping1.Enabled = false;
                lblDestinationMapping2.Enabled = false;
                btnDestinationMapping.Enabled = false;
            }
            else if (optDestinationMapping.Checked)
            {
                cmbDestinationFeatureTypes.Enabled = false;
                cmbDestinationFeatureTypes.SelectedItem = null;
                m_ImportModel.DestinationFeatureType = null;
                lblDestinationFeatureType.Enabled = false;
                cmbDestinationAttributeSetting.Enabled = true;
                lblDestinationMapping1.Enabled = true;
                lblDestinationMapping2.Enabled = true;
                // The mapping button depends on the selected item. It updates when the selection
                // changes because the attribute combo's SelectedIndexChanged is wired to this same
                // handler.
                btnDestinationMapping.Enabled = cmbDestinationAttributeSetting.SelectedItem is AttributeSetting;
            }
            else
            {
                cmbDestinationFeatureTypes.Enabled = false;
                cmbDestinationFeatureTypes.SelectedItem = null;
                m_ImportModel.DestinationFeatureType = null;
                lblDestinationFeatureType.Enabled = false;
                cmbDestinationAttributeSetting.Enabled = false;
                cmbDestinationAttributeSetting.SelectedItem = null;
                m_ImportModel.DestinationAttributeSetting = null;
                lblDestinationMapping1.Enabled = false;
                lblDestinationMapping2.Enabled = false;
                btnDestinationMapping.Enabled = false;
            }
        }

        private void btnDestinationMapping_Click(object sender, EventArgs e)
        {
            try
            {

                // Returns without showing anything when the model has no destination mappings.
                if (m_ImportModel.DestinationFeatureTypeMappings == null) return;

                ImportMapping im = new ImportMapping(m_ImportModel.DestinationFeatureTypeMappings,
                    m_ImportModel.Conversion.DestinationFeatureCatalog);

                // Modal; the mapping dialog is given the model's mappings and the destination
                // feature catalog.
                im.ShowDialog();

            }
            catch
            {
                // The caught exception is not logged, only this message.
                m_Log.DebugFormat("Error in showing Destination Mapping Dialog");
            }
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            SelectRow(DataGridViewTriState.True);
        }

        private void btnSelectInvert_Click(object sender, EventArgs e)
        {
            SelectRow(DataGridViewTriState.NotSet);
        }

        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            SelectRow(DataGridViewTriState.False);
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
        /// Designer-style setup: localized text and layout come from the form's resources.
        /// optDestinationNone starts checked, so step three first opens with no destination. All
        /// three radio buttons and the attribute combo's SelectedIndexChanged call
        /// OptionDestination_CheckedChanged. The heading labels use LabelPicture and
        /// labelHeading_Paint.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(F2FImportModel));
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle attributeTypeCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle attributeNameCellStyle = new DataGridViewCellStyle();
            gridHeaders = new DataGridView();
            colHeader = new DataGridViewTextBoxColumn();
            gridAttributes = new DataGridView();
            cSelect = new DataGridViewCheckBoxColumn();
            colAttributeType = new DataGridViewTextBoxColumn();
            colNameTextColumn = new DataGridViewTextBoxColumn();
            panel3 = new Panel();
            btnBack = new Button();
            btnFinish = new Button();
            panStep2 = new Panel();
            label14 = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            label13 = new Label();
            label6 = new Label();
            btnNext = new Button();
            label9 = new Label();
            lblHeading = new Label();
            gridFeatureTypes = new DataGridView();
            colSelect = new DataGridViewCheckBoxColumn();
            colSourceFeature = new DataGridViewTextBoxColumn();
            panStep1 = new Panel();
            tableLayoutPanel2 = new TableLayoutPanel();
            openImportFile = new OpenFileDialog();
            btnCancel = new Button();
            toolTip1 = new ToolTip(components);
            panStep3 = new Panel();
            label1 = new Label();
            tableLayoutPanel3 = new TableLayoutPanel();
            label2 = new Label();
            label3 = new Label();
            optDestinationNone = new RadioButton();
            optDestinationFeatureType = new RadioButton();
            optDestinationMapping = new RadioButton();
            lblDestinationFeatureType = new Label();
            cmbDestinationFeatureTypes = new ComboBox();
            lblDestinationMapping1 = new Label();
            cmbDestinationAttributeSetting = new ComboBox();
            lblDestinationMapping2 = new Label();
            btnDestinationMapping = new Button();
            btnSelectAll = new Button();
            btnSelectInvert = new Button();
            btnSelectNone = new Button();
            ((ISupportInitialize)gridHeaders).BeginInit();
            ((ISupportInitialize)gridAttributes).BeginInit();
            panel3.SuspendLayout();
            panStep2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)gridFeatureTypes).BeginInit();
            panStep1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            panStep3.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            SuspendLayout();
            // 
            // gridHeaders
            // 
            gridHeaders.AllowUserToAddRows = false;
            gridHeaders.AllowUserToDeleteRows = false;
            gridHeaders.AllowUserToResizeColumns = false;
            gridHeaders.AllowUserToResizeRows = false;
            resources.ApplyResources(gridHeaders, "gridHeaders");
            gridHeaders.BackgroundColor = SystemColors.ControlLightLight;
            gridHeaders.BorderStyle = BorderStyle.None;
            gridHeaders.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridHeaders.ColumnHeadersVisible = false;
            gridHeaders.Columns.AddRange(new DataGridViewColumn[] { colHeader });
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = SystemColors.Window;
            headerCellStyle.Font = new Font("Segoe UI", 8.25F);
            headerCellStyle.ForeColor = SystemColors.ControlText;
            headerCellStyle.SelectionBackColor = Color.FromArgb(255, 128, 0);
            headerCellStyle.SelectionForeColor = SystemColors.ControlText;
            headerCellStyle.WrapMode = DataGridViewTriState.False;
            gridHeaders.DefaultCellStyle = headerCellStyle;
            gridHeaders.GridColor = SystemColors.ControlLightLight;
            gridHeaders.MultiSelect = false;
            gridHeaders.Name = "gridHeaders";
            gridHeaders.ReadOnly = true;
            gridHeaders.RowHeadersVisible = false;
            gridHeaders.RowTemplate.DividerHeight = 4;
            gridHeaders.RowTemplate.Height = 35;
            gridHeaders.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridHeaders.StandardTab = true;
            // 
            // colHeader
            // 
            colHeader.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colHeader.DataPropertyName = "DisplayText";
            resources.ApplyResources(colHeader, "colHeader");
            colHeader.Name = "colHeader";
            colHeader.ReadOnly = true;
            // 
            // gridAttributes
            // 
            gridAttributes.AllowUserToAddRows = false;
            gridAttributes.AllowUserToDeleteRows = false;
            gridAttributes.AllowUserToResizeRows = false;
            resources.ApplyResources(gridAttributes, "gridAttributes");
            gridAttributes.BackgroundColor = SystemColors.ButtonFace;
            gridAttributes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridAttributes.Columns.AddRange(new DataGridViewColumn[] { cSelect, colAttributeType, colNameTextColumn });
            gridAttributes.EditMode = DataGridViewEditMode.EditOnEnter;
            gridAttributes.EnableHeadersVisualStyles = false;
            gridAttributes.Name = "gridAttributes";
            gridAttributes.RowHeadersVisible = false;
            gridAttributes.RowTemplate.Height = 24;
            // 
            // cSelect
            // 
            cSelect.DataPropertyName = "Checked";
            cSelect.FillWeight = 5F;
            resources.ApplyResources(cSelect, "cSelect");
            cSelect.Name = "cSelect";
            // 
            // colAttributeType
            // 
            colAttributeType.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colAttributeType.DataPropertyName = "AttributeTypeDisplayName";
            attributeTypeCellStyle.BackColor = SystemColors.ButtonFace;
            colAttributeType.DefaultCellStyle = attributeTypeCellStyle;
            resources.ApplyResources(colAttributeType, "colAttributeType");
            colAttributeType.Name = "colAttributeType";
            colAttributeType.ReadOnly = true;
            // 
            // colNameTextColumn
            // 
            colNameTextColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colNameTextColumn.DataPropertyName = "AttributeName";
            attributeNameCellStyle.BackColor = SystemColors.ButtonFace;
            colNameTextColumn.DefaultCellStyle = attributeNameCellStyle;
            resources.ApplyResources(colNameTextColumn, "colNameTextColumn");
            colNameTextColumn.Name = "colNameTextColumn";
            colNameTextColumn.ReadOnly = true;
            // 
            // panel3
            // 
            resources.ApplyResources(panel3, "panel3");
            panel3.BackColor = SystemColors.ControlLightLight;
            panel3.BorderStyle = BorderStyle.FixedSingle;
            panel3.Controls.Add(gridHeaders);
            panel3.Name = "panel3";
            // 
            // btnBack
            // 
            resources.ApplyResources(btnBack, "btnBack");
            btnBack.Name = "btnBack";
            btnBack.UseVisualStyleBackColor = true;
            btnBack.Click += new EventHandler(btnBack_Click);
            // 
            // btnFinish
            // 
            resources.ApplyResources(btnFinish, "btnFinish");
            btnFinish.Name = "btnFinish";
            btnFinish.UseVisualStyleBackColor = true;
            btnFinish.Click += new EventHandler(btnFinish_Click);
            // 
            // panStep2
            // 
            resources.ApplyResources(panStep2, "panStep2");
            panStep2.BackColor = SystemColors.ControlLightLight;
            panStep2.BorderStyle = BorderStyle.FixedSingle;
            panStep2.Controls.Add(label14);
            panStep2.Controls.Add(tableLayoutPanel1);
            panStep2.Name = "panStep2";
            // 
            // label14
            // 
            resources.ApplyResources(label14, "label14");
            label14.BackColor = Color.Transparent;
            label14.Image = Resources.LabelPicture;
            label14.Name = "label14";
            label14.Paint += new PaintEventHandler(labelHeading_Paint);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(label13, 0, 0);
            tableLayoutPanel1.Controls.Add(label6, 0, 1);
            tableLayoutPanel1.Controls.Add(gridAttributes, 0, 2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label13
            // 
            resources.ApplyResources(label13, "label13");
            label13.BackColor = SystemColors.InactiveBorder;
            label13.ForeColor = SystemColors.ControlText;
            label13.Name = "label13";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // btnNext
            // 
            resources.ApplyResources(btnNext, "btnNext");
            btnNext.Name = "btnNext";
            btnNext.UseVisualStyleBackColor = true;
            btnNext.Click += new EventHandler(btnNext_Click);
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.BackColor = SystemColors.InactiveBorder;
            tableLayoutPanel2.SetColumnSpan(label9, 4);
            label9.ForeColor = SystemColors.ControlText;
            label9.Name = "label9";
            // 
            // lblHeading
            // 
            resources.ApplyResources(lblHeading, "lblHeading");
            lblHeading.BackColor = Color.Transparent;
            lblHeading.Image = Resources.LabelPicture;
            lblHeading.Name = "lblHeading";
            lblHeading.Paint += new PaintEventHandler(labelHeading_Paint);
            // 
            // gridFeatureTypes
            // 
            gridFeatureTypes.AllowUserToAddRows = false;
            gridFeatureTypes.AllowUserToDeleteRows = false;
            gridFeatureTypes.AllowUserToResizeRows = false;
            resources.ApplyResources(gridFeatureTypes, "gridFeatureTypes");
            gridFeatureTypes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridFeatureTypes.BackgroundColor = SystemColors.ButtonFace;
            gridFeatureTypes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridFeatureTypes.Columns.AddRange(new DataGridViewColumn[] { colSelect, colSourceFeature });
            tableLayoutPanel2.SetColumnSpan(gridFeatureTypes, 4);
            gridFeatureTypes.EditMode = DataGridViewEditMode.EditOnEnter;
            gridFeatureTypes.EnableHeadersVisualStyles = false;
            gridFeatureTypes.Name = "gridFeatureTypes";
            gridFeatureTypes.RowHeadersVisible = false;
            gridFeatureTypes.RowTemplate.Height = 24;
            // 
            // colSelect
            // 
            colSelect.DataPropertyName = "Checked";
            colSelect.FillWeight = 10F;
            resources.ApplyResources(colSelect, "colSelect");
            colSelect.Name = "colSelect";
            // 
            // colSourceFeature
            // 
            colSourceFeature.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colSourceFeature.DataPropertyName = "FeatureTypeName";
            resources.ApplyResources(colSourceFeature, "colSourceFeature");
            colSourceFeature.Name = "colSourceFeature";
            colSourceFeature.ReadOnly = true;
            // 
            // panStep1
            // 
            resources.ApplyResources(panStep1, "panStep1");
            panStep1.BackColor = SystemColors.ControlLightLight;
            panStep1.BorderStyle = BorderStyle.FixedSingle;
            panStep1.Controls.Add(tableLayoutPanel2);
            panStep1.Controls.Add(lblHeading);
            panStep1.Name = "panStep1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(label9, 0, 1);
            tableLayoutPanel2.Controls.Add(gridFeatureTypes, 0, 2);
            tableLayoutPanel2.Controls.Add(btnSelectAll, 0, 3);
            tableLayoutPanel2.Controls.Add(btnSelectInvert, 1, 3);
            tableLayoutPanel2.Controls.Add(btnSelectNone, 2, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // openImportFile
            // 
            resources.ApplyResources(openImportFile, "openImportFile");
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // panStep3
            // 
            resources.ApplyResources(panStep3, "panStep3");
            panStep3.BackColor = SystemColors.ControlLightLight;
            panStep3.BorderStyle = BorderStyle.FixedSingle;
            panStep3.Controls.Add(label1);
            panStep3.Controls.Add(tableLayoutPanel3);
            panStep3.Name = "panStep3";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.BackColor = Color.Transparent;
            label1.Image = Resources.LabelPicture;
            label1.Name = "label1";
            label1.Paint += new PaintEventHandler(labelHeading_Paint);
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
            tableLayoutPanel3.Controls.Add(label2, 0, 0);
            tableLayoutPanel3.Controls.Add(label3, 0, 1);
            tableLayoutPanel3.Controls.Add(optDestinationNone, 0, 2);
            tableLayoutPanel3.Controls.Add(optDestinationFeatureType, 0, 3);
            tableLayoutPanel3.Controls.Add(optDestinationMapping, 0, 5);
            tableLayoutPanel3.Controls.Add(lblDestinationFeatureType, 1, 4);
            tableLayoutPanel3.Controls.Add(cmbDestinationFeatureTypes, 2, 4);
            tableLayoutPanel3.Controls.Add(lblDestinationMapping1, 1, 6);
            tableLayoutPanel3.Controls.Add(cmbDestinationAttributeSetting, 2, 6);
            tableLayoutPanel3.Controls.Add(lblDestinationMapping2, 1, 7);
            tableLayoutPanel3.Controls.Add(btnDestinationMapping, 2, 7);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.BackColor = SystemColors.InactiveBorder;
            tableLayoutPanel3.SetColumnSpan(label2, 3);
            label2.ForeColor = SystemColors.ControlText;
            label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            tableLayoutPanel3.SetColumnSpan(label3, 3);
            label3.Name = "label3";
            // 
            // optDestinationNone
            // 
            optDestinationNone.Checked = true;
            tableLayoutPanel3.SetColumnSpan(optDestinationNone, 3);
            resources.ApplyResources(optDestinationNone, "optDestinationNone");
            optDestinationNone.Name = "optDestinationNone";
            optDestinationNone.TabStop = true;
            optDestinationNone.UseVisualStyleBackColor = true;
            optDestinationNone.CheckedChanged += new EventHandler(OptionDestination_CheckedChanged);
            // 
            // optDestinationFeatureType
            // 
            resources.ApplyResources(optDestinationFeatureType, "optDestinationFeatureType");
            tableLayoutPanel3.SetColumnSpan(optDestinationFeatureType, 3);
            optDestinationFeatureType.Name = "optDestinationFeatureType";
            optDestinationFeatureType.UseVisualStyleBackColor = true;
            optDestinationFeatureType.CheckedChanged += new EventHandler(OptionDestination_CheckedChanged);
            // 
            // optDestinationMapping
            // 
            resources.ApplyResources(optDestinationMapping, "optDestinationMapping");
            tableLayoutPanel3.SetColumnSpan(optDestinationMapping, 3);
            optDestinationMapping.Name = "optDestinationMapping";
            optDestinationMapping.UseVisualStyleBackColor = true;
            optDestinationMapping.CheckedChanged += new EventHandler(OptionDestination_CheckedChanged);
            // 
            // lblDestinationFeatureType
            // 
            resources.ApplyResources(lblDestinationFeatureType, "lblDestinationFeatureType");
            lblDestinationFeatureType.Name = "lblDestinationFeatureType";
            // 
            // cmbDestinationFeatureTypes
            // 
            resources.ApplyResources(cmbDestinationFeatureTypes, "cmbDestinationFeatureTypes");
            cmbDestinationFeatureTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDestinationFeatureTypes.FormattingEnabled = true;
            cmbDestinationFeatureTypes.Name = "cmbDestinationFeatureTypes";
            // 
            // lblDestinationMapping1
            // 
            resources.ApplyResources(lblDestinationMapping1, "lblDestinationMapping1");
            lblDestinationMapping1.Name = "lblDestinationMapping1";
            // 
            // cmbDestinationAttributeSetting
            // 
            resources.ApplyResources(cmbDestinationAttributeSetting, "cmbDestinationAttributeSetting");
            cmbDestinationAttributeSetting.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDestinationAttributeSetting.FormattingEnabled = true;
            cmbDestinationAttributeSetting.Name = "cmbDestinationAttributeSetting";
            cmbDestinationAttributeSetting.SelectedIndexChanged += new EventHandler(OptionDestination_CheckedChanged);
            // 
            // lblDestinationMapping2
            // 
            resources.ApplyResources(lblDestinationMapping2, "lblDestinationMapping2");
            lblDestinationMapping2.Name = "lblDestinationMapping2";
            // 
            // btnDestinationMapping
            // 
            resources.ApplyResources(btnDestinationMapping, "btnDestinationMapping");
            btnDestinationMapping.Name = "btnDestinationMapping";
            btnDestinationMapping.UseVisualStyleBackColor = true;
            btnDestinationMapping.Click += new EventHandler(btnDestinationMapping_Click);
            // 
            // btnSelectAll
            // 
            resources.ApplyResources(btnSelectAll, "btnSelectAll");
            btnSelectAll.Image = Resources.SelectAll;
            btnSelectAll.Name = "btnSelectAll";
            toolTip1.SetToolTip(btnSelectAll, resources.GetString("btnSelectAll.ToolTip"));
            btnSelectAll.UseVisualStyleBackColor = true;
            btnSelectAll.Click += new EventHandler(btnSelectAll_Click);
            // 
            // btnSelectInvert
            // 
            resources.ApplyResources(btnSelectInvert, "btnSelectInvert");
            btnSelectInvert.Image = Resources.SelectInvert;
            btnSelectInvert.Name = "btnSelectInvert";
            toolTip1.SetToolTip(btnSelectInvert, resources.GetString("btnSelectInvert.ToolTip"));
            btnSelectInvert.UseVisualStyleBackColor = true;
            btnSelectInvert.Click += new EventHandler(btnSelectInvert_Click);
            // 
            // btnSelectNone
            // 
            resources.ApplyResources(btnSelectNone, "btnSelectNone");
            btnSelectNone.Image = Resources.SelectNone;
            btnSelectNone.Name = "btnSelectNone";
            toolTip1.SetToolTip(btnSelectNone, resources.GetString("btnSelectNone.ToolTip"));
            btnSelectNone.UseVisualStyleBackColor = true;
            btnSelectNone.Click += new EventHandler(btnSelectNone_Click);
            // 
            // F2FImportModel
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panStep1);
            Controls.Add(panStep3);
            Controls.Add(panStep2);
            Controls.Add(panel3);
            Controls.Add(btnBack);
            Controls.Add(btnFinish);
            Controls.Add(btnNext);
            Controls.Add(btnCancel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "F2FImportModel";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += new EventHandler(F2FImportModel_Load);
            ((ISupportInitialize)gridHeaders).EndInit();
            ((ISupportInitialize)gridAttributes).EndInit();
            panel3.ResumeLayout(false);
            panStep2.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)gridFeatureTypes).EndInit();
            panStep1.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            panStep3.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            ResumeLayout(false);
        }
    }
}
