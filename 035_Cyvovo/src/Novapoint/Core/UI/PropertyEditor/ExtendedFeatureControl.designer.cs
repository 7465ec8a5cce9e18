namespace Cyvovo.Novapoint.Core.UI.PropertyEditor
{
  partial class ExtendedFeatureControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtendedFeatureControl));
      this.m_propertySetFTypeTree = new DevExpress.XtraTreeList.TreeList();
      this.m_mappingFeatures = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
      this.tablePanel1 = new DevExpress.Utils.Layout.TablePanel();
      ((System.ComponentModel.ISupportInitialize)(this.m_propertySetFTypeTree)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).BeginInit();
      this.tablePanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_propertySetFTypeTree
      // 
      this.tablePanel1.SetColumn(this.m_propertySetFTypeTree, 0);
      this.m_propertySetFTypeTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_mappingFeatures});
      this.m_propertySetFTypeTree.CustomizationFormBounds = new System.Drawing.Rectangle(6, 57, 252, 266);
      resources.ApplyResources(this.m_propertySetFTypeTree, "m_propertySetFTypeTree");
      this.m_propertySetFTypeTree.Name = "m_propertySetFTypeTree";
      this.m_propertySetFTypeTree.OptionsBehavior.Editable = false;
      this.m_propertySetFTypeTree.OptionsCustomization.AllowBandMoving = false;
      this.m_propertySetFTypeTree.OptionsCustomization.AllowColumnMoving = false;
      this.m_propertySetFTypeTree.OptionsCustomization.AllowQuickHideColumns = false;
      this.m_propertySetFTypeTree.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
      this.m_propertySetFTypeTree.OptionsView.RootCheckBoxStyle = DevExpress.XtraTreeList.NodeCheckBoxStyle.Check;
      this.m_propertySetFTypeTree.OptionsView.ShowColumns = false;
      this.m_propertySetFTypeTree.OptionsView.ShowTreeLines = DevExpress.Utils.DefaultBoolean.True;
      this.tablePanel1.SetRow(this.m_propertySetFTypeTree, 1);
      this.m_propertySetFTypeTree.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.OnAfterCheckNode);
      this.m_propertySetFTypeTree.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.OnPopupMenuShowing);
      // 
      // m_mappingFeatures
      // 
      resources.ApplyResources(this.m_mappingFeatures, "m_mappingFeatures");
      this.m_mappingFeatures.FieldName = "Caption";
      this.m_mappingFeatures.Name = "m_mappingFeatures";
      // 
      // simpleButton1
      // 
      this.tablePanel1.SetColumn(this.simpleButton1, 0);
      resources.ApplyResources(this.simpleButton1, "simpleButton1");
      this.simpleButton1.ImageOptions.Image = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.documentmap_16x16;
      this.simpleButton1.Name = "simpleButton1";
      this.tablePanel1.SetRow(this.simpleButton1, 0);
      this.simpleButton1.Click += new System.EventHandler(this.OnSetPropertySetFeatureType);
      // 
      // tablePanel1
      // 
      this.tablePanel1.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 55F)});
      this.tablePanel1.Controls.Add(this.simpleButton1);
      this.tablePanel1.Controls.Add(this.m_propertySetFTypeTree);
      resources.ApplyResources(this.tablePanel1, "tablePanel1");
      this.tablePanel1.Name = "tablePanel1";
      this.tablePanel1.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 26F)});
      // 
      // ExtendedFeatureControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tablePanel1);
      this.Name = "ExtendedFeatureControl";
      ((System.ComponentModel.ISupportInitialize)(this.m_propertySetFTypeTree)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).EndInit();
      this.tablePanel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private DevExpress.Utils.Menu.DXMenuItem m_mniSetSegmentFeatures;
    private DevExpress.XtraTreeList.TreeList m_propertySetFTypeTree;
    private DevExpress.XtraTreeList.Columns.TreeListColumn m_mappingFeatures;
    private DevExpress.XtraEditors.SimpleButton simpleButton1;
    private DevExpress.Utils.Layout.TablePanel tablePanel1;
  }
}
