using DevExpress.Data;
using DevExpress.XtraBars;
using System.Drawing;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI

{
    partial class Sa2SaControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Sa2SaControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblRowCount = new System.Windows.Forms.Label();
            this.gridSA2SAs = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gridShapeAttributes = new System.Windows.Forms.DataGridView();
            this.colShapeType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDestinationAttribute = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDestinationAttributeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDefaultValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFormat = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colMapping = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barButtonItem_NewRule = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGroup1 = new DevExpress.XtraBars.BarButtonGroup();
            this.barButtonItem_DeleteRule = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_DeleteAllRules = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_CheckForDuplicates = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_SourceFeatures = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_SourceAttributes = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_DestinationFeatures = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_DestinationAttributes = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_DestinationShapeAttributes = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGroup2 = new DevExpress.XtraBars.BarButtonGroup();
            this.barButtonGroup3 = new DevExpress.XtraBars.BarButtonGroup();
            this.barButtonItem_MatchStatialAttributes = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ((System.ComponentModel.ISupportInitialize)(this.gridSA2SAs)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridShapeAttributes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRowCount
            // 
            resources.ApplyResources(this.lblRowCount, "lblRowCount");
            this.lblRowCount.Name = "lblRowCount";
            // 
            // gridSA2SAs
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridSA2SAs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridSA2SAs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridSA2SAs.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.gridSA2SAs, "gridSA2SAs");
            this.gridSA2SAs.Name = "gridSA2SAs";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridSA2SAs.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridSA2SAs.RowTemplate.Height = 24;
            this.gridSA2SAs.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridSA2SAs_ColumnHeaderMouseClick);
            this.gridSA2SAs.CurrentCellChanged += new System.EventHandler(this.gridSA2SAs_CurrentCellChanged);
            this.gridSA2SAs.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridSA2SAs_DataError);
            this.gridSA2SAs.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridSA2SAs_EditingControlShowing);
            this.gridSA2SAs.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.gridSA2SAs_UserAddedRow);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblRowCount, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ribbonControl1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gridSA2SAs);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.gridShapeAttributes);
            // 
            // gridShapeAttributes
            // 
            this.gridShapeAttributes.AllowUserToAddRows = false;
            this.gridShapeAttributes.AllowUserToDeleteRows = false;
            this.gridShapeAttributes.AllowUserToResizeRows = false;
            this.gridShapeAttributes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridShapeAttributes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridShapeAttributes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colShapeType,
            this.colDestinationAttribute,
            this.colDestinationAttributeName,
            this.colDefaultValue,
            this.colFormat,
            this.colMapping});
            resources.ApplyResources(this.gridShapeAttributes, "gridShapeAttributes");
            this.gridShapeAttributes.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gridShapeAttributes.MultiSelect = false;
            this.gridShapeAttributes.Name = "gridShapeAttributes";
            this.gridShapeAttributes.RowHeadersVisible = false;
            this.gridShapeAttributes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridShapeAttributes.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridShapeAttributes_CellClick);
            this.gridShapeAttributes.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridShapeAttributes_CellValidated);
            this.gridShapeAttributes.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.gridShapeAttributes_CellValidating);
            this.gridShapeAttributes.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridShapeAttributes_DataError);
            this.gridShapeAttributes.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridShapeAttributes_EditingControlShowing);
            // 
            // colShapeType
            // 
            this.colShapeType.DataPropertyName = "ShapeTypeName";
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.colShapeType.DefaultCellStyle = dataGridViewCellStyle4;
            this.colShapeType.FillWeight = 109.1371F;
            resources.ApplyResources(this.colShapeType, "colShapeType");
            this.colShapeType.Name = "colShapeType";
            this.colShapeType.ReadOnly = true;
            // 
            // colDestinationAttribute
            // 
            this.colDestinationAttribute.DataPropertyName = "DestinationAttributeType";
            this.colDestinationAttribute.FillWeight = 109.1371F;
            resources.ApplyResources(this.colDestinationAttribute, "colDestinationAttribute");
            this.colDestinationAttribute.Name = "colDestinationAttribute";
            // 
            // colDestinationAttributeName
            // 
            this.colDestinationAttributeName.DataPropertyName = "DestinationAttributeName";
            this.colDestinationAttributeName.FillWeight = 109.1371F;
            resources.ApplyResources(this.colDestinationAttributeName, "colDestinationAttributeName");
            this.colDestinationAttributeName.Name = "colDestinationAttributeName";
            // 
            // colDefaultValue
            // 
            this.colDefaultValue.DataPropertyName = "DestinationShapeDefaultValue";
            this.colDefaultValue.FillWeight = 109.1371F;
            resources.ApplyResources(this.colDefaultValue, "colDefaultValue");
            this.colDefaultValue.Name = "colDefaultValue";
            // 
            // colFormat
            // 
            this.colFormat.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colFormat.FillWeight = 1F;
            this.colFormat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.colFormat, "colFormat");
            this.colFormat.Name = "colFormat";
            this.colFormat.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colFormat.Text = "...";
            // 
            // colMapping
            // 
            this.colMapping.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colMapping.FillWeight = 1F;
            this.colMapping.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.colMapping, "colMapping");
            this.colMapping.Name = "colMapping";
            this.colMapping.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colMapping.Text = "...";
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.barButtonItem_NewRule,
            this.barButtonGroup1,
            this.barButtonItem_DeleteRule,
            this.barButtonItem_DeleteAllRules,
            this.barButtonItem_CheckForDuplicates,
            this.barButtonItem_SourceFeatures,
            this.barButtonItem_SourceAttributes,
            this.barButtonItem_DestinationFeatures,
            this.barButtonItem_DestinationAttributes,
            this.barButtonItem_DestinationShapeAttributes,
            this.barButtonGroup2,
            this.barButtonGroup3,
            this.barButtonItem_MatchStatialAttributes,
            this.ribbonControl1.SearchEditItem});
            resources.ApplyResources(this.ribbonControl1, "ribbonControl1");
            this.ribbonControl1.MaxItemId = 14;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // barButtonItem_NewRule
            // 
            resources.ApplyResources(this.barButtonItem_NewRule, "barButtonItem_NewRule");
            this.barButtonItem_NewRule.Id = 1;
            this.barButtonItem_NewRule.ImageOptions.Image = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.NewRule;
            this.barButtonItem_NewRule.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.NewRule;
            this.barButtonItem_NewRule.Name = "barButtonItem_NewRule";
            this.barButtonItem_NewRule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_NewRule_ItemClick);
            // 
            // barButtonGroup1
            // 
            resources.ApplyResources(this.barButtonGroup1, "barButtonGroup1");
            this.barButtonGroup1.Id = 2;
            this.barButtonGroup1.Name = "barButtonGroup1";
            // 
            // barButtonItem_DeleteRule
            // 
            resources.ApplyResources(this.barButtonItem_DeleteRule, "barButtonItem_DeleteRule");
            this.barButtonItem_DeleteRule.Id = 3;
            this.barButtonItem_DeleteRule.ImageOptions.Image = ((global::System.Drawing.Image)(resources.GetObject("barButtonItem_DeleteRule.ImageOptions.Image")));
            this.barButtonItem_DeleteRule.Name = "barButtonItem_DeleteRule";
            this.barButtonItem_DeleteRule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_DeleteRule_ItemClick);
            // 
            // barButtonItem_DeleteAllRules
            // 
            resources.ApplyResources(this.barButtonItem_DeleteAllRules, "barButtonItem_DeleteAllRules");
            this.barButtonItem_DeleteAllRules.Id = 4;
            this.barButtonItem_DeleteAllRules.ImageOptions.Image = ((global::System.Drawing.Image)(resources.GetObject("barButtonItem_DeleteAllRules.ImageOptions.Image")));
            this.barButtonItem_DeleteAllRules.Name = "barButtonItem_DeleteAllRules";
            this.barButtonItem_DeleteAllRules.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_DeleteAllRules_ItemClick);
            // 
            // barButtonItem_CheckForDuplicates
            // 
            resources.ApplyResources(this.barButtonItem_CheckForDuplicates, "barButtonItem_CheckForDuplicates");
            this.barButtonItem_CheckForDuplicates.Id = 5;
            this.barButtonItem_CheckForDuplicates.ImageOptions.Image = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.CheckForDuplicates;
            this.barButtonItem_CheckForDuplicates.Name = "barButtonItem_CheckForDuplicates";
            this.barButtonItem_CheckForDuplicates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_CheckForDuplicates_ItemClick);
            // 
            // barButtonItem_SourceFeatures
            // 
            resources.ApplyResources(this.barButtonItem_SourceFeatures, "barButtonItem_SourceFeatures");
            this.barButtonItem_SourceFeatures.Id = 6;
            this.barButtonItem_SourceFeatures.ImageOptions.Image = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.SourceFeatures;
            this.barButtonItem_SourceFeatures.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.SourceFeatures;
            this.barButtonItem_SourceFeatures.Name = "barButtonItem_SourceFeatures";
            this.barButtonItem_SourceFeatures.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_SourceFeatures_ItemClick);
            // 
            // barButtonItem_SourceAttributes
            // 
            resources.ApplyResources(this.barButtonItem_SourceAttributes, "barButtonItem_SourceAttributes");
            this.barButtonItem_SourceAttributes.Id = 7;
            this.barButtonItem_SourceAttributes.ImageOptions.Image = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.SourceAttributes;
            this.barButtonItem_SourceAttributes.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.SourceAttributes;
            this.barButtonItem_SourceAttributes.Name = "barButtonItem_SourceAttributes";
            this.barButtonItem_SourceAttributes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_SourceAttributes_ItemClick);
            // 
            // barButtonItem_DestinationFeatures
            // 
            resources.ApplyResources(this.barButtonItem_DestinationFeatures, "barButtonItem_DestinationFeatures");
            this.barButtonItem_DestinationFeatures.Id = 8;
            this.barButtonItem_DestinationFeatures.ImageOptions.Image = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.DestinationFeatures;
            this.barButtonItem_DestinationFeatures.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.DestinationFeatures;
            this.barButtonItem_DestinationFeatures.Name = "barButtonItem_DestinationFeatures";
            this.barButtonItem_DestinationFeatures.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_DestinationFeatures_ItemClick);
            // 
            // barButtonItem_DestinationAttributes
            // 
            resources.ApplyResources(this.barButtonItem_DestinationAttributes, "barButtonItem_DestinationAttributes");
            this.barButtonItem_DestinationAttributes.Id = 9;
            this.barButtonItem_DestinationAttributes.ImageOptions.Image = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.DestinationAttributes;
            this.barButtonItem_DestinationAttributes.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.DestinationAttributes;
            this.barButtonItem_DestinationAttributes.Name = "barButtonItem_DestinationAttributes";
            this.barButtonItem_DestinationAttributes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_DestinationAttributes_ItemClick);
            // 
            // barButtonItem_DestinationShapeAttributes
            // 
            resources.ApplyResources(this.barButtonItem_DestinationShapeAttributes, "barButtonItem_DestinationShapeAttributes");
            this.barButtonItem_DestinationShapeAttributes.Id = 10;
            this.barButtonItem_DestinationShapeAttributes.ImageOptions.Image = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.DestinationAttributes;
            this.barButtonItem_DestinationShapeAttributes.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.DestinationAttributes;
            this.barButtonItem_DestinationShapeAttributes.Name = "barButtonItem_DestinationShapeAttributes";
            this.barButtonItem_DestinationShapeAttributes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_DestinationShapeAttributes_ItemClick);
            // 
            // barButtonGroup2
            // 
            resources.ApplyResources(this.barButtonGroup2, "barButtonGroup2");
            this.barButtonGroup2.Id = 11;
            this.barButtonGroup2.Name = "barButtonGroup2";
            // 
            // barButtonGroup3
            // 
            resources.ApplyResources(this.barButtonGroup3, "barButtonGroup3");
            this.barButtonGroup3.Id = 12;
            this.barButtonGroup3.Name = "barButtonGroup3";
            // 
            // barButtonItem_MatchStatialAttributes
            // 
            resources.ApplyResources(this.barButtonItem_MatchStatialAttributes, "barButtonItem_MatchStatialAttributes");
            this.barButtonItem_MatchStatialAttributes.Id = 13;
            this.barButtonItem_MatchStatialAttributes.Name = "barButtonItem_MatchStatialAttributes";
            this.barButtonItem_MatchStatialAttributes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_MatchStatialAttributes_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup2,
            this.ribbonPageGroup3});
            this.ribbonPage1.Name = "ribbonPage1";
            resources.ApplyResources(this.ribbonPage1, "ribbonPage1");
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem_NewRule);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonGroup1);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem_DeleteRule);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem_DeleteAllRules);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem_CheckForDuplicates);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup1, "ribbonPageGroup1");
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem_SourceFeatures);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem_SourceAttributes);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem_DestinationFeatures);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem_DestinationAttributes);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem_DestinationShapeAttributes, true);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonGroup2);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonGroup3);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup2, "ribbonPageGroup2");
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.ItemLinks.Add(this.barButtonItem_MatchStatialAttributes);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup3, "ribbonPageGroup3");
            // 
            // Sa2SaControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Sa2SaControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.gridSA2SAs)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridShapeAttributes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblRowCount;
        private System.Windows.Forms.DataGridView gridSA2SAs;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView gridShapeAttributes;
        private System.Windows.Forms.DataGridViewTextBoxColumn colShapeType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDestinationAttribute;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDestinationAttributeName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDefaultValue;
        private System.Windows.Forms.DataGridViewButtonColumn colFormat;
        private System.Windows.Forms.DataGridViewButtonColumn colMapping;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private BarButtonItem barButtonItem_NewRule;
        private BarButtonGroup barButtonGroup1;
        private BarButtonItem barButtonItem_DeleteRule;
        private BarButtonItem barButtonItem_DeleteAllRules;
        private BarButtonItem barButtonItem_CheckForDuplicates;
        private BarButtonItem barButtonItem_SourceFeatures;
        private BarButtonItem barButtonItem_SourceAttributes;
        private BarButtonItem barButtonItem_DestinationFeatures;
        private BarButtonItem barButtonItem_DestinationAttributes;
        private BarButtonItem barButtonItem_DestinationShapeAttributes;
        private BarButtonGroup barButtonGroup2;
        private BarButtonGroup barButtonGroup3;
        private BarButtonItem barButtonItem_MatchStatialAttributes;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
    }
}
