namespace Cyvovo.Novapoint.Core.UI
{
    partial class BackgroundReceiveOptionsPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackgroundReceiveOptionsPanel));
            this.EnableBackgroundReceive = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelExplanation = new System.Windows.Forms.Label();
            this.textBoxIntervalMinutes = new System.Windows.Forms.TextBox();
            this.labelTextBoxLeadText = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // EnableBackgroundReceive
            // 
            resources.ApplyResources(this.EnableBackgroundReceive, "EnableBackgroundReceive");
            this.EnableBackgroundReceive.Name = "EnableBackgroundReceive";
            this.EnableBackgroundReceive.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelExplanation, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.EnableBackgroundReceive, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxIntervalMinutes, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelTextBoxLeadText, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelExplanation
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.labelExplanation, 2);
            resources.ApplyResources(this.labelExplanation, "labelExplanation");
            this.labelExplanation.Name = "labelExplanation";
            // 
            // textBoxIntervalMinutes
            // 
            resources.ApplyResources(this.textBoxIntervalMinutes, "textBoxIntervalMinutes");
            this.textBoxIntervalMinutes.Name = "textBoxIntervalMinutes";
            this.textBoxIntervalMinutes.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxIntervalMinutes_Validating);
            // 
            // labelTextBoxLeadText
            // 
            resources.ApplyResources(this.labelTextBoxLeadText, "labelTextBoxLeadText");
            this.labelTextBoxLeadText.Name = "labelTextBoxLeadText";
            // 
            // BackgroundReceiveOptionsPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "BackgroundReceiveOptionsPanel";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.CheckBox EnableBackgroundReceive;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox textBoxIntervalMinutes;
        private System.Windows.Forms.Label labelTextBoxLeadText;
        private System.Windows.Forms.Label labelExplanation;
    }
}
