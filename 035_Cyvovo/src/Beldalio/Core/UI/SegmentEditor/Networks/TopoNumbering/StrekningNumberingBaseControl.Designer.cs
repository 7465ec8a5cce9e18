using Cyvovo.Novapoint.Core.UI;
namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
    partial class StrekningNumberingBaseControl
    {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StrekningNumberingBaseControl));
			this.m_vegsystemTitle = new System.Windows.Forms.Panel();
			this.label14 = new System.Windows.Forms.Label();
			this.m_strekningTitle = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.m_lblIfLable = new System.Windows.Forms.Label();
			this.m_txtVisitIfVal = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.m_txtStartVal = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.m_txtStep = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.m_vegsystemTitle.SuspendLayout();
			this.m_strekningTitle.SuspendLayout();
			base.SuspendLayout();

			resources.ApplyResources(this.m_vegsystemTitle, "m_vegsystemTitle");
			this.m_vegsystemTitle.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.m_vegsystemTitle.Controls.Add(this.label14);
			this.m_vegsystemTitle.Name = "m_vegsystemTitle";
			resources.ApplyResources(this.label14, "label14");
			this.label14.BackColor = System.Drawing.Color.Transparent;
			this.label14.Name = "label14";

			resources.ApplyResources(this.m_strekningTitle, "m_strekningTitle");
			this.m_strekningTitle.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.m_strekningTitle.Controls.Add(this.label1);
			this.m_strekningTitle.Name = "m_strekningTitle";
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Name = "label1";

			resources.ApplyResources(this.m_lblIfLable, "m_lblIfLable");
			this.m_lblIfLable.BackColor = System.Drawing.Color.Transparent;
			this.m_lblIfLable.Name = "m_lblIfLable";
			resources.ApplyResources(this.m_txtVisitIfVal, "m_txtVisitIfVal");
			this.m_txtVisitIfVal.Name = "m_txtVisitIfVal";
			resources.ApplyResources(this.label3, "label3");
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Name = "label3";
			resources.ApplyResources(this.m_txtStartVal, "m_txtStartVal");
			this.m_txtStartVal.Name = "m_txtStartVal";
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			resources.ApplyResources(this.m_txtStep, "m_txtStep");
			this.m_txtStep.Name = "m_txtStep";
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			base.Controls.Add(this.label5);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.m_txtStep);
			base.Controls.Add(this.m_txtStartVal);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.m_txtVisitIfVal);
			base.Controls.Add(this.m_lblIfLable);
			base.Controls.Add(this.m_strekningTitle);
			base.Controls.Add(this.m_vegsystemTitle);
			base.Name = "StrekningNumberingBaseControl";
			this.m_vegsystemTitle.ResumeLayout(false);
			this.m_vegsystemTitle.PerformLayout();
			this.m_strekningTitle.ResumeLayout(false);
			this.m_strekningTitle.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Panel m_vegsystemTitle;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Panel m_strekningTitle;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label m_lblIfLable;
		private System.Windows.Forms.TextBox m_txtVisitIfVal;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox m_txtStartVal;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox m_txtStep;
		private System.Windows.Forms.Label label5;

    }
}
