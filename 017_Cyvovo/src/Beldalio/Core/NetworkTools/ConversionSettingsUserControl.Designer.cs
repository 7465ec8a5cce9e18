using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
  partial class ConversionSettingsUserControl
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;
    private Label label1;
    private Label label2;
    private TextBox HorizontalChordHeight_textBox;
    private TextBox VerticalChordHeight_textBox;
    private CheckBox IncludeElevation_checkBox;
    private CheckBox HorizontalAlignment_checkBox;
    private CheckBox VerticalAlignment_checkBox;
    private Label label3;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cyvovo.Novapoint.Core.NetworkTools.ConversionSettingsUserControl));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.HorizontalChordHeight_textBox = new System.Windows.Forms.TextBox();
            this.VerticalChordHeight_textBox = new System.Windows.Forms.TextBox();
            this.IncludeElevation_checkBox = new System.Windows.Forms.CheckBox();
            this.HorizontalAlignment_checkBox = new System.Windows.Forms.CheckBox();
            this.VerticalAlignment_checkBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // HorizontalChordHeight_textBox
            // 
            resources.ApplyResources(this.HorizontalChordHeight_textBox, "HorizontalChordHeight_textBox");
            this.HorizontalChordHeight_textBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.HorizontalChordHeight_textBox.Name = "HorizontalChordHeight_textBox";
            this.HorizontalChordHeight_textBox.TextChanged += new System.EventHandler(this.HorizontalChordHeight_textBox_TextChanged);
            // 
            // VerticalChordHeight_textBox
            // 
            resources.ApplyResources(this.VerticalChordHeight_textBox, "VerticalChordHeight_textBox");
            this.VerticalChordHeight_textBox.Name = "VerticalChordHeight_textBox";
            this.VerticalChordHeight_textBox.TextChanged += new System.EventHandler(this.VerticalChordHeight_textBox_TextChanged);
            // 
            // IncludeElevation_checkBox
            // 
            resources.ApplyResources(this.IncludeElevation_checkBox, "IncludeElevation_checkBox");
            this.IncludeElevation_checkBox.Name = "IncludeElevation_checkBox";
            this.IncludeElevation_checkBox.UseVisualStyleBackColor = true;
            // 
            // HorizontalAlignment_checkBox
            // 
            resources.ApplyResources(this.HorizontalAlignment_checkBox, "HorizontalAlignment_checkBox");
            this.HorizontalAlignment_checkBox.Name = "HorizontalAlignment_checkBox";
            this.HorizontalAlignment_checkBox.UseVisualStyleBackColor = true;
            // 
            // VerticalAlignment_checkBox
            // 
            resources.ApplyResources(this.VerticalAlignment_checkBox, "VerticalAlignment_checkBox");
            this.VerticalAlignment_checkBox.Name = "VerticalAlignment_checkBox";
            this.VerticalAlignment_checkBox.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // ConversionSettingsUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.VerticalAlignment_checkBox);
            this.Controls.Add(this.HorizontalAlignment_checkBox);
            this.Controls.Add(this.IncludeElevation_checkBox);
            this.Controls.Add(this.VerticalChordHeight_textBox);
            this.Controls.Add(this.HorizontalChordHeight_textBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "ConversionSettingsUserControl";
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion
  }
}
