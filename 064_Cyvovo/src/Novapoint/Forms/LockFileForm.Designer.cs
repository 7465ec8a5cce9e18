namespace Cyvovo.Novapoint.Forms
{
    partial class LockFileForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LockFileForm));
            this.labelLockedFileName = new System.Windows.Forms.Label();
            this.labelMessage = new System.Windows.Forms.Label();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.listViewLockInfo = new System.Windows.Forms.ListView();
            this.chUser = new System.Windows.Forms.ColumnHeader();
            this.chComputer = new System.Windows.Forms.ColumnHeader();
            this.chAccess = new System.Windows.Forms.ColumnHeader();
            this.chTime = new System.Windows.Forms.ColumnHeader();
            this.chComment = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeLockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonRemoveLock = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.contextMenuStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelLockedFileName
            // 
            resources.ApplyResources(this.labelLockedFileName, "labelLockedFileName");
            this.tableLayoutPanel1.SetColumnSpan(this.labelLockedFileName, 4);
            this.labelLockedFileName.Name = "labelLockedFileName";
            // 
            // labelMessage
            // 
            resources.ApplyResources(this.labelMessage, "labelMessage");
            this.tableLayoutPanel1.SetColumnSpan(this.labelMessage, 4);
            this.labelMessage.Name = "labelMessage";
            // 
            // buttonOpen
            // 
            resources.ApplyResources(this.buttonOpen, "buttonOpen");
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // listViewLockInfo
            // 
            this.listViewLockInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chUser,
            this.chComputer,
            this.chAccess,
            this.chTime,
            this.chComment});
            this.tableLayoutPanel1.SetColumnSpan(this.listViewLockInfo, 4);
            this.listViewLockInfo.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.listViewLockInfo, "listViewLockInfo");
            this.listViewLockInfo.FullRowSelect = true;
            this.listViewLockInfo.GridLines = true;
            this.listViewLockInfo.Name = "listViewLockInfo";
            this.listViewLockInfo.UseCompatibleStateImageBehavior = false;
            this.listViewLockInfo.View = System.Windows.Forms.View.Details;
            this.listViewLockInfo.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewLockInfo_ItemSelectionChanged);
            this.listViewLockInfo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewLockInfo_KeyDown);
            // 
            // chUser
            // 
            resources.ApplyResources(this.chUser, "chUser");
            // 
            // chComputer
            // 
            resources.ApplyResources(this.chComputer, "chComputer");
            // 
            // chAccess
            // 
            resources.ApplyResources(this.chAccess, "chAccess");
            // 
            // chTime
            // 
            resources.ApplyResources(this.chTime, "chTime");
            // 
            // chComment
            // 
            resources.ApplyResources(this.chComment, "chComment");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeLockToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // removeLockToolStripMenuItem
            // 
            this.removeLockToolStripMenuItem.Name = "removeLockToolStripMenuItem";
            resources.ApplyResources(this.removeLockToolStripMenuItem, "removeLockToolStripMenuItem");
            this.removeLockToolStripMenuItem.Click += new System.EventHandler(this.onRemmoveLock);
            // 
            // buttonRemoveLock
            // 
            resources.ApplyResources(this.buttonRemoveLock, "buttonRemoveLock");
            this.buttonRemoveLock.Name = "buttonRemoveLock";
            this.buttonRemoveLock.UseVisualStyleBackColor = true;
            this.buttonRemoveLock.Click += new System.EventHandler(this.onRemmoveLock);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.buttonOpen, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.listViewLockInfo, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonRemoveLock, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.labelLockedFileName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelMessage, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // LockFileForm
            // 
            this.AcceptButton = this.buttonOpen;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LockFileForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.contextMenuStrip1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelLockedFileName;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.ListView listViewLockInfo;
        private System.Windows.Forms.ColumnHeader chUser;
        private System.Windows.Forms.ColumnHeader chComputer;
        private System.Windows.Forms.ColumnHeader chAccess;
        private System.Windows.Forms.ColumnHeader chTime;
        private System.Windows.Forms.ColumnHeader chComment;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem removeLockToolStripMenuItem;
        private System.Windows.Forms.Button buttonRemoveLock;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;


    }
}
