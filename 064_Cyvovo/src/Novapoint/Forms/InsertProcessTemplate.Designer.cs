namespace Cyvovo.Novapoint.Forms
{
   partial class InsertProcessTemplate
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose( bool disposing )
      {
         if ( disposing && ( components != null ) )
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertProcessTemplate));
         this.Templates = new System.Windows.Forms.ListBox();
         this.InsertButton = new System.Windows.Forms.Button();
         this.cancelButton = new System.Windows.Forms.Button();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.tableLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // Templates
         // 
         resources.ApplyResources(this.Templates, "Templates");
         this.tableLayoutPanel1.SetColumnSpan(this.Templates, 3);
         this.Templates.FormattingEnabled = true;
         this.Templates.Name = "Templates";
         this.Templates.DoubleClick += new System.EventHandler(this.Templates_DoubleClick);
         // 
         // InsertButton
         // 
         resources.ApplyResources(this.InsertButton, "InsertButton");
         this.InsertButton.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.InsertButton.Name = "InsertButton";
         this.InsertButton.UseVisualStyleBackColor = true;
         this.InsertButton.Click += new System.EventHandler(this.InsertButton_Click);
         // 
         // cancelButton
         // 
         resources.ApplyResources(this.cancelButton, "cancelButton");
         this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.cancelButton.Name = "cancelButton";
         this.cancelButton.UseVisualStyleBackColor = true;
         // 
         // tableLayoutPanel1
         // 
         resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
         this.tableLayoutPanel1.Controls.Add(this.InsertButton, 1, 1);
         this.tableLayoutPanel1.Controls.Add(this.Templates, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this.cancelButton, 2, 1);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         // 
         // InsertProcessTemplate
         // 
         this.AcceptButton = this.InsertButton;
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.cancelButton;
         this.Controls.Add(this.tableLayoutPanel1);
         this.HelpButton = true;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "InsertProcessTemplate";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.Load += new System.EventHandler(this.InsertProcessTemplate_Load);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.ResumeLayout(false);
      }

      private System.Windows.Forms.ListBox Templates;
      private System.Windows.Forms.Button InsertButton;
      private System.Windows.Forms.Button cancelButton;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
   }
}
