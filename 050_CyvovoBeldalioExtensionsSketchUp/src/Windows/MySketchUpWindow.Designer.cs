namespace Cyvovo.Beldalio.Extensions.SketchUp.Windows
{
  partial class MySketchUpWindow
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
      this.browserPanel = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // browserPanel
      // 
      this.browserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.browserPanel.Location = new System.Drawing.Point(0, 0);
      this.browserPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.browserPanel.Name = "browserPanel";
      this.browserPanel.Size = new System.Drawing.Size(899, 606);
      this.browserPanel.TabIndex = 0;
      // 
      // MySketchUpWindow
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.browserPanel);
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.Name = "MySketchUpWindow";
      this.Size = new System.Drawing.Size(899, 606);
      this.Load += new System.EventHandler(this.MySketchUpWindow_Load);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel browserPanel;
  }
}
