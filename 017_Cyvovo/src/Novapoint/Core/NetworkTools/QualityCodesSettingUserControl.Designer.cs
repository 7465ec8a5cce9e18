namespace Cyvovo.Novapoint.Core.NetworkTools
{
  partial class QualityCodesSettingUserControl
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QualityCodesSettingUserControl));
      this.panelHeadingBuilding = new System.Windows.Forms.Panel();
      this.labelMergeGeometry = new System.Windows.Forms.Label();
      this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.m_labelQualityMethod = new System.Windows.Forms.Label();
      this.m_labelQualityAccuracy = new System.Windows.Forms.Label();
      this.m_txtQualityAccuracy = new System.Windows.Forms.TextBox();
      this.labelCm = new System.Windows.Forms.Label();
      this.m_comboBoxQualityMethod = new System.Windows.Forms.ComboBox();
      this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.panelHeadingBuilding.SuspendLayout();
      this.tableLayoutPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // panelHeadingBuilding
      // 
      resources.ApplyResources(this.panelHeadingBuilding, "panelHeadingBuilding");
      this.panelHeadingBuilding.BackColor = System.Drawing.SystemColors.InactiveBorder;
      this.tableLayoutPanel.SetColumnSpan(this.panelHeadingBuilding, 5);
      this.panelHeadingBuilding.Controls.Add(this.labelMergeGeometry);
      this.panelHeadingBuilding.Name = "panelHeadingBuilding";
      // 
      // labelMergeGeometry
      // 
      resources.ApplyResources(this.labelMergeGeometry, "labelMergeGeometry");
      this.labelMergeGeometry.BackColor = System.Drawing.Color.Transparent;
      this.labelMergeGeometry.Name = "labelMergeGeometry";
      // 
      // tableLayoutPanel
      // 
      resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
      this.tableLayoutPanel.Controls.Add(this.panelHeadingBuilding, 0, 3);
      this.tableLayoutPanel.Controls.Add(this.m_labelQualityMethod, 2, 4);
      this.tableLayoutPanel.Controls.Add(this.m_labelQualityAccuracy, 2, 5);
      this.tableLayoutPanel.Controls.Add(this.m_txtQualityAccuracy, 3, 5);
      this.tableLayoutPanel.Controls.Add(this.labelCm, 4, 5);
      this.tableLayoutPanel.Controls.Add(this.m_comboBoxQualityMethod, 3, 4);
      this.tableLayoutPanel.Name = "tableLayoutPanel";
      // 
      // m_labelQualityMethod
      // 
      resources.ApplyResources(this.m_labelQualityMethod, "m_labelQualityMethod");
      this.m_labelQualityMethod.Name = "m_labelQualityMethod";
      // 
      // m_labelQualityAccuracy
      // 
      resources.ApplyResources(this.m_labelQualityAccuracy, "m_labelQualityAccuracy");
      this.m_labelQualityAccuracy.Name = "m_labelQualityAccuracy";
      // 
      // m_txtQualityAccuracy
      // 
      resources.ApplyResources(this.m_txtQualityAccuracy, "m_txtQualityAccuracy");
      this.m_txtQualityAccuracy.Name = "m_txtQualityAccuracy";
      this.m_txtQualityAccuracy.Validated += new System.EventHandler(this.IntEditValidated);
      // 
      // labelCm
      // 
      resources.ApplyResources(this.labelCm, "labelCm");
      this.labelCm.Name = "labelCm";
      // 
      // m_comboBoxQualityMethod
      // 
      this.tableLayoutPanel.SetColumnSpan(this.m_comboBoxQualityMethod, 2);
      this.m_comboBoxQualityMethod.FormattingEnabled = true;
      resources.ApplyResources(this.m_comboBoxQualityMethod, "m_comboBoxQualityMethod");
      this.m_comboBoxQualityMethod.Name = "m_comboBoxQualityMethod";
      // 
      // errorProvider
      // 
      this.errorProvider.ContainerControl = this;
      // 
      // QualityCodesSettingUserControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel);
      this.Name = "QualityCodesSettingUserControl";
      this.panelHeadingBuilding.ResumeLayout(false);
      this.panelHeadingBuilding.PerformLayout();
      this.tableLayoutPanel.ResumeLayout(false);
      this.tableLayoutPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Panel panelHeadingBuilding;
    private System.Windows.Forms.Label labelMergeGeometry;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    private System.Windows.Forms.ErrorProvider errorProvider;
    private System.Windows.Forms.Label m_labelQualityMethod;
    private System.Windows.Forms.Label m_labelQualityAccuracy;
    private System.Windows.Forms.TextBox m_txtQualityAccuracy;
    private System.Windows.Forms.Label labelCm;
    private System.Windows.Forms.ComboBox m_comboBoxQualityMethod;
  }
}
