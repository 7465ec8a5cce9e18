namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    partial class WmsLayerSelectionForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WmsLayerSelectionForm));
            Divelements.SandGrid.Rendering.Office2007Renderer office2007Renderer1 = new Divelements.SandGrid.Rendering.Office2007Renderer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelAlias = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxUrl = new System.Windows.Forms.TextBox();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelProgress = new System.Windows.Forms.Label();
            this.sandGridLayers = new Divelements.SandGrid.SandGrid();
            this.gridColumnTitle = new Divelements.SandGrid.GridColumn();
            this.gridColumnName = new Divelements.SandGrid.GridColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.tableLayoutPanel1.Controls.Add(this.labelAlias, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPort, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxUrl, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonConnect, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.sandGridLayers, 0, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelAlias
            // 
            resources.ApplyResources(this.labelAlias, "labelAlias");
            this.labelAlias.Name = "labelAlias";
            // 
            // labelPort
            // 
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.tableLayoutPanel1.SetColumnSpan(this.labelTitle, 2);
            this.labelTitle.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.labelTitle.Name = "labelTitle";
            // 
            // textBoxUrl
            // 
            resources.ApplyResources(this.textBoxUrl, "textBoxUrl");
            this.textBoxUrl.Name = "textBoxUrl";
            this.textBoxUrl.TextChanged += new System.EventHandler(this.textBoxUrl_TextChanged);
            // 
            // buttonConnect
            // 
            resources.ApplyResources(this.buttonConnect, "buttonConnect");
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 2);
            this.tableLayoutPanel2.Controls.Add(this.buttonCancel, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.buttonOK, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelProgress, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelProgress
            // 
            resources.ApplyResources(this.labelProgress, "labelProgress");
            this.labelProgress.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.labelProgress.Name = "labelProgress";
            // 
            // sandGridLayers
            // 
            this.sandGridLayers.AllowMultipleSelection = false;
            this.sandGridLayers.CheckBoxes = true;
            this.sandGridLayers.ColumnClickBehavior = Divelements.SandGrid.ColumnClickBehavior.None;
            this.sandGridLayers.Columns.AddRange(new Divelements.SandGrid.GridColumn[] {
            this.gridColumnTitle,
            this.gridColumnName});
            this.tableLayoutPanel1.SetColumnSpan(this.sandGridLayers, 2);
            resources.ApplyResources(this.sandGridLayers, "sandGridLayers");
            this.sandGridLayers.HighlightImages = false;
            this.sandGridLayers.ImageTextSeparation = 5;
            this.sandGridLayers.Name = "sandGridLayers";
            office2007Renderer1.ColorScheme = Divelements.SandGrid.Rendering.Office2007ColorScheme.Silver;
            this.sandGridLayers.Renderer = office2007Renderer1;
            this.sandGridLayers.RowDragBehavior = ((Divelements.SandGrid.RowDragBehavior)(3));
            this.sandGridLayers.RowHighlightType = ((Divelements.SandGrid.RowHighlightType)(3));
            this.sandGridLayers.ShowColumnHeaders = false;
            this.sandGridLayers.ShowTreeButtons = true;
            this.sandGridLayers.WhitespaceClickBehavior = Divelements.SandGrid.WhitespaceClickBehavior.None;
            // 
            // gridColumnTitle
            // 
            this.gridColumnTitle.AutoSize = Divelements.SandGrid.ColumnAutoSizeMode.Contents;
            // 
            // gridColumnName
            // 
            this.gridColumnName.AutoSize = Divelements.SandGrid.ColumnAutoSizeMode.Spring;
            this.gridColumnName.ForeColor = System.Drawing.Color.Silver;
            // 
            // WmsLayerSelectionForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.Name = "WmsLayerSelectionForm";
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WmsLayerSelectionForm_FormClosing);
            this.Load += new System.EventHandler(this.WmsLayerSelectionForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelAlias;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.TextBox textBoxUrl;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private Divelements.SandGrid.SandGrid sandGridLayers;
        private Divelements.SandGrid.GridColumn gridColumnTitle;
        private System.Windows.Forms.Label labelProgress;
        private Divelements.SandGrid.GridColumn gridColumnName;
    }
}
