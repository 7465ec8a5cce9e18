using Cyvovo.Beldalio.Core.UI.SegmentEditor;
namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    partial class FeatureEditorSettingsForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeatureEditorSettingsForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.listViewAttributes = new TriCheckStateListView();
            this.listViewAttributeTypeGroups = new TriCheckStateListView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btAddAttributeTypeGroup = new System.Windows.Forms.Button();
            this.btRemoveAttributeTypeGroup = new System.Windows.Forms.Button();
            this.btMoveDownAttributeTypeGroup = new System.Windows.Forms.Button();
            this.btMoveUpAttributeTypeGroup = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btAddAttributeType = new System.Windows.Forms.Button();
            this.btRemoveAttributeType = new System.Windows.Forms.Button();
            this.btMoveDownAttribute = new System.Windows.Forms.Button();
            this.btMoveUpAttribute = new System.Windows.Forms.Button();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_isGlobalSetting = new System.Windows.Forms.CheckBox();
            this.m_btnSetExternalPropFTypeIds = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.btSave = new System.Windows.Forms.Button();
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
            this.tableLayoutPanel1.Controls.Add(this.listViewAttributeTypeGroups, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // listViewAttributes
            // 
            resources.ApplyResources(this.listViewAttributes, "listViewAttributes");
            this.listViewAttributes.FullRowSelect = true;
            this.listViewAttributes.GridLines = true;
            this.listViewAttributes.HideSelection = false;
            this.listViewAttributes.Name = "listViewAttributes";
            this.listViewAttributes.OwnerDraw = true;
            this.listViewAttributes.UseCompatibleStateImageBehavior = false;
            this.listViewAttributes.View = System.Windows.Forms.View.Details;
            this.listViewAttributes.DoubleClick += new System.EventHandler(this.OnDoubleClickListViewAttributeType);
            // 
            // listViewAttributeTypeGroups
            // 
            resources.ApplyResources(this.listViewAttributeTypeGroups, "listViewAttributeTypeGroups");
            this.listViewAttributeTypeGroups.FullRowSelect = true;
            this.listViewAttributeTypeGroups.GridLines = true;
            this.listViewAttributeTypeGroups.HideSelection = false;
            this.listViewAttributeTypeGroups.MultiSelect = false;
            this.listViewAttributeTypeGroups.Name = "listViewAttributeTypeGroups";
            this.listViewAttributeTypeGroups.OwnerDraw = true;
            this.listViewAttributeTypeGroups.UseCompatibleStateImageBehavior = false;
            this.listViewAttributeTypeGroups.View = System.Windows.Forms.View.Details;
            this.listViewAttributeTypeGroups.SelectedIndexChanged += new System.EventHandler(this.OnSelChangeAttributeTypeGroup);
            this.listViewAttributeTypeGroups.DoubleClick += new System.EventHandler(this.OnDoubleClickListViewAttributeGroupType);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btAddAttributeTypeGroup);
            this.panel2.Controls.Add(this.btRemoveAttributeTypeGroup);
            this.panel2.Controls.Add(this.btMoveDownAttributeTypeGroup);
            this.panel2.Controls.Add(this.btMoveUpAttributeTypeGroup);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btAddAttributeTypeGroup
            // 
            this.btAddAttributeTypeGroup.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Add32;
            resources.ApplyResources(this.btAddAttributeTypeGroup, "btAddAttributeTypeGroup");
            this.btAddAttributeTypeGroup.Name = "btAddAttributeTypeGroup";
            this.btAddAttributeTypeGroup.UseVisualStyleBackColor = true;
            this.btAddAttributeTypeGroup.Click += new System.EventHandler(this.OnAddAttributeTypeGroup);
            // 
            // btRemoveAttributeTypeGroup
            // 
            this.btRemoveAttributeTypeGroup.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Remove32;
            resources.ApplyResources(this.btRemoveAttributeTypeGroup, "btRemoveAttributeTypeGroup");
            this.btRemoveAttributeTypeGroup.Name = "btRemoveAttributeTypeGroup";
            this.btRemoveAttributeTypeGroup.UseVisualStyleBackColor = true;
            this.btRemoveAttributeTypeGroup.Click += new System.EventHandler(this.OnRemoveAttributeTypeGroup);
            // 
            // btMoveDownAttributeTypeGroup
            // 
            this.btMoveDownAttributeTypeGroup.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Down32;
            resources.ApplyResources(this.btMoveDownAttributeTypeGroup, "btMoveDownAttributeTypeGroup");
            this.btMoveDownAttributeTypeGroup.Name = "btMoveDownAttributeTypeGroup";
            this.btMoveDownAttributeTypeGroup.UseVisualStyleBackColor = true;
            this.btMoveDownAttributeTypeGroup.Click += new System.EventHandler(this.OnMoveAttributeTypeGroupTypeDown);
            // 
            // btMoveUpAttributeTypeGroup
            // 
            this.btMoveUpAttributeTypeGroup.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Up32;
            resources.ApplyResources(this.btMoveUpAttributeTypeGroup, "btMoveUpAttributeTypeGroup");
            this.btMoveUpAttributeTypeGroup.Name = "btMoveUpAttributeTypeGroup";
            this.btMoveUpAttributeTypeGroup.UseVisualStyleBackColor = true;
            this.btMoveUpAttributeTypeGroup.Click += new System.EventHandler(this.OnMoveAttributeTypeGroupTypeUp);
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
            this.panel1.Controls.Add(this.m_btnSetExternalPropFTypeIds);
            this.panel1.Controls.Add(this.btCancel);
            this.panel1.Controls.Add(this.btSave);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // m_isGlobalSetting
            // 
            resources.ApplyResources(this.m_isGlobalSetting, "m_isGlobalSetting");
            this.m_isGlobalSetting.Name = "m_isGlobalSetting";
            this.m_isGlobalSetting.UseVisualStyleBackColor = true;
            this.m_isGlobalSetting.Text = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.GlobalTemplateText;
            // 
            // m_btnSetExternalPropFTypeIds
            // 
            resources.ApplyResources(this.m_btnSetExternalPropFTypeIds, "m_btnSetExternalPropFTypeIds");
            this.m_btnSetExternalPropFTypeIds.Name = "m_btnSetExternalPropFTypeIds";
            this.m_btnSetExternalPropFTypeIds.UseVisualStyleBackColor = true;
            this.m_btnSetExternalPropFTypeIds.Click += new System.EventHandler(this.OnSetExternalPropFeatureTypes);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Close16;
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // btSave
            // 
            this.btSave.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.OK16;
            resources.ApplyResources(this.btSave, "btSave");
            this.btSave.Name = "btSave";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.OnSave);
            // 
            // FeatureEditorSettingsForm
            // 
            this.AcceptButton = this.btSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FeatureEditorSettingsForm";
            this.ShowIcon = false;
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
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.Button btMoveDownAttributeTypeGroup;
        private System.Windows.Forms.Button btMoveUpAttributeTypeGroup;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btMoveDownAttribute;
        private System.Windows.Forms.Button btMoveUpAttribute;
        private System.Windows.Forms.Button btAddAttributeTypeGroup;
        private System.Windows.Forms.Button btRemoveAttributeTypeGroup;
        private System.Windows.Forms.Button btAddAttributeType;
        private System.Windows.Forms.Button btRemoveAttributeType;
        private System.Windows.Forms.Button m_btnSetExternalPropFTypeIds;
        private System.Windows.Forms.CheckBox m_isGlobalSetting;
    }
}
