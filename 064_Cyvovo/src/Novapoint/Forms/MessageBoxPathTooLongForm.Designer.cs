namespace Cyvovo.Novapoint.Forms
{
    partial class MessageBoxPathTooLongForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBoxPathTooLongForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_Title = new System.Windows.Forms.Label();
            this.richTextBoxWarningMessage = new System.Windows.Forms.RichTextBox();
            this.pictureBoxWarnIcon = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_ShowOptionsButton = new System.Windows.Forms.Button();
            this.checkBoxToggleWarningMessageBox = new System.Windows.Forms.CheckBox();
            this.m_CloseButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarnIcon)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.m_Title);
            this.panel1.Controls.Add(this.richTextBoxWarningMessage);
            this.panel1.Controls.Add(this.pictureBoxWarnIcon);
            this.panel1.Name = "panel1";
            // 
            // m_Title
            // 
            resources.ApplyResources(this.m_Title, "m_Title");
            this.m_Title.Name = "m_Title";
            // 
            // richTextBoxWarningMessage
            // 
            this.richTextBoxWarningMessage.BackColor = System.Drawing.Color.White;
            this.richTextBoxWarningMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxWarningMessage.CausesValidation = false;
            this.richTextBoxWarningMessage.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this.richTextBoxWarningMessage, "richTextBoxWarningMessage");
            this.richTextBoxWarningMessage.Name = "richTextBoxWarningMessage";
            this.richTextBoxWarningMessage.ReadOnly = true;
            // 
            // pictureBoxWarnIcon
            // 
            this.pictureBoxWarnIcon.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBoxWarnIcon, "pictureBoxWarnIcon");
            this.pictureBoxWarnIcon.Name = "pictureBoxWarnIcon";
            this.pictureBoxWarnIcon.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_ShowOptionsButton);
            this.panel2.Controls.Add(this.checkBoxToggleWarningMessageBox);
            this.panel2.Controls.Add(this.m_CloseButton);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // m_ShowOptionsButton
            // 
            resources.ApplyResources(this.m_ShowOptionsButton, "m_ShowOptionsButton");
            this.m_ShowOptionsButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.m_ShowOptionsButton.Name = "m_ShowOptionsButton";
            this.m_ShowOptionsButton.UseVisualStyleBackColor = true;
            // 
            // checkBoxToggleWarningMessageBox
            // 
            resources.ApplyResources(this.checkBoxToggleWarningMessageBox, "checkBoxToggleWarningMessageBox");
            this.checkBoxToggleWarningMessageBox.Name = "checkBoxToggleWarningMessageBox";
            this.checkBoxToggleWarningMessageBox.UseVisualStyleBackColor = true;
            // 
            // m_CloseButton
            // 
            resources.ApplyResources(this.m_CloseButton, "m_CloseButton");
            this.m_CloseButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_CloseButton.Name = "m_CloseButton";
            this.m_CloseButton.UseVisualStyleBackColor = true;
            // 
            // MessageBoxPathTooLongForm
            // 
            this.AcceptButton = this.m_ShowOptionsButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.m_CloseButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxPathTooLongForm";
            this.ShowIcon = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarnIcon)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBoxWarnIcon;
        private System.Windows.Forms.RichTextBox richTextBoxWarningMessage;
        private System.Windows.Forms.CheckBox checkBoxToggleWarningMessageBox;
        private System.Windows.Forms.Button m_CloseButton;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label m_Title;
        private System.Windows.Forms.Button m_ShowOptionsButton;
    }
}
