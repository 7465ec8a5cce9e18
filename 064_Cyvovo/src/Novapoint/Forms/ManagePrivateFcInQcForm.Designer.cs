namespace Cyvovo.Novapoint.Forms
{
    partial class ManagePrivateFcInQcForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagePrivateFcInQcForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.bottomRowTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.buttonsFlowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.closeButton = new System.Windows.Forms.Button();
            this.statusMsgLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.pfcStandardsComboBox = new System.Windows.Forms.ComboBox();
            this.tableLayoutStandard = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.deleteStdButton = new System.Windows.Forms.Button();
            this.shareButton = new System.Windows.Forms.Button();
            this.importFcButton = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.versionsListView = new System.Windows.Forms.ListView();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.chId = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.openImportFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tableLayoutPanel.SuspendLayout();
            this.bottomRowTableLayout.SuspendLayout();
            this.buttonsFlowLayout.SuspendLayout();
            this.tableLayoutStandard.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.bottomRowTableLayout, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.pfcStandardsComboBox, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.tableLayoutStandard, 0, 1);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // bottomRowTableLayout
            // 
            resources.ApplyResources(this.bottomRowTableLayout, "bottomRowTableLayout");
            this.bottomRowTableLayout.Controls.Add(this.buttonsFlowLayout, 1, 0);
            this.bottomRowTableLayout.Controls.Add(this.statusMsgLabel, 0, 0);
            this.bottomRowTableLayout.Controls.Add(this.progressBar, 0, 1);
            this.bottomRowTableLayout.Name = "bottomRowTableLayout";
            // 
            // buttonsFlowLayout
            // 
            resources.ApplyResources(this.buttonsFlowLayout, "buttonsFlowLayout");
            this.buttonsFlowLayout.Controls.Add(this.closeButton);
            this.buttonsFlowLayout.Name = "buttonsFlowLayout";
            this.bottomRowTableLayout.SetRowSpan(this.buttonsFlowLayout, 2);
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // statusMsgLabel
            // 
            resources.ApplyResources(this.statusMsgLabel, "statusMsgLabel");
            this.statusMsgLabel.Name = "statusMsgLabel";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // pfcStandardsComboBox
            // 
            resources.ApplyResources(this.pfcStandardsComboBox, "pfcStandardsComboBox");
            this.pfcStandardsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pfcStandardsComboBox.FormattingEnabled = true;
            this.pfcStandardsComboBox.Name = "pfcStandardsComboBox";
            this.pfcStandardsComboBox.SelectedIndexChanged += new System.EventHandler(this.pfcStandardsComboBox_SelectedIndexChanged);
            // 
            // tableLayoutStandard
            // 
            resources.ApplyResources(this.tableLayoutStandard, "tableLayoutStandard");
            this.tableLayoutStandard.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutStandard.Controls.Add(this.versionsListView, 0, 1);
            this.tableLayoutStandard.Name = "tableLayoutStandard";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.deleteStdButton);
            this.flowLayoutPanel1.Controls.Add(this.shareButton);
            this.flowLayoutPanel1.Controls.Add(this.importFcButton);
            this.flowLayoutPanel1.Controls.Add(this.btnRefresh);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // deleteStdButton
            // 
            resources.ApplyResources(this.deleteStdButton, "deleteStdButton");
            this.deleteStdButton.Name = "deleteStdButton";
            this.toolTips.SetToolTip(this.deleteStdButton, resources.GetString("deleteStdButton.ToolTip"));
            this.deleteStdButton.UseVisualStyleBackColor = true;
            this.deleteStdButton.Click += new System.EventHandler(this.deleteStdButton_Click);
            // 
            // shareButton
            // 
            resources.ApplyResources(this.shareButton, "shareButton");
            this.shareButton.Name = "shareButton";
            this.toolTips.SetToolTip(this.shareButton, resources.GetString("shareButton.ToolTip"));
            this.shareButton.UseVisualStyleBackColor = true;
            this.shareButton.Click += new System.EventHandler(this.shareButton_Click);
            // 
            // importFcButton
            // 
            resources.ApplyResources(this.importFcButton, "importFcButton");
            this.importFcButton.Name = "importFcButton";
            this.toolTips.SetToolTip(this.importFcButton, resources.GetString("importFcButton.ToolTip"));
            this.importFcButton.UseVisualStyleBackColor = true;
            this.importFcButton.Click += new System.EventHandler(this.importFcButton_Click);
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // versionsListView
            // 
            this.versionsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVersion,
            this.chId,
            this.chStatus});
            resources.ApplyResources(this.versionsListView, "versionsListView");
            this.versionsListView.HideSelection = false;
            this.versionsListView.Name = "versionsListView";
            this.versionsListView.UseCompatibleStateImageBehavior = false;
            this.versionsListView.View = System.Windows.Forms.View.Details;
            // 
            // chVersion
            // 
            resources.ApplyResources(this.chVersion, "chVersion");
            // 
            // chId
            // 
            resources.ApplyResources(this.chId, "chId");
            // 
            // chStatus
            // 
            resources.ApplyResources(this.chStatus, "chStatus");
            // 
            // openImportFileDialog
            // 
            resources.ApplyResources(this.openImportFileDialog, "openImportFileDialog");
            this.openImportFileDialog.Multiselect = true;
            // 
            // ManagePrivateFcInQcForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManagePrivateFcInQcForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ManagePrivateFcInQcForm_Load);
            this.Shown += new System.EventHandler(this.ManagePrivateFcInQcForm_Shown);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.bottomRowTableLayout.ResumeLayout(false);
            this.bottomRowTableLayout.PerformLayout();
            this.buttonsFlowLayout.ResumeLayout(false);
            this.buttonsFlowLayout.PerformLayout();
            this.tableLayoutStandard.ResumeLayout(false);
            this.tableLayoutStandard.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel bottomRowTableLayout;
        private System.Windows.Forms.FlowLayoutPanel buttonsFlowLayout;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Label statusMsgLabel;
        private System.Windows.Forms.ComboBox pfcStandardsComboBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutStandard;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button deleteStdButton;
        private System.Windows.Forms.ToolTip toolTips;
        private System.Windows.Forms.Button shareButton;
        private System.Windows.Forms.Button importFcButton;
        private System.Windows.Forms.ListView versionsListView;
        private System.Windows.Forms.ColumnHeader chId;
        private System.Windows.Forms.ColumnHeader chVersion;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.OpenFileDialog openImportFileDialog;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button btnRefresh;
    }
}
