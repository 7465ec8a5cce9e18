namespace Cyvovo.Novapoint.Forms.OptionPanels
{
  using System.ComponentModel;
  using System.Windows.Forms;

  public partial class QuadriDcmGeneralOptionsPanel
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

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

    // ReSharper disable once RedundantNameQualifier
    private System.Windows.Forms.CheckBox EnableFeatureTypeSubscription;
    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(QuadriDcmGeneralOptionsPanel));
      this.EnableFeatureTypeSubscription = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // EnableFeatureTypeSubscription
      // 
      resources.ApplyResources(this.EnableFeatureTypeSubscription, "EnableFeatureTypeSubscription");
      this.EnableFeatureTypeSubscription.Checked = global::Cyvovo.Novapoint.Properties.Settings.Default.QuadriDcm_EnableFeatureTypeSubscription;
      this.EnableFeatureTypeSubscription.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Cyvovo.Novapoint.Properties.Settings.Default, "QuadriDcm_EnableFeatureTypeSubscription", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.EnableFeatureTypeSubscription.Name = "EnableFeatureTypeSubscription";
      this.EnableFeatureTypeSubscription.UseVisualStyleBackColor = true;
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.EnableFeatureTypeSubscription);
      this.Name = "QuadriDcmGeneralOptionsPanel";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
