using System.Drawing;

namespace Cyvovo.Novapoint.Core.UI
{
    partial class ShowHideControl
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.queryGrid1 = new QueryGrid();
            this.SuspendLayout();
            // 
            // queryGrid1
            // 
            this.queryGrid1.ActiveSetup = null;
            this.queryGrid1.AllowGroupCollapse = true;
            this.queryGrid1.CheckboxesGray = false;
            this.queryGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.queryGrid1.GroupHeadingClickBehavior = Divelements.SandGrid.GroupHeadingClickBehavior.ClickAnywhere;
            this.queryGrid1.Location = new System.Drawing.Point(0, 0);
            this.queryGrid1.Name = "queryGrid1";
            this.queryGrid1.ParentRowDoubleClick = Divelements.SandGrid.ParentRowDoubleClickBehavior.ToggleExpand;
            this.queryGrid1.Size = new System.Drawing.Size(402, 481);
            this.queryGrid1.TabIndex = 0;
            // 
            // ShowHideControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.queryGrid1);
            this.Name = "ShowHideControl";
            this.Size = new System.Drawing.Size(402, 481);
            this.ResumeLayout(false);

        }

        #endregion
        private QueryGrid queryGrid1;
    }
}
