/*
 * Shows a small fixed-size dialog with one label and an OK button that closes it with an OK
 * result. The constructor that takes a parent form first runs the default constructor, then keeps
 * the parent so the Move handler can refresh it while the box is dragged. Without a parent, moving
 * the box does nothing.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PriveLia.Forms {

  /// <summary>
  /// Summary description for PriveLiaMessageBox.
  /// </summary>
  public class PriveLiaMessageBox : System.Windows.Forms.Form {
    /// <summary>
    /// Null when the parameterless constructor is used.
    /// </summary>
    readonly private Form m_pParentForm;

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button m_btnOK;
    private System.ComponentModel.Container components = null;

    #region Constructors, Destructors and Initialization
    /// <summary>
    /// Constructor.
    /// </summary>
    public PriveLiaMessageBox() {

      // Set NovaPoint UI language
      string m_novaPointUIcultureName = Novapoint.Environment.Wrapper.NpEnviro.GetUICultureName();
      if( m_novaPointUIcultureName != "" ) {
        try {
          // A rejected culture name is swallowed, leaving the thread's UI culture as it was before
          // InitializeComponent applies the localized resources.
          System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo( m_novaPointUIcultureName );
        }
        catch( Exception ) { }
      }

      //
      // Initialize form controls
      //
      InitializeComponent();
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public PriveLiaMessageBox( Form pParent ) : this() {
      m_pParentForm = pParent;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Release resources.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if(components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Initialize form controls.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PriveLiaMessageBox));
      this.label1 = new System.Windows.Forms.Label();
      this.m_btnOK = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
      this.label1.Location = new System.Drawing.Point(9, 8);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(128, 23);
      this.label1.TabIndex = 0;
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // m_btnOK
      // 
      resources.ApplyResources(this.m_btnOK, "m_btnOK");
      this.m_btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_btnOK.Location = new System.Drawing.Point(32, 40);
      this.m_btnOK.Name = "m_btnOK";
      this.m_btnOK.Size = new System.Drawing.Size(83, 23);
      this.m_btnOK.TabIndex = 1;
      // 
      // PriveLiaMessageBox
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(146, 72);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                   this.m_btnOK,
                                                                   this.label1});
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(152, 104);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(152, 104);
      this.Name = "PriveLiaMessageBox";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Move += new System.EventHandler(this.PriveLiaMessageBox_Move);
      this.ResumeLayout(false);
    }
    #endregion

    #region Events
    /// <summary>
    /// Called when user move the form.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PriveLiaMessageBox_Move( object sender, EventArgs e ) {
      // Repaints the parent each time this box moves.
      if( m_pParentForm != null ) m_pParentForm.Refresh();
    }
    #endregion
  }
}
