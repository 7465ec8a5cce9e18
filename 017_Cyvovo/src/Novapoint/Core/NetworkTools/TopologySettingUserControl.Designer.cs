namespace Cyvovo.Novapoint.Core.NetworkTools
{
  partial class TopologySettingUserControl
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

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopologySettingUserControl));
      this.m_chkEnableConnectNodes = new System.Windows.Forms.CheckBox();
      this.m_chkEnableConnectNetworkLevel = new System.Windows.Forms.CheckBox();
      this.m_chkEnableSewNewLinks = new System.Windows.Forms.CheckBox();
      this.m_chkSnapDistance = new System.Windows.Forms.CheckBox();
      this.m_txtSnapDistance = new System.Windows.Forms.TextBox();
      this.m_chkSnapToVertexOnly = new System.Windows.Forms.CheckBox();
      this.panelHeadingBuilding = new System.Windows.Forms.Panel();
      this.labelBuilding = new System.Windows.Forms.Label();
      this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.labelMaxLengthEdgeExplanation = new System.Windows.Forms.Label();
      this.panelHeading1 = new System.Windows.Forms.Panel();
      this.labelEditing = new System.Windows.Forms.Label();
      this.panelHeadingValidate = new System.Windows.Forms.Panel();
      this.labelValidate = new System.Windows.Forms.Label();
      this.labelHeaderDescription = new System.Windows.Forms.Label();
      this.m_allowRingCurveCheckBox = new System.Windows.Forms.CheckBox();
      this.m_checkNodePlacementCheckBox = new System.Windows.Forms.CheckBox();
      this.m_nodePlacementToleranceTextBox = new System.Windows.Forms.TextBox();
      this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.panelHeadingBuilding.SuspendLayout();
      this.tableLayoutPanel.SuspendLayout();
      this.panelHeading1.SuspendLayout();
      this.panelHeadingValidate.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // m_chkEnableConnectNodes
      // 
      resources.ApplyResources(this.m_chkEnableConnectNodes, "m_chkEnableConnectNodes");
      this.tableLayoutPanel.SetColumnSpan(this.m_chkEnableConnectNodes, 3);
      this.m_chkEnableConnectNodes.Name = "m_chkEnableConnectNodes";
      this.m_chkEnableConnectNodes.UseVisualStyleBackColor = true;
      // 
      // m_chkEnableConnectNetworkLevel
      // 
      resources.ApplyResources(this.m_chkEnableConnectNetworkLevel, "m_chkEnableConnectNetworkLevel");
      this.tableLayoutPanel.SetColumnSpan(this.m_chkEnableConnectNetworkLevel, 3);
      this.m_chkEnableConnectNetworkLevel.Name = "m_chkEnableConnectNetworkLevel";
      this.m_chkEnableConnectNetworkLevel.UseVisualStyleBackColor = true;
      // 
      // m_chkEnableSewNewLinks
      // 
      resources.ApplyResources(this.m_chkEnableSewNewLinks, "m_chkEnableSewNewLinks");
      this.tableLayoutPanel.SetColumnSpan(this.m_chkEnableSewNewLinks, 3);
      this.m_chkEnableSewNewLinks.Name = "m_chkEnableSewNewLinks";
      this.m_chkEnableSewNewLinks.UseVisualStyleBackColor = true;
      // 
      // m_chkSnapDistance
      // 
      resources.ApplyResources(this.m_chkSnapDistance, "m_chkSnapDistance");
      this.tableLayoutPanel.SetColumnSpan(this.m_chkSnapDistance, 2);
      this.m_chkSnapDistance.Name = "m_chkSnapDistance";
      this.m_chkSnapDistance.UseVisualStyleBackColor = true;
      this.m_chkSnapDistance.CheckedChanged += new System.EventHandler(this.m_chkSnapDistance_CheckedChanged);
      // 
      // m_txtSnapDistance
      // 
      resources.ApplyResources(this.m_txtSnapDistance, "m_txtSnapDistance");
      this.m_txtSnapDistance.Name = "m_txtSnapDistance";
      this.m_txtSnapDistance.Validated += new System.EventHandler(this.FloatEditValidated);
      // 
      // m_chkSnapToVertexOnly
      // 
      resources.ApplyResources(this.m_chkSnapToVertexOnly, "m_chkSnapToVertexOnly");
      this.tableLayoutPanel.SetColumnSpan(this.m_chkSnapToVertexOnly, 3);
      this.m_chkSnapToVertexOnly.Name = "m_chkSnapToVertexOnly";
      this.tableLayoutPanel.SetRowSpan(this.m_chkSnapToVertexOnly, 2);
      this.m_chkSnapToVertexOnly.UseVisualStyleBackColor = true;
      // 
      // panelHeadingBuilding
      // 
      resources.ApplyResources(this.panelHeadingBuilding, "panelHeadingBuilding");
      this.panelHeadingBuilding.BackColor = System.Drawing.SystemColors.InactiveBorder;
      this.tableLayoutPanel.SetColumnSpan(this.panelHeadingBuilding, 4);
      this.panelHeadingBuilding.Controls.Add(this.labelBuilding);
      this.panelHeadingBuilding.Name = "panelHeadingBuilding";
      // 
      // labelBuilding
      // 
      resources.ApplyResources(this.labelBuilding, "labelBuilding");
      this.labelBuilding.BackColor = System.Drawing.Color.Transparent;
      this.labelBuilding.Name = "labelBuilding";
      // 
      // tableLayoutPanel
      // 
      resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
      this.tableLayoutPanel.Controls.Add(this.labelMaxLengthEdgeExplanation, 1, 23);
      this.tableLayoutPanel.Controls.Add(this.panelHeading1, 0, 18);
      this.tableLayoutPanel.Controls.Add(this.panelHeadingValidate, 0, 8);
      this.tableLayoutPanel.Controls.Add(this.panelHeadingBuilding, 0, 3);
      this.tableLayoutPanel.Controls.Add(this.m_chkEnableConnectNodes, 1, 4);
      this.tableLayoutPanel.Controls.Add(this.m_chkEnableConnectNetworkLevel, 1, 5);
      this.tableLayoutPanel.Controls.Add(this.m_chkEnableSewNewLinks, 1, 6);
      this.tableLayoutPanel.Controls.Add(this.m_chkSnapDistance, 1, 21);
      this.tableLayoutPanel.Controls.Add(this.m_txtSnapDistance, 3, 21);
      this.tableLayoutPanel.Controls.Add(this.labelHeaderDescription, 1, 0);
      this.tableLayoutPanel.Controls.Add(this.m_chkSnapToVertexOnly, 1, 22);
      this.tableLayoutPanel.Controls.Add(this.m_allowRingCurveCheckBox, 1, 16);
      this.tableLayoutPanel.Controls.Add(this.m_checkNodePlacementCheckBox, 1, 17);
      this.tableLayoutPanel.Controls.Add(this.m_nodePlacementToleranceTextBox, 3, 17);
      this.tableLayoutPanel.Name = "tableLayoutPanel";
      // 
      // labelMaxLengthEdgeExplanation
      // 
      resources.ApplyResources(this.labelMaxLengthEdgeExplanation, "labelMaxLengthEdgeExplanation");
      this.tableLayoutPanel.SetColumnSpan(this.labelMaxLengthEdgeExplanation, 3);
      this.labelMaxLengthEdgeExplanation.Name = "labelMaxLengthEdgeExplanation";
      // 
      // panelHeading1
      // 
      resources.ApplyResources(this.panelHeading1, "panelHeading1");
      this.panelHeading1.BackColor = System.Drawing.SystemColors.InactiveBorder;
      this.tableLayoutPanel.SetColumnSpan(this.panelHeading1, 4);
      this.panelHeading1.Controls.Add(this.labelEditing);
      this.panelHeading1.Name = "panelHeading1";
      // 
      // labelEditing
      // 
      resources.ApplyResources(this.labelEditing, "labelEditing");
      this.labelEditing.BackColor = System.Drawing.Color.Transparent;
      this.labelEditing.Name = "labelEditing";
      // 
      // panelHeadingValidate
      // 
      resources.ApplyResources(this.panelHeadingValidate, "panelHeadingValidate");
      this.panelHeadingValidate.BackColor = System.Drawing.SystemColors.InactiveBorder;
      this.tableLayoutPanel.SetColumnSpan(this.panelHeadingValidate, 4);
      this.panelHeadingValidate.Controls.Add(this.labelValidate);
      this.panelHeadingValidate.Name = "panelHeadingValidate";
      // 
      // labelValidate
      // 
      resources.ApplyResources(this.labelValidate, "labelValidate");
      this.labelValidate.BackColor = System.Drawing.Color.Transparent;
      this.labelValidate.Name = "labelValidate";
      // 
      // labelHeaderDescription
      // 
      this.tableLayoutPanel.SetColumnSpan(this.labelHeaderDescription, 3);
      resources.ApplyResources(this.labelHeaderDescription, "labelHeaderDescription");
      this.labelHeaderDescription.Name = "labelHeaderDescription";
      this.tableLayoutPanel.SetRowSpan(this.labelHeaderDescription, 2);
      // 
      // m_allowRingCurveCheckBox
      // 
      resources.ApplyResources(this.m_allowRingCurveCheckBox, "m_allowRingCurveCheckBox");
      this.tableLayoutPanel.SetColumnSpan(this.m_allowRingCurveCheckBox, 2);
      this.m_allowRingCurveCheckBox.Name = "m_allowRingCurveCheckBox";
      this.m_allowRingCurveCheckBox.UseVisualStyleBackColor = true;
      // 
      // m_checkNodePlacementCheckBox
      // 
      resources.ApplyResources(this.m_checkNodePlacementCheckBox, "m_checkNodePlacementCheckBox");
      this.tableLayoutPanel.SetColumnSpan(this.m_checkNodePlacementCheckBox, 2);
      this.m_checkNodePlacementCheckBox.Name = "m_checkNodePlacementCheckBox";
      this.m_checkNodePlacementCheckBox.UseVisualStyleBackColor = true;
      this.m_checkNodePlacementCheckBox.CheckedChanged += new System.EventHandler(this.m_checkNodePlacementCheckBox_CheckedChanged);
      // 
      // m_nodePlacementToleranceTextBox
      // 
      resources.ApplyResources(this.m_nodePlacementToleranceTextBox, "m_nodePlacementToleranceTextBox");
      this.m_nodePlacementToleranceTextBox.Name = "m_nodePlacementToleranceTextBox";
      // 
      // errorProvider
      // 
      this.errorProvider.ContainerControl = this;
      // 
      // TopologySettingUserControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel);
      this.Name = "TopologySettingUserControl";
      this.panelHeadingBuilding.ResumeLayout(false);
      this.panelHeadingBuilding.PerformLayout();
      this.tableLayoutPanel.ResumeLayout(false);
      this.tableLayoutPanel.PerformLayout();
      this.panelHeading1.ResumeLayout(false);
      this.panelHeading1.PerformLayout();
      this.panelHeadingValidate.ResumeLayout(false);
      this.panelHeadingValidate.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.CheckBox m_chkEnableConnectNodes;
    private System.Windows.Forms.CheckBox m_chkEnableConnectNetworkLevel;
    private System.Windows.Forms.CheckBox m_chkEnableSewNewLinks;
    private System.Windows.Forms.CheckBox m_chkSnapDistance;
    private System.Windows.Forms.TextBox m_txtSnapDistance;
    private System.Windows.Forms.CheckBox m_chkSnapToVertexOnly;
    private System.Windows.Forms.Panel panelHeadingBuilding;
    private System.Windows.Forms.Label labelBuilding;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    private System.Windows.Forms.Panel panelHeading1;
    private System.Windows.Forms.Label labelEditing;
    private System.Windows.Forms.Panel panelHeadingValidate;
    private System.Windows.Forms.Label labelValidate;
    private System.Windows.Forms.Label labelMaxLengthEdgeExplanation;
    private System.Windows.Forms.ErrorProvider errorProvider;
    private System.Windows.Forms.Label labelHeaderDescription;
    private System.Windows.Forms.CheckBox m_allowRingCurveCheckBox;
    private System.Windows.Forms.CheckBox m_checkNodePlacementCheckBox;
    private System.Windows.Forms.TextBox m_nodePlacementToleranceTextBox;
  }
}
