/*
 * Edits a tunnel library profile in place: its name, its type and its parameters. The constructor
 * loads the profile into the type combo, the image, the parametric editor and the name box while
 * FormInitializing is set, so the type handler ignores those updates. After that, a type change is
 * written straight to the profile and reloads the editor and image, and a parameter change redraws
 * the image. The name is written only when OK passes GetDialogData. A type change stays on the
 * profile even if the dialog is cancelled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using PriveLiaClassLibrary.Controls;


namespace PriveLia.Forms {

  /// <summary>
  /// Summary description for NewParam.
  /// </summary>
  public class NewParam : System.Windows.Forms.Form {
    
    #region Private Variables
    /// <summary>
    /// True only while the constructor loads the controls; the type-change handler returns at once
    /// while it is set.
    /// </summary>
    private bool                     m_bFormInitializing = false;
    /// <summary>
    /// Set by the parametric and type-change handlers and not cleared anywhere in this class.
    /// </summary>
    private bool                     m_bProfileChanged   = false;
    private structure.ILibraryProfileWrapper m_Profile           = null;
    /// <summary>
    /// Names already taken, searched with IndexOf for the typed name; null skips the uniqueness
    /// check.
    /// </summary>
    private System.Collections.ArrayList     m_ListNamesInUse    = null;
    private bool                     FormInitializing {
      get       { return m_bFormInitializing; }
      set { m_bFormInitializing = value; }
    }
    private bool                     HasProfileChanged {
      get       { return m_bProfileChanged; }
      set { m_bProfileChanged = value; }
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// The same object passed to the constructor, so the caller sees the edits made on it.
    /// </summary>
    public structure.ILibraryProfileWrapper Profile
    {
      get { return m_Profile; }
    }
    #endregion

    private System.Windows.Forms.TextBox textBoxProfileName;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.GroupBox groupBoxProfile;
    private System.Windows.Forms.GroupBox groupBoxType;
    private System.Windows.Forms.Button buttonHelp;
    private System.Windows.Forms.Panel m_PanelParameters;
    private PriveLiaClassLibrary.Controls.ProfileImage m_ctrlProfileImage;
    private PriveLiaClassLibrary.Controls.ParametricProfile m_ctrlParametricProfile;
    private PriveLiaClassLibrary.Controls.ComboProfileType m_ctrlProfileType;

    private System.ComponentModel.Container components = null;

    #region Constructors, Destructors and Initialization
    /// <summary>
    /// Constructor.
    /// </summary>
    public NewParam( structure.ILibraryProfileWrapper profile, System.Collections.ArrayList listNamesInUse ) {
 
      // Set NovaPoint UI language
      string m_novaPointUIcultureName = Novapoint.Environment.Wrapper.NpEnviro.GetUICultureName();
      if( m_novaPointUIcultureName != "" ) {
        try {
          System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo( m_novaPointUIcultureName );
        }
        catch( Exception ) { }
      }

      //
      // Initialize form controls
      //
      InitializeComponent();

      m_ctrlParametricProfile.OnParametricProfileChanged += new ParametricProfile.ParametricProfileChangedDelegate(m_ctrlParametricProfile_OnParametricProfileChanged);

      FormInitializing = true;
      m_ListNamesInUse = listNamesInUse;

      //
      // Store paramenters
      //
      m_Profile = profile;

      // Set combo box
      m_ctrlProfileType.SetSelectedProfileType( m_Profile.ProfileType );
      // Subscribed after the initial selection is set, so that selection is not routed through the
      // handler.
      m_ctrlProfileType.OnSelectedProfileTypeChanged += new ComboProfileType.SelectedProfileTypeDelegate( m_ctrlProfileType_OnSelectedProfileTypeChanged );                                                                                  
      m_ctrlProfileType.AddFromLibrarProfileTypeOption = false;

      m_ctrlProfileImage.SetTunnelProfileImage( m_Profile.ProfileType );

      // Show parameters
      m_ctrlParametricProfile.EditableStandardProfiles = true;
      // The as cast hands the editor null if the profile does not implement
      // IAbstractProfileWrapper.
      m_ctrlParametricProfile.Profile                  = m_Profile as structure.IAbstractProfileWrapper;

      // set profile name
      textBoxProfileName.Text = m_Profile.Name;

      FormInitializing = false;
    }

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewParam));
      this.textBoxProfileName = new System.Windows.Forms.TextBox();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.groupBoxProfile = new System.Windows.Forms.GroupBox();
      this.groupBoxType = new System.Windows.Forms.GroupBox();
      this.buttonHelp = new System.Windows.Forms.Button();
      this.m_PanelParameters = new System.Windows.Forms.Panel();
      this.m_ctrlParametricProfile = new PriveLiaClassLibrary.Controls.ParametricProfile();
      this.m_ctrlProfileImage = new PriveLiaClassLibrary.Controls.ProfileImage();
      this.m_ctrlProfileType = new PriveLiaClassLibrary.Controls.ComboProfileType();
      this.groupBoxProfile.SuspendLayout();
      this.groupBoxType.SuspendLayout();
      this.m_PanelParameters.SuspendLayout();
      this.SuspendLayout();
      resources.ApplyResources(this.textBoxProfileName, "textBoxProfileName");
      this.textBoxProfileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxProfileName.Location = new System.Drawing.Point(8, 24);
      this.textBoxProfileName.Name = "textBoxProfileName";
      this.textBoxProfileName.Size = new System.Drawing.Size(336, 20);
      this.textBoxProfileName.TabIndex = 1;
      // 
      // buttonCancel
      // 
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(544, 344);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(60, 23);
      this.buttonCancel.TabIndex = 6;
      // 
      // buttonOK
      // 
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Location = new System.Drawing.Point(472, 344);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(60, 23);
      this.buttonOK.TabIndex = 5;      
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // groupBoxProfile
      // 
      resources.ApplyResources(this.groupBoxProfile, "groupBoxProfile");
      this.groupBoxProfile.Controls.Add(this.textBoxProfileName);
      this.groupBoxProfile.Location = new System.Drawing.Point(8, 8);
      this.groupBoxProfile.Name = "groupBoxProfile";
      this.groupBoxProfile.Size = new System.Drawing.Size(352, 56);
      this.groupBoxProfile.TabIndex = 0;
      this.groupBoxProfile.TabStop = false;
      // 
      // groupBoxType
      // 
      resources.ApplyResources(this.groupBoxType, "groupBoxType");
      this.groupBoxType.Controls.Add(this.m_ctrlProfileType);
      this.groupBoxType.Location = new System.Drawing.Point(368, 8);
      this.groupBoxType.Name = "groupBoxType";
      this.groupBoxType.Size = new System.Drawing.Size(312, 56);
      this.groupBoxType.TabIndex = 3;
      this.groupBoxType.TabStop = false;
      // 
      // buttonHelp
      // 
      resources.ApplyResources(this.buttonHelp, "buttonHelp");
      this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonHelp.Location = new System.Drawing.Point(616, 344);
      this.buttonHelp.Name = "buttonHelp";
      this.buttonHelp.Size = new System.Drawing.Size(60, 23);
      this.buttonHelp.TabIndex = 7;      
      this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
      // 
      // m_PanelParameters
      // 
      resources.ApplyResources(this.m_PanelParameters, "m_PanelParameters");
      this.m_PanelParameters.Controls.Add(this.m_ctrlParametricProfile);
      this.m_PanelParameters.Location = new System.Drawing.Point(8, 72);
      this.m_PanelParameters.Name = "m_PanelParameters";
      this.m_PanelParameters.Size = new System.Drawing.Size(360, 264);
      this.m_PanelParameters.TabIndex = 2;
      // 
      // m_ctrlParametricProfile
      // 
      resources.ApplyResources(this.m_ctrlParametricProfile, "m_ctrlParametricProfile");
      this.m_ctrlParametricProfile.Location = new System.Drawing.Point(8, 0);
      this.m_ctrlParametricProfile.Name = "m_ctrlParametricProfile";
      this.m_ctrlParametricProfile.Profile = null;
      this.m_ctrlParametricProfile.Size = new System.Drawing.Size(352, 264);
      this.m_ctrlParametricProfile.TabIndex = 0;      
      // 
      // m_ctrlProfileImage
      // 
      resources.ApplyResources(this.m_ctrlProfileImage, "m_ctrlProfileImage");
      this.m_ctrlProfileImage.Location = new System.Drawing.Point(368, 76);
      this.m_ctrlProfileImage.Name = "m_ctrlProfileImage";
      this.m_ctrlProfileImage.Size = new System.Drawing.Size(312, 256);
      this.m_ctrlProfileImage.TabIndex = 4;
      this.m_ctrlProfileImage.TabStop = false;      
      // 
      // m_ctrlProfileType
      // 
      resources.ApplyResources(this.m_ctrlProfileType, "m_ctrlProfileType");
      this.m_ctrlProfileType.Location = new System.Drawing.Point(8, 24);
      this.m_ctrlProfileType.Name = "m_ctrlProfileType";
      this.m_ctrlProfileType.Size = new System.Drawing.Size(296, 24);
      this.m_ctrlProfileType.TabIndex = 0;     
      // 
      // NewParam
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(690, 376);
      this.Controls.Add(this.m_ctrlProfileImage);
      this.Controls.Add(this.m_PanelParameters);
      this.Controls.Add(this.buttonHelp);
      this.Controls.Add(this.groupBoxType);
      this.Controls.Add(this.groupBoxProfile);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(648, 380);
      this.Name = "NewParam";
      this.groupBoxProfile.ResumeLayout(false);
      this.groupBoxType.ResumeLayout(false);
      this.m_PanelParameters.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

    #region Events
    /// <summary>
    /// Called when user change the parametric profile.
    /// </summary>
    /// <param name="args"></param>
    private void m_ctrlParametricProfile_OnParametricProfileChanged( ParametricProfile.ParametricProfileArgs args )
    {
      m_bProfileChanged = true;
      // The image is redrawn from the profile object's current values on each parameter change.
      m_ctrlProfileImage.SetParametricProfileImage( m_Profile as structure.IAbstractProfileWrapper );
    }

    /// <summary>
    /// Called when user select other tunnel profile.
    /// </summary>
    /// <param name="eNewType"></param>
    /// <param name="sProperName"></param>
    private void m_ctrlProfileType_OnSelectedProfileTypeChanged( structure.ProfileTypeDefs.ProfileTypes_e eNewType, string sProperName ) {
      if( FormInitializing ) return;

      // Switch the profile to the new type if it differs
      if( m_Profile.ProfileType != eNewType ) {
        // The type is set before the editor and image are refreshed, since both read it from the
        // profile; choosing the type already in effect changes nothing.
        m_Profile.ProfileType = eNewType;
        m_ctrlParametricProfile.Profile = m_Profile as structure.IAbstractProfileWrapper;
        m_ctrlProfileImage.SetTunnelProfileImage( m_Profile.ProfileType );
        m_bProfileChanged = true;
      }
    }

    /// <summary>
    /// Called when the 'ok' button has been pressed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonOK_Click( object sender, System.EventArgs e ) {
      // The OK button's DialogResult closes the dialog with OK; assigning None here when
      // validation fails overrides that and keeps the dialog open.
      DialogResult = GetDialogData();
    }


    /// <summary>
    /// Called when the 'help' button is pressed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonHelp_Click( object sender, System.EventArgs e ) {
      Novapoint.Environment.Wrapper.NpEnviro.WikiHelp( 150106 );
    }

    /// <summary>
    /// Get the dialog box parameters.
    /// </summary>
    /// <returns></returns>
    private System.Windows.Forms.DialogResult GetDialogData() {
      // An empty name shows an error and returns None, keeping the dialog open.
      if( textBoxProfileName.Text == "" ) {
        MessageBox.Show( Properties.Resources.strEnterAProfileName,
                         Properties.Resources.strPriveLia,
                         MessageBoxButtons.OK, MessageBoxIcon.Hand );
        return( DialogResult.None );
      }
      else {
        if( m_ListNamesInUse != null ) {
          int nIndex = m_ListNamesInUse.IndexOf( textBoxProfileName.Text );
          // A name found in the list is rejected unless it is the profile's own current name. For
          // example, with the list {"A","B"} and a profile named "A", typing "A" is accepted and
          // typing "B" is rejected.
          if(  nIndex >= 0 && textBoxProfileName.Text != m_Profile.Name ) {
            MessageBox.Show( Properties.Resources.strEnterAUniqueProfileName,
                             Properties.Resources.strEnterAUniqueProfileName ,
                             MessageBoxButtons.OK, MessageBoxIcon.Hand );
            return( DialogResult.None );
          }
        }
        // The name is written to the profile only after both checks pass.
        m_Profile.Name = textBoxProfileName.Text; 
        return( DialogResult.OK );
      }
    }  
    #endregion
  }
}
