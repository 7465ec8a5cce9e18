using Cyvovo.Novapoint.Core.UI;
namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
    partial class StrekningNumberingDelstrekningControl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StrekningNumberingDelstrekningControl));
			this.m_chkOverrideExistingValue = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_txtFixValue = new System.Windows.Forms.TextBox();
			base.SuspendLayout();
			resources.ApplyResources(this.m_chkOverrideExistingValue, "m_chkOverrideExistingValue");
			this.m_chkOverrideExistingValue.Name = "m_chkOverrideExistingValue";
			this.m_chkOverrideExistingValue.UseVisualStyleBackColor = true;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			resources.ApplyResources(this.m_txtFixValue, "m_txtFixValue");
			this.m_txtFixValue.Name = "m_txtFixValue";
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.label2);
			base.Controls.Add(this.m_txtFixValue);
			base.Controls.Add(this.m_chkOverrideExistingValue);
			base.Name = "StrekningNumberingDelstrekningControl";
			base.Controls.SetChildIndex(this.m_chkOverrideExistingValue, 0);
			base.Controls.SetChildIndex(this.m_txtFixValue, 0);
			base.Controls.SetChildIndex(this.label2, 0);
			base.ResumeLayout(false);
			base.PerformLayout();
        }

        #endregion

		private System.Windows.Forms.CheckBox m_chkOverrideExistingValue;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox m_txtFixValue;

	}
}
