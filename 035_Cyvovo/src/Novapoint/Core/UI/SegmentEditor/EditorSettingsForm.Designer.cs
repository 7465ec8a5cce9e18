using Cyvovo.Beldalio.Core.UI.SegmentEditor;
namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    partial class EditorSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing && (components != null) )
            {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditorSettingsForm));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btAddFeatureType = new System.Windows.Forms.Button();
			this.btRemoveFeatureType = new System.Windows.Forms.Button();
			this.btMoveDownFeatureType = new System.Windows.Forms.Button();
			this.btMoveUpFeatureType = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btAddAttributeType = new System.Windows.Forms.Button();
			this.btRemoveAttributeType = new System.Windows.Forms.Button();
			this.btMoveDownAttribute = new System.Windows.Forms.Button();
			this.btMoveUpAttribute = new System.Windows.Forms.Button();
			this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ckShowLocalAttributes = new System.Windows.Forms.CheckBox();
			this.btCancel = new System.Windows.Forms.Button();
			this.btSave = new System.Windows.Forms.Button();
			this.listViewAttributes = new Cyvovo.Beldalio.Core.UI.SegmentEditor.TriCheckStateListView();
			this.m_isGlobalSetting = new System.Windows.Forms.CheckBox();
			this.listViewFeatureTypes = new Cyvovo.Beldalio.Core.UI.SegmentEditor.TriCheckStateListView();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tableLayoutPanelMain.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.listViewAttributes, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.listViewFeatureTypes, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel3, 3, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btAddFeatureType);
			this.panel2.Controls.Add(this.btRemoveFeatureType);
			this.panel2.Controls.Add(this.btMoveDownFeatureType);
			this.panel2.Controls.Add(this.btMoveUpFeatureType);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// btAddFeatureType
			// 
			this.btAddFeatureType.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Add32;
			resources.ApplyResources(this.btAddFeatureType, "btAddFeatureType");
			this.btAddFeatureType.Name = "btAddFeatureType";
			this.btAddFeatureType.UseVisualStyleBackColor = true;
			this.btAddFeatureType.Click += new System.EventHandler(this.OnAddFeatureType);
			// 
			// btRemoveFeatureType
			// 
			this.btRemoveFeatureType.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Remove32;
			resources.ApplyResources(this.btRemoveFeatureType, "btRemoveFeatureType");
			this.btRemoveFeatureType.Name = "btRemoveFeatureType";
			this.btRemoveFeatureType.UseVisualStyleBackColor = true;
			this.btRemoveFeatureType.Click += new System.EventHandler(this.OnRemoveFeatureType);
			// 
			// btMoveDownFeatureType
			// 
			this.btMoveDownFeatureType.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Down32;
			resources.ApplyResources(this.btMoveDownFeatureType, "btMoveDownFeatureType");
			this.btMoveDownFeatureType.Name = "btMoveDownFeatureType";
			this.btMoveDownFeatureType.UseVisualStyleBackColor = true;
			this.btMoveDownFeatureType.Click += new System.EventHandler(this.OnMoveFeatureTypeDown);
			// 
			// btMoveUpFeatureType
			// 
			this.btMoveUpFeatureType.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Up32;
			resources.ApplyResources(this.btMoveUpFeatureType, "btMoveUpFeatureType");
			this.btMoveUpFeatureType.Name = "btMoveUpFeatureType";
			this.btMoveUpFeatureType.UseVisualStyleBackColor = true;
			this.btMoveUpFeatureType.Click += new System.EventHandler(this.OnMoveFeatureTypeUp);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.btAddAttributeType);
			this.panel3.Controls.Add(this.btRemoveAttributeType);
			this.panel3.Controls.Add(this.btMoveDownAttribute);
			this.panel3.Controls.Add(this.btMoveUpAttribute);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// btAddAttributeType
			// 
			this.btAddAttributeType.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Add32;
			resources.ApplyResources(this.btAddAttributeType, "btAddAttributeType");
			this.btAddAttributeType.Name = "btAddAttributeType";
			this.btAddAttributeType.UseVisualStyleBackColor = true;
			this.btAddAttributeType.Click += new System.EventHandler(this.OnAddAttribute);
			// 
			// btRemoveAttributeType
			// 
			this.btRemoveAttributeType.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Remove32;
			resources.ApplyResources(this.btRemoveAttributeType, "btRemoveAttributeType");
			this.btRemoveAttributeType.Name = "btRemoveAttributeType";
			this.btRemoveAttributeType.UseVisualStyleBackColor = true;
			this.btRemoveAttributeType.Click += new System.EventHandler(this.OnRemoveAttribute);
			// 
			// btMoveDownAttribute
			// 
			this.btMoveDownAttribute.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Down32;
			resources.ApplyResources(this.btMoveDownAttribute, "btMoveDownAttribute");
			this.btMoveDownAttribute.Name = "btMoveDownAttribute";
			this.btMoveDownAttribute.UseVisualStyleBackColor = true;
			this.btMoveDownAttribute.Click += new System.EventHandler(this.OnMoveAttributeDown);
			// 
			// btMoveUpAttribute
			// 
			this.btMoveUpAttribute.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Up32;
			resources.ApplyResources(this.btMoveUpAttribute, "btMoveUpAttribute");
			this.btMoveUpAttribute.Name = "btMoveUpAttribute";
			this.btMoveUpAttribute.UseVisualStyleBackColor = true;
			this.btMoveUpAttribute.Click += new System.EventHandler(this.OnMoveAttributeUp);
			// 
			// tableLayoutPanelMain
			// 
			resources.ApplyResources(this.tableLayoutPanelMain, "tableLayoutPanelMain");
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanel1, 0, 0);
			this.tableLayoutPanelMain.Controls.Add(this.panel1, 0, 1);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_isGlobalSetting);
			this.panel1.Controls.Add(this.ckShowLocalAttributes);
			this.panel1.Controls.Add(this.btCancel);
			this.panel1.Controls.Add(this.btSave);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// ckShowLocalAttributes
			// 
			resources.ApplyResources(this.ckShowLocalAttributes, "ckShowLocalAttributes");
			this.ckShowLocalAttributes.Name = "ckShowLocalAttributes";
			this.ckShowLocalAttributes.UseVisualStyleBackColor = true;
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Close16;
			resources.ApplyResources(this.btCancel, "btCancel");
			this.btCancel.Name = "btCancel";
			this.btCancel.UseVisualStyleBackColor = true;
			this.btCancel.Click += new System.EventHandler(this.OnCancel);
			// 
			// btSave
			// 
			this.btSave.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.OK16;
			resources.ApplyResources(this.btSave, "btSave");
			this.btSave.Name = "btSave";
			this.btSave.UseVisualStyleBackColor = true;
			this.btSave.Click += new System.EventHandler(this.OnSave);
			// 
			// listViewAttributes
			// 
			resources.ApplyResources(this.listViewAttributes, "listViewAttributes");
			this.listViewAttributes.FullRowSelect = true;
			this.listViewAttributes.GridLines = true;
			this.listViewAttributes.HideSelection = false;
			this.listViewAttributes.MultiSelect = false;
			this.listViewAttributes.Name = "listViewAttributes";
			this.listViewAttributes.OwnerDraw = true;
			this.listViewAttributes.UseCompatibleStateImageBehavior = false;
			this.listViewAttributes.View = System.Windows.Forms.View.Details;
			this.listViewAttributes.DoubleClick += new System.EventHandler(this.OnDoubleClickListViewAttributeType);
			// 
			// m_isGlobalSetting
			// 
			resources.ApplyResources(this.m_isGlobalSetting, "m_isGlobalSetting");
			this.m_isGlobalSetting.Name = "m_isGlobalSetting";
			this.m_isGlobalSetting.UseVisualStyleBackColor = true;
			this.m_isGlobalSetting.Text = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.GlobalTemplateText;
			// 
			// listViewFeatureTypes
			// 
			resources.ApplyResources(this.listViewFeatureTypes, "listViewFeatureTypes");
			this.listViewFeatureTypes.FullRowSelect = true;
			this.listViewFeatureTypes.GridLines = true;
			this.listViewFeatureTypes.HideSelection = false;
			this.listViewFeatureTypes.MultiSelect = false;
			this.listViewFeatureTypes.Name = "listViewFeatureTypes";
			this.listViewFeatureTypes.OwnerDraw = true;
			this.listViewFeatureTypes.UseCompatibleStateImageBehavior = false;
			this.listViewFeatureTypes.View = System.Windows.Forms.View.Details;
			this.listViewFeatureTypes.SelectedIndexChanged += new System.EventHandler(this.OnSelChangeFeature);
			this.listViewFeatureTypes.DoubleClick += new System.EventHandler(this.OnDoubleClickListViewFeatureType);
			// 
			// EditorSettingsForm
			// 
			this.AcceptButton = this.btSave;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.Controls.Add(this.tableLayoutPanelMain);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditorSettingsForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.LoadForm);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
		private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private TriCheckStateListView listViewAttributes;
		private TriCheckStateListView listViewFeatureTypes;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.Button btMoveDownFeatureType;
        private System.Windows.Forms.Button btMoveUpFeatureType;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btMoveDownAttribute;
        private System.Windows.Forms.Button btMoveUpAttribute;
        private System.Windows.Forms.Button btAddFeatureType;
        private System.Windows.Forms.Button btRemoveFeatureType;
        private System.Windows.Forms.Button btAddAttributeType;
        private System.Windows.Forms.Button btRemoveAttributeType;
		private System.Windows.Forms.CheckBox ckShowLocalAttributes;
		private System.Windows.Forms.CheckBox m_isGlobalSetting;
	}
}
