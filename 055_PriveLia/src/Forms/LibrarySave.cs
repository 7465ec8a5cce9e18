/*
 * Lets the user store one tunnel profile in a library file under a chosen name. Setup supplies an
 * optional existing library path and the profile, and fills in the name box. The new and open
 * buttons choose the path through file dialogs, because the path box cannot be typed in. Saving
 * checks that a library is chosen and that the name is not yet in it. It then copies the profile
 * into a new library profile with the typed name, appends it and writes the whole library back to
 * the same file before closing.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PriveLia.Forms {

  /// <summary>
  /// This class is used to save profile libraries.
  /// </summary>
  public class LibrarySave : System.Windows.Forms.Form {
    /// <summary>
    /// Set only by Setup; buttonOK_Click copies from it when saving.
    /// </summary>
    private structure.IBaseInnerTunnelProfileWrapper m_Profile = null;

    private System.Windows.Forms.TextBox textBoxProfileName;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonNewLibrary;
    private System.Windows.Forms.Button buttonOpenLibrary;
    private System.Windows.Forms.Label labeLibraryFile;
    private System.Windows.Forms.Label labelProfileName;
    /// <summary>
    /// Disabled in InitializeComponent, so its text comes only from Setup or the new and open
    /// buttons; saving loads the library from this path and writes back to it.
    /// </summary>
    private System.Windows.Forms.TextBox textBoxLibraryFile;
    private System.Windows.Forms.Button buttonSave;
    private System.ComponentModel.Container components = null;


    #region Constructors, Destructors and Initialization
    /// <summary>
    /// Constructor.
    /// </summary>
    public LibrarySave() {

      // Set NovaPoint UI language
      string m_novaPointUIcultureName = Novapoint.Environment.Wrapper.NpEnviro.GetUICultureName();
      // An empty culture name leaves the thread's UI culture unchanged, and a name the runtime
      // rejects throws from the CultureInfo constructor and is swallowed, with the same result.
      // This runs before InitializeComponent because ApplyResources picks the localized resources
      // by the current UI culture.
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
    }

    /// <summary>
    /// Release resources.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if( components != null ) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Initialize form controls.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibrarySave));
      this.textBoxProfileName = new System.Windows.Forms.TextBox();
      this.buttonSave = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.textBoxLibraryFile = new System.Windows.Forms.TextBox();
      this.buttonNewLibrary = new System.Windows.Forms.Button();
      this.buttonOpenLibrary = new System.Windows.Forms.Button();
      this.labeLibraryFile = new System.Windows.Forms.Label();
      this.labelProfileName = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // textBoxProfileName
      // 
      resources.ApplyResources(this.textBoxProfileName, "textBoxProfileName");
      this.textBoxProfileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.textBoxProfileName.Location = new System.Drawing.Point(8, 88);
      this.textBoxProfileName.Name = "textBoxProfileName";
      this.textBoxProfileName.Size = new System.Drawing.Size(400, 20);
      this.textBoxProfileName.TabIndex = 0;
      // 
      // buttonSave
      // 
      resources.ApplyResources(this.buttonSave, "buttonSave");
      this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSave.Location = new System.Drawing.Point(256, 122);
      this.buttonSave.Name = "buttonSave";
      this.buttonSave.TabIndex = 28;      
      this.buttonSave.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));      
      this.buttonCancel.Location = new System.Drawing.Point(336, 122);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.TabIndex = 29;      
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // textBoxLibraryFile
      // 
      resources.ApplyResources(this.textBoxLibraryFile, "textBoxLibraryFile");
      this.textBoxLibraryFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.textBoxLibraryFile.Enabled = false;
      this.textBoxLibraryFile.Location = new System.Drawing.Point(8, 40);
      this.textBoxLibraryFile.Name = "textBoxLibraryFile";
      this.textBoxLibraryFile.Size = new System.Drawing.Size(400, 20);
      this.textBoxLibraryFile.TabIndex = 16;
      // 
      // buttonNewLibrary
      // 
      resources.ApplyResources(this.buttonNewLibrary, "buttonNewLibrary");
      this.buttonNewLibrary.Image = ((System.Drawing.Image)(resources.GetObject("buttonNewLibrary.Image")));
      this.buttonNewLibrary.Location = new System.Drawing.Point(352, 8);
      this.buttonNewLibrary.Name = "buttonNewLibrary";
      this.buttonNewLibrary.Size = new System.Drawing.Size(25, 23);
      this.buttonNewLibrary.TabIndex = 14;
      this.buttonNewLibrary.Click += new System.EventHandler(this.buttonNewLibrary_Click);
      // 
      // buttonOpenLibrary
      // 
      resources.ApplyResources(this.buttonOpenLibrary, "buttonOpenLibrary");
      this.buttonOpenLibrary.Image = ((System.Drawing.Image)(resources.GetObject("buttonOpenLibrary.Image")));
      this.buttonOpenLibrary.Location = new System.Drawing.Point(384, 8);
      this.buttonOpenLibrary.Name = "buttonOpenLibrary";
      this.buttonOpenLibrary.Size = new System.Drawing.Size(25, 23);
      this.buttonOpenLibrary.TabIndex = 15;
      this.buttonOpenLibrary.Click += new System.EventHandler(this.buttonOpenLibrary_Click);
      // 
      // labeLibraryFile
      // 
      resources.ApplyResources(this.labeLibraryFile, "labeLibraryFile");
      this.labeLibraryFile.Location = new System.Drawing.Point(8, 24);
      this.labeLibraryFile.Name = "labeLibraryFile";
      this.labeLibraryFile.Size = new System.Drawing.Size(100, 16);
      this.labeLibraryFile.TabIndex = 30;      
      // 
      // labelProfileName
      // 
      resources.ApplyResources(this.labelProfileName, "labelProfileName");
      this.labelProfileName.Location = new System.Drawing.Point(8, 72);
      this.labelProfileName.Name = "labelProfileName";
      this.labelProfileName.Size = new System.Drawing.Size(100, 16);
      this.labelProfileName.TabIndex = 31;      
      // 
      // LibrarySave
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(418, 152);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                   this.labelProfileName,
                                                                   this.labeLibraryFile,                                                                   
                                                                   this.buttonCancel,
                                                                   this.buttonSave,
                                                                   this.textBoxLibraryFile,
                                                                   this.buttonNewLibrary,
                                                                   this.buttonOpenLibrary,
                                                                   this.textBoxProfileName});
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "LibrarySave";
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);
    }
    #endregion

    #region Events
    /// <summary>
    /// Called when 'ok' button is pressed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonOK_Click( object sender, System.EventArgs e ) {

      // Check that the library file name is not an empty string
      if(  textBoxLibraryFile.Text == "" ) {
        MessageBox.Show( Properties.Resources.strNoLibraryFileIsSelected,
                         Properties.Resources.strPriveLia,
                         MessageBoxButtons.OK,
                         MessageBoxIcon.Error);
        return;
      }

      // Check that the name for the tunnel profile is unique in the library
      structure.ProfileLibrary cLib = new structure.ProfileLibrary(textBoxLibraryFile.Text);
      // The library is loaded from the chosen path; a non-null lookup for the typed name means
      // that name is taken, and the dialog stays open with nothing written.
      if (cLib.GetProfile(textBoxProfileName.Text) != null)
      {
        MessageBox.Show(Properties.Resources.strTheProfileNameIsNotUnique, Properties.Resources.strPriveLia, MessageBoxButtons.OK);
        return;
      }

      //
      // Save the tunnel profile into the selected library file
      //
      structure.ILibraryProfileWrapper profileInLibrary = structure.CStructureElementFactoryWrapper.GetInstance().CreateLibraryProfile("");
      // The copied name is overwritten on the next line, so a profile named "A" saved under "B" is
      // stored as "B".
      CopyProfileParameters( m_Profile, profileInLibrary );
      profileInLibrary.Name = textBoxProfileName.Text;
      cLib.AddProfile(profileInLibrary);
      cLib.WriteToFile(textBoxLibraryFile.Text);
      this.Close();
    }

    /// <summary>
    /// Called when 'cancel' button is pressed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonCancel_Click( object sender, System.EventArgs e ) {
      this.Close();
    }

    /// <summary>
    /// Called when 'new library' button is pressed. Creates a new library file.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonNewLibrary_Click( object sender, System.EventArgs e ) {
      System.IO.Stream myStream;
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      
      saveFileDialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
      saveFileDialog.FilterIndex = 1;
      saveFileDialog.RestoreDirectory = true;
      saveFileDialog.Title = "New library";            

      if(saveFileDialog.ShowDialog() == DialogResult.OK) {
        // SaveFileDialog.OpenFile creates the file or truncates an existing one; the stream is
        // closed at once, leaving an empty file at the chosen path.
        if( (myStream = saveFileDialog.OpenFile()) != null ) {
          string libraryFile = saveFileDialog.FileName;
          myStream.Close();
          // SetAttributes replaces all attributes with Archive alone, so a read-only or hidden
          // flag on an overwritten file is cleared.
          System.IO.File.SetAttributes( libraryFile, System.IO.FileAttributes.Archive );
          textBoxLibraryFile.Text = libraryFile;
        }
      }
    }

    /// <summary>
    /// Called when 'open library' button is pressed. Selects a library file.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonOpenLibrary_Click( object sender, System.EventArgs e ) {
      System.IO.Stream myStream;
      OpenFileDialog openFileDialog = new OpenFileDialog();
      
      openFileDialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
      openFileDialog.FilterIndex = 1;
      openFileDialog.RestoreDirectory = true;
      this.Invalidate();
      if(openFileDialog.ShowDialog() == DialogResult.OK) {
        // Opening and closing the file checks that it can be opened for reading, and only then is
        // the path taken.
        if( (myStream = openFileDialog.OpenFile()) != null) {
          myStream.Close();
          textBoxLibraryFile.Text = openFileDialog.FileName;
        }
      }
    }  
    #endregion

    #region Misc Functions

    /// <summary>
    /// Sets the default values of the form.
    /// </summary>
    public void Setup( string libraryFile,
                       structure.IBaseInnerTunnelProfileWrapper profile ) {
      // Only an existing file is accepted; otherwise the library box keeps its text, which is
      // empty on a new form.
      if( libraryFile!= null && System.IO.File.Exists(libraryFile) )
        textBoxLibraryFile.Text = libraryFile;
      
      // A null profile leaves m_Profile and the name box unchanged.
      if( profile != null ) {
        m_Profile = profile;
        textBoxProfileName.Text = m_Profile.Name;
      }
    }

    /// <summary>
    /// Returns the selected library file.
    /// </summary>
    /// <returns>The file path.</returns>
    public string GetLibraryFileName() {
      return( this.textBoxLibraryFile.Text );
    }

    /// <summary>
    /// Copies input profile to library profile
    /// </summary>
    /// <param name="fromInnerProfile">Inner profile</param>
    /// <param name="toLibraryProfile">Library profile</param>
    private void CopyProfileParameters( structure.IBaseInnerTunnelProfileWrapper fromInnerProfile, structure.ILibraryProfileWrapper toLibraryProfile ) {
      // Copies thirteen properties one by one, so a parameter added to the profile types is not
      // saved unless it is also copied here.
      toLibraryProfile.Name             = fromInnerProfile.Name;
      toLibraryProfile.ProfileType      = fromInnerProfile.ProfileType;
      toLibraryProfile.CurvedWalls      = fromInnerProfile.CurvedWalls;
      toLibraryProfile.FlatRoof         = fromInnerProfile.FlatRoof;
      toLibraryProfile.TransitionCurves = fromInnerProfile.TransitionCurves;
      toLibraryProfile.WallRadius       = fromInnerProfile.WallRadius;
      toLibraryProfile.ArcCenterHeight  = fromInnerProfile.ArcCenterHeight;
      toLibraryProfile.AngleAlpha       = fromInnerProfile.AngleAlpha;
      toLibraryProfile.RoadWidth        = fromInnerProfile.RoadWidth;
      toLibraryProfile.DeltaAlpha       = fromInnerProfile.DeltaAlpha;
      toLibraryProfile.RoofRadius       = fromInnerProfile.RoofRadius;
      toLibraryProfile.WallHeight       = fromInnerProfile.WallHeight;
      toLibraryProfile.TransitionRadius = fromInnerProfile.TransitionRadius;
    }
    #endregion
  }
}
