namespace PriveLia.RockSupport
{
    partial class QValueComment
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QValueComment));
            this.m_TxtComment = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_TxtComment
            // 
            resources.ApplyResources(this.m_TxtComment, "m_TxtComment");
            this.m_TxtComment.Name = "m_TxtComment";
            this.m_TxtComment.TextChanged += new System.EventHandler(this.m_TxtComment_TextChanged);
            // 
            // QValueComment
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_TxtComment);
            this.Name = "QValueComment";
            this.Resize += new System.EventHandler(this.QValueComment_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox m_TxtComment;
    }
}
