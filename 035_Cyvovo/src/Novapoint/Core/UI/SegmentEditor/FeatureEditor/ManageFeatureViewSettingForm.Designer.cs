namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    partial class ManageFeatureViewSettingForm
    {
        private System.Windows.Forms.Button m_btnRemove;
        private System.Windows.Forms.Button m_btnEdit;
        private System.Windows.Forms.Button m_btnNew;
        private System.Windows.Forms.Button m_btnClose;
        private System.Windows.Forms.ListView m_lstSettings;
        private System.Windows.Forms.ColumnHeader m_settingName;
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
            if (disposing && this.components != null)
            {
                this.components.Dispose();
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
            this.m_btnRemove = new System.Windows.Forms.Button();
            this.m_btnEdit = new System.Windows.Forms.Button();
            this.m_btnNew = new System.Windows.Forms.Button();
            this.m_btnClose = new System.Windows.Forms.Button();
            this.m_lstSettings = new System.Windows.Forms.ListView();
            this.m_settingName = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnRemove.Location = new System.Drawing.Point(313, 70);
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Size = new System.Drawing.Size(75, 23);
            this.m_btnRemove.TabIndex = 1;
            this.m_btnRemove.Text = "Remove";
            this.m_btnRemove.UseVisualStyleBackColor = true;
            this.m_btnRemove.Click += new System.EventHandler(this.m_btnRemove_Click);
            // 
            // m_btnEdit
            // 
            this.m_btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnEdit.Location = new System.Drawing.Point(313, 41);
            this.m_btnEdit.Name = "m_btnEdit";
            this.m_btnEdit.Size = new System.Drawing.Size(75, 23);
            this.m_btnEdit.TabIndex = 1;
            this.m_btnEdit.Text = "Edit";
            this.m_btnEdit.UseVisualStyleBackColor = true;
            this.m_btnEdit.Click += new System.EventHandler(this.m_btnEdit_Click);
            // 
            // m_btnNew
            // 
            this.m_btnNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnNew.Location = new System.Drawing.Point(313, 12);
            this.m_btnNew.Name = "m_btnNew";
            this.m_btnNew.Size = new System.Drawing.Size(75, 23);
            this.m_btnNew.TabIndex = 1;
            this.m_btnNew.Text = "New";
            this.m_btnNew.UseVisualStyleBackColor = true;
            this.m_btnNew.Click += new System.EventHandler(this.m_btnNew_Click);
            // 
            // m_btnClose
            // 
            this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnClose.Location = new System.Drawing.Point(313, 99);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(75, 23);
            this.m_btnClose.TabIndex = 1;
            this.m_btnClose.Text = "Close";
            this.m_btnClose.UseVisualStyleBackColor = true;
            // 
            // m_lstSettings
            // 
            this.m_lstSettings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_settingName});
            this.m_lstSettings.FullRowSelect = true;
            this.m_lstSettings.GridLines = true;
            this.m_lstSettings.HideSelection = false;
            this.m_lstSettings.LabelEdit = true;
            this.m_lstSettings.Location = new System.Drawing.Point(13, 13);
            this.m_lstSettings.Name = "m_lstSettings";
            this.m_lstSettings.Size = new System.Drawing.Size(294, 331);
            this.m_lstSettings.TabIndex = 2;
            this.m_lstSettings.UseCompatibleStateImageBehavior = false;
            this.m_lstSettings.View = System.Windows.Forms.View.Details;
            this.m_lstSettings.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.OnAfterLabelEdit);
            // 
            // m_settingName
            // 
            this.m_settingName.Text = "Name";
            this.m_settingName.Width = 287;
            // 
            // ManageFeatureViewSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnClose;
            this.ClientSize = new System.Drawing.Size(400, 356);
            this.Controls.Add(this.m_lstSettings);
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_btnNew);
            this.Controls.Add(this.m_btnEdit);
            this.Controls.Add(this.m_btnRemove);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageFeatureViewSettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Settings";
            this.Load += new System.EventHandler(this.LoadForm);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
