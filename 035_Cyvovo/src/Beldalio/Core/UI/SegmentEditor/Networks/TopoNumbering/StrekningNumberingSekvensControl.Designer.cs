namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
    partial class StrekningNumberingSekvensControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.m_radRenumberByExisting = new System.Windows.Forms.RadioButton();
			this.m_radOverrideExisting = new System.Windows.Forms.RadioButton();
			base.SuspendLayout();
			this.m_radRenumberByExisting.AutoSize = true;
			this.m_radRenumberByExisting.Location = new System.Drawing.Point(184, 420);
			this.m_radRenumberByExisting.Name = "m_radRenumberByExisting";
			this.m_radRenumberByExisting.Size = new System.Drawing.Size(196, 17);
			this.m_radRenumberByExisting.TabIndex = 58;
			this.m_radRenumberByExisting.TabStop = true;
			this.m_radRenumberByExisting.Text = "Renumbering base on existing value";
			this.m_radRenumberByExisting.UseVisualStyleBackColor = true;
			this.m_radOverrideExisting.AutoSize = true;
			this.m_radOverrideExisting.Location = new System.Drawing.Point(184, 397);
			this.m_radOverrideExisting.Name = "m_radOverrideExisting";
			this.m_radOverrideExisting.Size = new System.Drawing.Size(132, 17);
			this.m_radOverrideExisting.TabIndex = 59;
			this.m_radOverrideExisting.TabStop = true;
			this.m_radOverrideExisting.Text = "Override existing value";
			this.m_radOverrideExisting.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.m_radRenumberByExisting);
			base.Controls.Add(this.m_radOverrideExisting);
			base.Name = "StrekningNumberingSekvensControl";
			base.Controls.SetChildIndex(this.m_radOverrideExisting, 0);
			base.Controls.SetChildIndex(this.m_radRenumberByExisting, 0);
			base.ResumeLayout(false);
			base.PerformLayout();
        }

        #endregion
		private System.Windows.Forms.RadioButton m_radRenumberByExisting;
		private System.Windows.Forms.RadioButton m_radOverrideExisting;
	}
}
