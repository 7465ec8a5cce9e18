namespace Cyvovo.Novapoint.Forms
{
    partial class QcPrivateFeatureCatalogSharingForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QcPrivateFeatureCatalogSharingForm));
            this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.dgrUserRoles = new System.Windows.Forms.DataGridView();
            this.tbxEmail = new System.Windows.Forms.TextBox();
            this.lblRole = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblEmailDescription = new System.Windows.Forms.Label();
            this.btnAddUser = new System.Windows.Forms.Button();
            this.lblAddedUsers = new System.Windows.Forms.Label();
            this.tableLayoutBottomRow = new System.Windows.Forms.TableLayoutPanel();
            this.btnDone = new System.Windows.Forms.Button();
            this.lblInfoMsg = new System.Windows.Forms.Label();
            this.cbxRole = new System.Windows.Forms.ComboBox();
            this.colEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRole = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMoreButton = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ctmUserRoleThreeDots = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.roleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ownerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrUserRoles)).BeginInit();
            this.tableLayoutBottomRow.SuspendLayout();
            this.ctmUserRoleThreeDots.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutMain
            // 
            resources.ApplyResources(this.tableLayoutMain, "tableLayoutMain");
            this.tableLayoutMain.Controls.Add(this.dgrUserRoles, 0, 5);
            this.tableLayoutMain.Controls.Add(this.tbxEmail, 1, 0);
            this.tableLayoutMain.Controls.Add(this.lblRole, 0, 2);
            this.tableLayoutMain.Controls.Add(this.lblEmail, 0, 0);
            this.tableLayoutMain.Controls.Add(this.lblEmailDescription, 1, 1);
            this.tableLayoutMain.Controls.Add(this.btnAddUser, 1, 3);
            this.tableLayoutMain.Controls.Add(this.lblAddedUsers, 0, 4);
            this.tableLayoutMain.Controls.Add(this.tableLayoutBottomRow, 0, 6);
            this.tableLayoutMain.Controls.Add(this.cbxRole, 1, 2);
            this.tableLayoutMain.Name = "tableLayoutMain";
            // 
            // dgrUserRoles
            // 
            this.dgrUserRoles.AllowUserToAddRows = false;
            this.dgrUserRoles.AllowUserToDeleteRows = false;
            this.dgrUserRoles.AllowUserToResizeRows = false;
            this.dgrUserRoles.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dgrUserRoles.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgrUserRoles.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgrUserRoles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgrUserRoles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colEmail,
            this.colRole,
            this.colMoreButton});
            this.tableLayoutMain.SetColumnSpan(this.dgrUserRoles, 2);
            resources.ApplyResources(this.dgrUserRoles, "dgrUserRoles");
            this.dgrUserRoles.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgrUserRoles.Name = "dgrUserRoles";
            this.dgrUserRoles.ReadOnly = true;
            this.dgrUserRoles.VirtualMode = true;
            this.dgrUserRoles.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgrUserRoles_CellClick);
            this.dgrUserRoles.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgrUserRoles_CellValueNeeded);
            // 
            // tbxEmail
            // 
            resources.ApplyResources(this.tbxEmail, "tbxEmail");
            this.tbxEmail.Name = "tbxEmail";
            this.tbxEmail.TextChanged += new System.EventHandler(this.tbxEmail_TextChanged);
            // 
            // lblRole
            // 
            resources.ApplyResources(this.lblRole, "lblRole");
            this.lblRole.Name = "lblRole";
            // 
            // lblEmail
            // 
            resources.ApplyResources(this.lblEmail, "lblEmail");
            this.lblEmail.Name = "lblEmail";
            // 
            // lblEmailDescription
            // 
            resources.ApplyResources(this.lblEmailDescription, "lblEmailDescription");
            this.lblEmailDescription.Name = "lblEmailDescription";
            // 
            // btnAddUser
            // 
            resources.ApplyResources(this.btnAddUser, "btnAddUser");
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.UseVisualStyleBackColor = true;
            this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // lblAddedUsers
            // 
            resources.ApplyResources(this.lblAddedUsers, "lblAddedUsers");
            this.tableLayoutMain.SetColumnSpan(this.lblAddedUsers, 2);
            this.lblAddedUsers.Name = "lblAddedUsers";
            // 
            // tableLayoutBottomRow
            // 
            resources.ApplyResources(this.tableLayoutBottomRow, "tableLayoutBottomRow");
            this.tableLayoutMain.SetColumnSpan(this.tableLayoutBottomRow, 2);
            this.tableLayoutBottomRow.Controls.Add(this.btnDone, 1, 0);
            this.tableLayoutBottomRow.Controls.Add(this.lblInfoMsg, 0, 0);
            this.tableLayoutBottomRow.Name = "tableLayoutBottomRow";
            // 
            // btnDone
            // 
            resources.ApplyResources(this.btnDone, "btnDone");
            this.btnDone.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDone.Name = "btnDone";
            this.btnDone.UseVisualStyleBackColor = true;
            // 
            // lblInfoMsg
            // 
            resources.ApplyResources(this.lblInfoMsg, "lblInfoMsg");
            this.lblInfoMsg.Name = "lblInfoMsg";
            // 
            // cbxRole
            // 
            resources.ApplyResources(this.cbxRole, "cbxRole");
            this.cbxRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRole.FormattingEnabled = true;
            this.cbxRole.Name = "cbxRole";
            // 
            // colEmail
            // 
            this.colEmail.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colEmail.FillWeight = 65F;
            resources.ApplyResources(this.colEmail, "colEmail");
            this.colEmail.Name = "colEmail";
            this.colEmail.ReadOnly = true;
            // 
            // colRole
            // 
            this.colRole.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colRole.FillWeight = 35F;
            resources.ApplyResources(this.colRole, "colRole");
            this.colRole.Name = "colRole";
            this.colRole.ReadOnly = true;
            // 
            // colMoreButton
            // 
            resources.ApplyResources(this.colMoreButton, "colMoreButton");
            this.colMoreButton.Name = "colMoreButton";
            this.colMoreButton.ReadOnly = true;
            this.colMoreButton.Text = "...";
            this.colMoreButton.UseColumnTextForButtonValue = true;
            // 
            // ctmUserRoleThreeDots
            // 
            this.ctmUserRoleThreeDots.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.roleToolStripMenuItem});
            this.ctmUserRoleThreeDots.Name = "ctmUserRoleThreeDots";
            resources.ApplyResources(this.ctmUserRoleThreeDots, "ctmUserRoleThreeDots");
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // roleToolStripMenuItem
            // 
            this.roleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ownerToolStripMenuItem,
            this.editorToolStripMenuItem,
            this.viewerToolStripMenuItem});
            this.roleToolStripMenuItem.Name = "roleToolStripMenuItem";
            resources.ApplyResources(this.roleToolStripMenuItem, "roleToolStripMenuItem");
            // 
            // ownerToolStripMenuItem
            // 
            this.ownerToolStripMenuItem.Name = "ownerToolStripMenuItem";
            resources.ApplyResources(this.ownerToolStripMenuItem, "ownerToolStripMenuItem");
            // 
            // editorToolStripMenuItem
            // 
            this.editorToolStripMenuItem.Name = "editorToolStripMenuItem";
            resources.ApplyResources(this.editorToolStripMenuItem, "editorToolStripMenuItem");
            this.editorToolStripMenuItem.Click += new System.EventHandler(this.editorToolStripMenuItem_Click);
            // 
            // viewerToolStripMenuItem
            // 
            this.viewerToolStripMenuItem.Name = "viewerToolStripMenuItem";
            resources.ApplyResources(this.viewerToolStripMenuItem, "viewerToolStripMenuItem");
            this.viewerToolStripMenuItem.Click += new System.EventHandler(this.viewerToolStripMenuItem_Click);
            // 
            // QcPrivateFeatureCatalogSharingForm
            // 
            this.AcceptButton = this.btnAddUser;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnDone;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QcPrivateFeatureCatalogSharingForm";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.QcPrivateFeatureCatalogSharingForm_Shown);
            this.tableLayoutMain.ResumeLayout(false);
            this.tableLayoutMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrUserRoles)).EndInit();
            this.tableLayoutBottomRow.ResumeLayout(false);
            this.tableLayoutBottomRow.PerformLayout();
            this.ctmUserRoleThreeDots.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutMain;
        private System.Windows.Forms.DataGridView dgrUserRoles;
        private System.Windows.Forms.TextBox tbxEmail;
        private System.Windows.Forms.Label lblRole;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblEmailDescription;
        private System.Windows.Forms.Button btnAddUser;
        private System.Windows.Forms.Label lblAddedUsers;
        private System.Windows.Forms.TableLayoutPanel tableLayoutBottomRow;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Label lblInfoMsg;
        private System.Windows.Forms.ComboBox cbxRole;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEmail;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRole;
        private System.Windows.Forms.DataGridViewButtonColumn colMoreButton;
        private System.Windows.Forms.ContextMenuStrip ctmUserRoleThreeDots;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem roleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ownerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewerToolStripMenuItem;
    }
}
