namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    partial class F2FImportFileForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(F2FImportFileForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkHeaderRow = new System.Windows.Forms.CheckBox();
            this.cmbPostDelimiter = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnFileName = new System.Windows.Forms.Button();
            this.lblPostDelimiter = new System.Windows.Forms.Label();
            this.openImportFile = new System.Windows.Forms.OpenFileDialog();
            this.panStep1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.gridPreview = new System.Windows.Forms.DataGridView();
            this.colValue1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label9 = new System.Windows.Forms.Label();
            this.lblHeading1 = new System.Windows.Forms.Label();
            this.btnAddRow = new System.Windows.Forms.Button();
            this.panStep4 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.optDestTextColumn = new System.Windows.Forms.RadioButton();
            this.label16 = new System.Windows.Forms.Label();
            this.cmbDestinationFTTextColumn = new System.Windows.Forms.ComboBox();
            this.optDestFeatureType = new System.Windows.Forms.RadioButton();
            this.label15 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbDestinationFeatureType = new System.Windows.Forms.ComboBox();
            this.optDestNone = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnDestinationFeatureMapping = new System.Windows.Forms.Button();
            this.lblHeading4 = new System.Windows.Forms.Label();
            this.btnSourceFeatureMapping = new System.Windows.Forms.Button();
            this.cmbSourceFTTextColumn = new System.Windows.Forms.ComboBox();
            this.cmbSourceFeatureType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.gridAttributes = new System.Windows.Forms.DataGridView();
            this.colSourceAttributeType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSourceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSourceNameTextColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colSourceValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSourceValueTextColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gridHeaders = new System.Windows.Forms.DataGridView();
            this.colHeader = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panStep2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.optSourceTextColumn = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.optSourceFeatureType = new System.Windows.Forms.RadioButton();
            this.lblHeading2 = new System.Windows.Forms.Label();
            this.panStep3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label13 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblHeading3 = new System.Windows.Forms.Label();
            this.panStep5 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.btnDefaultAdd = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.gridDefaultValues = new System.Windows.Forms.DataGridView();
            this.colDestinationAttributeType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDestinationName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDestinationNameTextColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colDestinationValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDestinationValueTextColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.lblHeading5 = new System.Windows.Forms.Label();
            this.panStep1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPreview)).BeginInit();
            this.panStep4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttributes)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridHeaders)).BeginInit();
            this.panStep2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panStep3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panStep5.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDefaultValues)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkHeaderRow
            // 
            resources.ApplyResources(this.chkHeaderRow, "chkHeaderRow");
            this.tableLayoutPanel4.SetColumnSpan(this.chkHeaderRow, 2);
            this.chkHeaderRow.Name = "chkHeaderRow";
            this.chkHeaderRow.Click += new System.EventHandler(this.chkHeaderRow_Click);
            // 
            // cmbPostDelimiter
            // 
            this.cmbPostDelimiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbPostDelimiter, "cmbPostDelimiter");
            this.cmbPostDelimiter.FormattingEnabled = true;
            this.cmbPostDelimiter.Name = "cmbPostDelimiter";
            this.cmbPostDelimiter.SelectedIndexChanged += new System.EventHandler(this.cmbPostDelimiter_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtFileName
            // 
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.TabStop = false;
            // 
            // btnFileName
            // 
            resources.ApplyResources(this.btnFileName, "btnFileName");
            this.btnFileName.Name = "btnFileName";
            this.btnFileName.UseVisualStyleBackColor = true;
            this.btnFileName.Click += new System.EventHandler(this.btnFileName_Click);
            // 
            // lblPostDelimiter
            // 
            resources.ApplyResources(this.lblPostDelimiter, "lblPostDelimiter");
            this.lblPostDelimiter.Name = "lblPostDelimiter";
            // 
            // openImportFile
            // 
            resources.ApplyResources(this.openImportFile, "openImportFile");
            // 
            // panStep1
            // 
            resources.ApplyResources(this.panStep1, "panStep1");
            this.panStep1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panStep1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panStep1.Controls.Add(this.tableLayoutPanel4);
            this.panStep1.Controls.Add(this.lblHeading1);
            this.panStep1.Name = "panStep1";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.gridPreview, 0, 4);
            this.tableLayoutPanel4.Controls.Add(this.label9, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.cmbPostDelimiter, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.txtFileName, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.lblPostDelimiter, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.chkHeaderRow, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.btnFileName, 2, 1);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // gridPreview
            // 
            this.gridPreview.AllowUserToAddRows = false;
            this.gridPreview.AllowUserToDeleteRows = false;
            this.gridPreview.AllowUserToResizeRows = false;
            resources.ApplyResources(this.gridPreview, "gridPreview");
            this.gridPreview.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridPreview.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.gridPreview.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridPreview.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colValue1,
            this.colValue2,
            this.colValue3,
            this.colValue4,
            this.colValue5,
            this.colValue6,
            this.colValue7,
            this.colValue8,
            this.colValue9,
            this.colValue10});
            this.tableLayoutPanel4.SetColumnSpan(this.gridPreview, 3);
            this.gridPreview.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gridPreview.EnableHeadersVisualStyles = false;
            this.gridPreview.Name = "gridPreview";
            this.gridPreview.RowHeadersVisible = false;
            this.gridPreview.RowTemplate.Height = 24;
            // 
            // colValue1
            // 
            this.colValue1.DataPropertyName = "Column1";
            resources.ApplyResources(this.colValue1, "colValue1");
            this.colValue1.Name = "colValue1";
            // 
            // colValue2
            // 
            this.colValue2.DataPropertyName = "Column2";
            resources.ApplyResources(this.colValue2, "colValue2");
            this.colValue2.Name = "colValue2";
            // 
            // colValue3
            // 
            this.colValue3.DataPropertyName = "Column3";
            resources.ApplyResources(this.colValue3, "colValue3");
            this.colValue3.Name = "colValue3";
            // 
            // colValue4
            // 
            this.colValue4.DataPropertyName = "Column4";
            resources.ApplyResources(this.colValue4, "colValue4");
            this.colValue4.Name = "colValue4";
            // 
            // colValue5
            // 
            this.colValue5.DataPropertyName = "Column5";
            resources.ApplyResources(this.colValue5, "colValue5");
            this.colValue5.Name = "colValue5";
            // 
            // colValue6
            // 
            this.colValue6.DataPropertyName = "Column6";
            resources.ApplyResources(this.colValue6, "colValue6");
            this.colValue6.Name = "colValue6";
            // 
            // colValue7
            // 
            this.colValue7.DataPropertyName = "Column7";
            resources.ApplyResources(this.colValue7, "colValue7");
            this.colValue7.Name = "colValue7";
            // 
            // colValue8
            // 
            this.colValue8.DataPropertyName = "Column8";
            resources.ApplyResources(this.colValue8, "colValue8");
            this.colValue8.Name = "colValue8";
            // 
            // colValue9
            // 
            this.colValue9.DataPropertyName = "Column9";
            resources.ApplyResources(this.colValue9, "colValue9");
            this.colValue9.Name = "colValue9";
            // 
            // colValue10
            // 
            this.colValue10.DataPropertyName = "Column10";
            resources.ApplyResources(this.colValue10, "colValue10");
            this.colValue10.Name = "colValue10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.tableLayoutPanel4.SetColumnSpan(this.label9, 3);
            this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label9.Name = "label9";
            // 
            // lblHeading1
            // 
            resources.ApplyResources(this.lblHeading1, "lblHeading1");
            this.lblHeading1.BackColor = System.Drawing.Color.Transparent;
            this.lblHeading1.Image = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.LabelPicture;
            this.lblHeading1.Name = "lblHeading1";
            this.lblHeading1.Paint += new System.Windows.Forms.PaintEventHandler(this.lblHeading_Paint);
            // 
            // btnAddRow
            // 
            resources.ApplyResources(this.btnAddRow, "btnAddRow");
            this.btnAddRow.Name = "btnAddRow";
            this.btnAddRow.UseVisualStyleBackColor = true;
            // 
            // panStep4
            // 
            resources.ApplyResources(this.panStep4, "panStep4");
            this.panStep4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panStep4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panStep4.Controls.Add(this.tableLayoutPanel2);
            this.panStep4.Controls.Add(this.lblHeading4);
            this.panStep4.Name = "panStep4";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.optDestTextColumn, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.label16, 1, 7);
            this.tableLayoutPanel2.Controls.Add(this.cmbDestinationFTTextColumn, 2, 6);
            this.tableLayoutPanel2.Controls.Add(this.optDestFeatureType, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.label15, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cmbDestinationFeatureType, 2, 4);
            this.tableLayoutPanel2.Controls.Add(this.optDestNone, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.label7, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label8, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.btnDestinationFeatureMapping, 2, 7);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // optDestTextColumn
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.optDestTextColumn, 3);
            resources.ApplyResources(this.optDestTextColumn, "optDestTextColumn");
            this.optDestTextColumn.Name = "optDestTextColumn";
            this.optDestTextColumn.UseVisualStyleBackColor = true;
            this.optDestTextColumn.CheckedChanged += new System.EventHandler(this.DestinationFeatureType_SelectedValueChanged);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // cmbDestinationFTTextColumn
            // 
            this.cmbDestinationFTTextColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDestinationFTTextColumn.FormattingEnabled = true;
            resources.ApplyResources(this.cmbDestinationFTTextColumn, "cmbDestinationFTTextColumn");
            this.cmbDestinationFTTextColumn.Name = "cmbDestinationFTTextColumn";
            this.cmbDestinationFTTextColumn.SelectedValueChanged += new System.EventHandler(this.DestinationFeatureType_SelectedValueChanged);
            // 
            // optDestFeatureType
            // 
            resources.ApplyResources(this.optDestFeatureType, "optDestFeatureType");
            this.optDestFeatureType.Checked = true;
            this.tableLayoutPanel2.SetColumnSpan(this.optDestFeatureType, 3);
            this.optDestFeatureType.Name = "optDestFeatureType";
            this.optDestFeatureType.TabStop = true;
            this.optDestFeatureType.UseVisualStyleBackColor = true;
            this.optDestFeatureType.CheckedChanged += new System.EventHandler(this.DestinationFeatureType_SelectedValueChanged);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.tableLayoutPanel2.SetColumnSpan(this.label3, 3);
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Name = "label3";
            // 
            // cmbDestinationFeatureType
            // 
            this.cmbDestinationFeatureType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDestinationFeatureType.FormattingEnabled = true;
            resources.ApplyResources(this.cmbDestinationFeatureType, "cmbDestinationFeatureType");
            this.cmbDestinationFeatureType.Name = "cmbDestinationFeatureType";
            this.cmbDestinationFeatureType.SelectedValueChanged += new System.EventHandler(this.DestinationFeatureType_SelectedValueChanged);
            // 
            // optDestNone
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.optDestNone, 3);
            resources.ApplyResources(this.optDestNone, "optDestNone");
            this.optDestNone.Name = "optDestNone";
            this.optDestNone.UseVisualStyleBackColor = true;
            this.optDestNone.CheckedChanged += new System.EventHandler(this.DestinationFeatureType_SelectedValueChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.tableLayoutPanel2.SetColumnSpan(this.label7, 3);
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // btnDestinationFeatureMapping
            // 
            resources.ApplyResources(this.btnDestinationFeatureMapping, "btnDestinationFeatureMapping");
            this.btnDestinationFeatureMapping.Name = "btnDestinationFeatureMapping";
            this.btnDestinationFeatureMapping.UseVisualStyleBackColor = true;
            this.btnDestinationFeatureMapping.Click += new System.EventHandler(this.btnDestinationFeatureMapping_Click);
            // 
            // lblHeading4
            // 
            resources.ApplyResources(this.lblHeading4, "lblHeading4");
            this.lblHeading4.BackColor = System.Drawing.Color.Transparent;
            this.lblHeading4.Image = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.LabelPicture;
            this.lblHeading4.Name = "lblHeading4";
            this.lblHeading4.Paint += new System.Windows.Forms.PaintEventHandler(this.lblHeading_Paint);
            // 
            // btnSourceFeatureMapping
            // 
            resources.ApplyResources(this.btnSourceFeatureMapping, "btnSourceFeatureMapping");
            this.btnSourceFeatureMapping.Name = "btnSourceFeatureMapping";
            this.btnSourceFeatureMapping.UseVisualStyleBackColor = true;
            this.btnSourceFeatureMapping.Click += new System.EventHandler(this.btnSourceFeatureMapping_Click);
            // 
            // cmbSourceFTTextColumn
            // 
            this.cmbSourceFTTextColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSourceFTTextColumn.FormattingEnabled = true;
            resources.ApplyResources(this.cmbSourceFTTextColumn, "cmbSourceFTTextColumn");
            this.cmbSourceFTTextColumn.Name = "cmbSourceFTTextColumn";
            this.cmbSourceFTTextColumn.SelectedValueChanged += new System.EventHandler(this.SourceFeatureType_CheckedChanged);
            // 
            // cmbSourceFeatureType
            // 
            this.cmbSourceFeatureType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSourceFeatureType.FormattingEnabled = true;
            resources.ApplyResources(this.cmbSourceFeatureType, "cmbSourceFeatureType");
            this.cmbSourceFeatureType.Name = "cmbSourceFeatureType";
            this.cmbSourceFeatureType.SelectedValueChanged += new System.EventHandler(this.SourceFeatureType_CheckedChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // gridAttributes
            // 
            this.gridAttributes.AllowUserToAddRows = false;
            this.gridAttributes.AllowUserToDeleteRows = false;
            this.gridAttributes.AllowUserToResizeRows = false;
            this.gridAttributes.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.gridAttributes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridAttributes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSourceAttributeType,
            this.colSourceName,
            this.colSourceNameTextColumn,
            this.colSourceValue,
            this.colSourceValueTextColumn});
            resources.ApplyResources(this.gridAttributes, "gridAttributes");
            this.gridAttributes.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gridAttributes.EnableHeadersVisualStyles = false;
            this.gridAttributes.Name = "gridAttributes";
            this.gridAttributes.RowHeadersVisible = false;
            this.gridAttributes.RowTemplate.Height = 24;
            this.gridAttributes.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.gridAttributes_RowsAdded);
            // 
            // colSourceAttributeType
            // 
            this.colSourceAttributeType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSourceAttributeType.DataPropertyName = "AttributeTypeDisplayFullname";
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.colSourceAttributeType.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.colSourceAttributeType, "colSourceAttributeType");
            this.colSourceAttributeType.Name = "colSourceAttributeType";
            this.colSourceAttributeType.ReadOnly = true;
            // 
            // colSourceName
            // 
            this.colSourceName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSourceName.DataPropertyName = "AttributeName";
            resources.ApplyResources(this.colSourceName, "colSourceName");
            this.colSourceName.Name = "colSourceName";
            // 
            // colSourceNameTextColumn
            // 
            this.colSourceNameTextColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSourceNameTextColumn.DataPropertyName = "AttributeNameTextColunm";
            this.colSourceNameTextColumn.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.colSourceNameTextColumn, "colSourceNameTextColumn");
            this.colSourceNameTextColumn.Name = "colSourceNameTextColumn";
            // 
            // colSourceValue
            // 
            this.colSourceValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSourceValue.DataPropertyName = "AttributeValue";
            resources.ApplyResources(this.colSourceValue, "colSourceValue");
            this.colSourceValue.Name = "colSourceValue";
            // 
            // colSourceValueTextColumn
            // 
            this.colSourceValueTextColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSourceValueTextColumn.DataPropertyName = "AttributeValueTextColumn";
            this.colSourceValueTextColumn.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.colSourceValueTextColumn, "colSourceValueTextColumn");
            this.colSourceValueTextColumn.Name = "colSourceValueTextColumn";
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnFinish
            // 
            resources.ApplyResources(this.btnFinish, "btnFinish");
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.gridHeaders);
            this.panel3.Name = "panel3";
            // 
            // gridHeaders
            // 
            this.gridHeaders.AllowUserToAddRows = false;
            this.gridHeaders.AllowUserToDeleteRows = false;
            this.gridHeaders.AllowUserToResizeColumns = false;
            this.gridHeaders.AllowUserToResizeRows = false;
            resources.ApplyResources(this.gridHeaders, "gridHeaders");
            this.gridHeaders.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.gridHeaders.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridHeaders.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridHeaders.ColumnHeadersVisible = false;
            this.gridHeaders.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colHeader});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridHeaders.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridHeaders.GridColor = System.Drawing.SystemColors.ControlLightLight;
            this.gridHeaders.MultiSelect = false;
            this.gridHeaders.Name = "gridHeaders";
            this.gridHeaders.ReadOnly = true;
            this.gridHeaders.RowHeadersVisible = false;
            this.gridHeaders.RowTemplate.DividerHeight = 4;
            this.gridHeaders.RowTemplate.Height = 35;
            this.gridHeaders.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridHeaders.StandardTab = true;
            // 
            // colHeader
            // 
            this.colHeader.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colHeader.DataPropertyName = "DisplayText";
            resources.ApplyResources(this.colHeader, "colHeader");
            this.colHeader.Name = "colHeader";
            this.colHeader.ReadOnly = true;
            // 
            // panStep2
            // 
            resources.ApplyResources(this.panStep2, "panStep2");
            this.panStep2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panStep2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panStep2.Controls.Add(this.tableLayoutPanel3);
            this.panStep2.Controls.Add(this.lblHeading2);
            this.panStep2.Name = "panStep2";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.radioButton3, 0, 7);
            this.tableLayoutPanel3.Controls.Add(this.btnSourceFeatureMapping, 2, 6);
            this.tableLayoutPanel3.Controls.Add(this.optSourceTextColumn, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.label11, 1, 6);
            this.tableLayoutPanel3.Controls.Add(this.cmbSourceFTTextColumn, 2, 5);
            this.tableLayoutPanel3.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.label12, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this.label10, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.optSourceFeatureType, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.cmbSourceFeatureType, 2, 3);
            this.tableLayoutPanel3.Controls.Add(this.label4, 1, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // radioButton3
            // 
            resources.ApplyResources(this.radioButton3, "radioButton3");
            this.tableLayoutPanel3.SetColumnSpan(this.radioButton3, 3);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.SourceFeatureType_CheckedChanged);
            // 
            // optSourceTextColumn
            // 
            resources.ApplyResources(this.optSourceTextColumn, "optSourceTextColumn");
            this.tableLayoutPanel3.SetColumnSpan(this.optSourceTextColumn, 3);
            this.optSourceTextColumn.Name = "optSourceTextColumn";
            this.optSourceTextColumn.UseVisualStyleBackColor = true;
            this.optSourceTextColumn.CheckedChanged += new System.EventHandler(this.SourceFeatureType_CheckedChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.tableLayoutPanel3.SetColumnSpan(this.label2, 3);
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Name = "label2";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.tableLayoutPanel3.SetColumnSpan(this.label10, 3);
            this.label10.Name = "label10";
            // 
            // optSourceFeatureType
            // 
            resources.ApplyResources(this.optSourceFeatureType, "optSourceFeatureType");
            this.optSourceFeatureType.Checked = true;
            this.tableLayoutPanel3.SetColumnSpan(this.optSourceFeatureType, 3);
            this.optSourceFeatureType.Name = "optSourceFeatureType";
            this.optSourceFeatureType.TabStop = true;
            this.optSourceFeatureType.UseVisualStyleBackColor = true;
            this.optSourceFeatureType.CheckedChanged += new System.EventHandler(this.SourceFeatureType_CheckedChanged);
            // 
            // lblHeading2
            // 
            resources.ApplyResources(this.lblHeading2, "lblHeading2");
            this.lblHeading2.BackColor = System.Drawing.Color.Transparent;
            this.lblHeading2.Image = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.LabelPicture;
            this.lblHeading2.Name = "lblHeading2";
            this.lblHeading2.Paint += new System.Windows.Forms.PaintEventHandler(this.lblHeading_Paint);
            // 
            // panStep3
            // 
            resources.ApplyResources(this.panStep3, "panStep3");
            this.panStep3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panStep3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panStep3.Controls.Add(this.tableLayoutPanel1);
            this.panStep3.Controls.Add(this.lblHeading3);
            this.panStep3.Name = "panStep3";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnAddRow, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label13, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gridAttributes, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.SystemColors.InactiveBorder;
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label13.Name = "label13";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // lblHeading3
            // 
            resources.ApplyResources(this.lblHeading3, "lblHeading3");
            this.lblHeading3.BackColor = System.Drawing.Color.Transparent;
            this.lblHeading3.Image = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.LabelPicture;
            this.lblHeading3.Name = "lblHeading3";
            this.lblHeading3.Paint += new System.Windows.Forms.PaintEventHandler(this.lblHeading_Paint);
            // 
            // panStep5
            // 
            resources.ApplyResources(this.panStep5, "panStep5");
            this.panStep5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panStep5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panStep5.Controls.Add(this.tableLayoutPanel5);
            this.panStep5.Controls.Add(this.lblHeading5);
            this.panStep5.Name = "panStep5";
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.btnDefaultAdd, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.label17, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.label18, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.gridDefaultValues, 0, 2);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // btnDefaultAdd
            // 
            resources.ApplyResources(this.btnDefaultAdd, "btnDefaultAdd");
            this.btnDefaultAdd.Name = "btnDefaultAdd";
            this.btnDefaultAdd.UseVisualStyleBackColor = true;
            this.btnDefaultAdd.Click += new System.EventHandler(this.OnAddNewRow);
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.SystemColors.InactiveBorder;
            resources.ApplyResources(this.label17, "label17");
            this.label17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // gridDefaultValues
            // 
            this.gridDefaultValues.AllowUserToAddRows = false;
            this.gridDefaultValues.AllowUserToDeleteRows = false;
            this.gridDefaultValues.AllowUserToResizeRows = false;
            this.gridDefaultValues.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.gridDefaultValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridDefaultValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDestinationAttributeType,
            this.colDestinationName,
            this.colDestinationNameTextColumn,
            this.colDestinationValue,
            this.colDestinationValueTextColumn});
            resources.ApplyResources(this.gridDefaultValues, "gridDefaultValues");
            this.gridDefaultValues.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gridDefaultValues.EnableHeadersVisualStyles = false;
            this.gridDefaultValues.Name = "gridDefaultValues";
            this.gridDefaultValues.RowHeadersVisible = false;
            this.gridDefaultValues.RowTemplate.Height = 24;
            this.gridDefaultValues.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.gridDefaultValues_RowsAdded);
            // 
            // colDestinationAttributeType
            // 
            this.colDestinationAttributeType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDestinationAttributeType.DataPropertyName = "AttributeTypeDisplayFullname";
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.colDestinationAttributeType.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.colDestinationAttributeType, "colDestinationAttributeType");
            this.colDestinationAttributeType.Name = "colDestinationAttributeType";
            this.colDestinationAttributeType.ReadOnly = true;
            // 
            // colDestinationName
            // 
            this.colDestinationName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDestinationName.DataPropertyName = "AttributeName";
            resources.ApplyResources(this.colDestinationName, "colDestinationName");
            this.colDestinationName.Name = "colDestinationName";
            // 
            // colDestinationNameTextColumn
            // 
            this.colDestinationNameTextColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDestinationNameTextColumn.DataPropertyName = "AttributeNameTextColunm";
            this.colDestinationNameTextColumn.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.colDestinationNameTextColumn, "colDestinationNameTextColumn");
            this.colDestinationNameTextColumn.Name = "colDestinationNameTextColumn";
            // 
            // colDestinationValue
            // 
            this.colDestinationValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDestinationValue.DataPropertyName = "AttributeValue";
            resources.ApplyResources(this.colDestinationValue, "colDestinationValue");
            this.colDestinationValue.Name = "colDestinationValue";
            // 
            // colDestinationValueTextColumn
            // 
            this.colDestinationValueTextColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDestinationValueTextColumn.DataPropertyName = "AttributeValueTextColumn";
            this.colDestinationValueTextColumn.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.colDestinationValueTextColumn, "colDestinationValueTextColumn");
            this.colDestinationValueTextColumn.Name = "colDestinationValueTextColumn";
            // 
            // lblHeading5
            // 
            resources.ApplyResources(this.lblHeading5, "lblHeading5");
            this.lblHeading5.BackColor = System.Drawing.Color.Transparent;
            this.lblHeading5.Image = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.LabelPicture;
            this.lblHeading5.Name = "lblHeading5";
            this.lblHeading5.Paint += new System.Windows.Forms.PaintEventHandler(this.lblHeading_Paint);
            // 
            // F2FImportFileForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panStep5);
            this.Controls.Add(this.panStep4);
            this.Controls.Add(this.panStep1);
            this.Controls.Add(this.panStep2);
            this.Controls.Add(this.panStep3);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "F2FImportFileForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.F2FImportFileForm_Load);
            this.panStep1.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPreview)).EndInit();
            this.panStep4.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttributes)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridHeaders)).EndInit();
            this.panStep2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.panStep3.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panStep5.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDefaultValues)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkHeaderRow;
        private System.Windows.Forms.ComboBox cmbPostDelimiter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnFileName;
        private System.Windows.Forms.Label lblPostDelimiter;
        private System.Windows.Forms.OpenFileDialog openImportFile;
        private System.Windows.Forms.Panel panStep1;
        private System.Windows.Forms.Button btnAddRow;
        private System.Windows.Forms.DataGridView gridPreview;
        private System.Windows.Forms.Panel panStep4;
        private System.Windows.Forms.DataGridView gridAttributes;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnDestinationFeatureMapping;
        private System.Windows.Forms.ComboBox cmbDestinationFTTextColumn;
        private System.Windows.Forms.Button btnSourceFeatureMapping;
        private System.Windows.Forms.ComboBox cmbDestinationFeatureType;
        private System.Windows.Forms.ComboBox cmbSourceFTTextColumn;
        private System.Windows.Forms.ComboBox cmbSourceFeatureType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue3;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue4;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue5;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue6;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue7;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue8;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue9;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue10;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGridView gridHeaders;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHeader;
        private System.Windows.Forms.Label lblHeading1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panStep2;
        private System.Windows.Forms.Label lblHeading2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton optSourceTextColumn;
        private System.Windows.Forms.RadioButton optSourceFeatureType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panStep3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblHeading3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblHeading4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton optDestTextColumn;
        private System.Windows.Forms.RadioButton optDestFeatureType;
        private System.Windows.Forms.RadioButton optDestNone;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Panel panStep5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Button btnDefaultAdd;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.DataGridView gridDefaultValues;
        private System.Windows.Forms.Label lblHeading5;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDestinationAttributeType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDestinationName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colDestinationNameTextColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDestinationValue;
        private System.Windows.Forms.DataGridViewComboBoxColumn colDestinationValueTextColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSourceAttributeType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSourceName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colSourceNameTextColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSourceValue;
        private System.Windows.Forms.DataGridViewComboBoxColumn colSourceValueTextColumn;
    }
}
