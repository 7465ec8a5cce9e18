/*
 * Provides a dialog that creates or opens XML profile library files, lists their profiles, lets
 * the user add, edit or delete parametric profiles, and previews the selected one as a tunnel
 * cross section. The constructor builds a private reference line with one inner tunnel profile.
 * Choosing a library profile copies its parameters into that inner profile and redraws the preview
 * through a drawing strategy. A shared flag keeps the file combo's change handler from reopening a
 * library while the New and Open buttons change the selection themselves. A second flag tracks
 * unsaved edits so the user is asked to save before switching files, creating a library or
 * closing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PriveLiaClassLibrary.Controls;
using PriveLiaClassLibrary.Source;
using PriveLia.Properties;
using Novapoint.Environment.Wrapper;
using structure;
using ProfileTypeDefs = structure.ProfileTypeDefs;


namespace PriveLia.Forms
{
    /// <summary>
    /// Summary description for Library.
    /// </summary>
    public class PrifileLibraryForm : Form
    {
		/// <summary>
		/// Set true while the New and Open library handlers run, so
		/// comboBoxLibraryFiles_SelectedIndexChanged only updates the tooltip and returns when
		/// those handlers change the combo selection.
		/// </summary>
		private bool m_bOpeningLibraryFile=false;
		/// <summary>
		/// Set by the new, edit and delete profile handlers; only a Yes answer in
		/// SaveCurrentLibrary clears it, so after a No the prompt comes back at the next file
		/// switch, new library or close.
		/// </summary>
		private bool m_bLibraryChanged = false;
		/// <summary>
		/// Read in Library_Load to switch between an editing layout and an OK/Cancel selection
		/// layout, and in buttonClose_Click to skip writing the library.
		/// </summary>
		public bool m_bSelectMode = false;
		/// <summary>
		/// True only when the constructor got no reference line; DrawInnerTunnelProfile then shows
		/// the dummy road label instead of the chainage labels.
		/// </summary>
		private bool m_bAddedDummy=false;
		/// <summary>
		/// The one inner tunnel profile attached to MyRefLine; each displayed library profile has
		/// its parameters copied into it before drawing.
		/// </summary>
		private IBaseInnerTunnelProfileWrapper m_localInnerTunnelProfile;
		private RefLine m_LocalRefLine=null;
        /// <summary>
        /// Chainage at which the profile is built and drawn, and the value shown in
        /// labelChanageValue.
        /// </summary>
        private double m_dChainageNo;
        /// <summary>
        /// Stays null until a library file is created or opened; every handler that adds, edits,
        /// deletes or saves works on it.
        /// </summary>
        private ProfileLibrary m_ProfileLibrary;
		/// <summary>
		/// Names returned by GetProfilesInLibrary, refreshed on every list fill and passed to the
		/// NewParam dialog.
		/// </summary>
		private ArrayList m_alProfileNames;
		/// <summary>
		/// Profile currently previewed; when null, DrawInnerTunnelProfile installs a null drawing
		/// strategy.
		/// </summary>
		private ILibraryProfileWrapper m_currentProfile;
		/// <summary>
		/// Preview control built in the constructor and placed over the hidden panelCrossSection.
		/// </summary>
		private TunnelCrossSection m_TunnelCrossSection;

		private System.Windows.Forms.GroupBox groupBoxFile;
		private System.Windows.Forms.Button buttonNewLibrary;
		private System.Windows.Forms.Button buttonOpenLibrary;
		private System.Windows.Forms.ComboBox comboBoxLibraryFiles;
		private System.Windows.Forms.GroupBox groupBoxProfiles;
		private System.Windows.Forms.Button buttonNewProfile;
		private System.Windows.Forms.Button buttonDeleteProfile;
		private System.Windows.Forms.Button buttonEditProfile;
		private System.Windows.Forms.Panel panelCrossSection;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.NumericUpDown numericUpDownWidth;
		private System.Windows.Forms.ListBox listBoxProfileType;
		private System.Windows.Forms.ListBox listboxLibraryProfiles;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labelSelect;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.TextBox textBoxChainage;
		private System.Windows.Forms.Label labelChainage;
		private System.Windows.Forms.Label labelChanageValue;
		private System.Windows.Forms.Label labelDummyRoad;
		/// <summary>
		/// Shows the full path of the selected library file, which may not fit in the combo.
		/// </summary>
		private System.Windows.Forms.ToolTip m_toolTipLibraryFile;
		private System.ComponentModel.IContainer components;

		#region Properties

		/// <summary>
		/// Tunnel cross section drawing area
		/// </summary>
		private TunnelCrossSection TunnelCrossSection  
		{
			get { return m_TunnelCrossSection; }
			set { m_TunnelCrossSection =value ;}
		}

		public bool SelectMode
		{
			set{m_bSelectMode=value;}
			get{return m_bSelectMode;}
		}

        private double Chainage
  		{
   			get { return m_dChainageNo;}
   			set { m_dChainageNo=value;}
  		}	 

		//Returns the ComboBox Text
		/// <summary>
		/// Gets or sets the current library file.
		/// </summary>
		/// <value>The current library file.</value>
		public string CurrentLibraryFile  
		{
			// The getter returns the combo text. The setter selects the matching entry, or clears
			// the selection when the name is absent, because IndexOf then returns -1.
			get {return comboBoxLibraryFiles.Text;}
			set {comboBoxLibraryFiles.SelectedIndex=comboBoxLibraryFiles.Items.IndexOf(value) ;}
		}
  		public IBaseInnerTunnelProfileWrapper MyInnerTunnelProfile
  		{
   			get { return m_localInnerTunnelProfile;}
   			set { m_localInnerTunnelProfile=value;}
  		}

		///<summary>
		///Sets the global reference line. 
		///Gets the global reference line.
		///</summary>
		///<remarks> Only the class structure may use SetRefLine.
		/// Only the profile manager may do get operations to refline
		///</remarks>
		///
		public RefLine MyRefLine
		{
			get { return m_LocalRefLine; }
			set { m_LocalRefLine=value; }
		}


		#endregion

		/// <summary>
		/// The order matters: the UI culture is set first, then the reference line and inner
		/// profile are built, then the controls are created, and finally the file combo is filled.
		/// </summary>
		public PrifileLibraryForm(Form parent, RefLine inputRefLine, double dChainage)
		{
			// The culture is applied before InitializeComponent so that ApplyResources loads the
			// resources for that culture. A name that CultureInfo rejects leaves the thread
			// culture as it was.
			string strMyLanguage = NpEnviro.GetUICultureName();

			if(strMyLanguage != "")
			{
				try
				{
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(strMyLanguage);
				}
				catch (Exception exp)
				{
					if(exp.Message!=null && exp.Message.Length<0) return;
				}
			}

			// Receives a nonzero code from BuildInnerTunnelProfile when building the profile runs
			// into a problem.
			int iWarning=0;
			
			Owner=parent;
			Chainage=dChainage;

			// A new reference line is used, so only the number, chainage range and road geometry
			// path of inputRefLine are copied onto it.
			MyRefLine=new RefLine() ;
			MyRefLine.SetName ("LibraryRefLine") ;
			MyRefLine.FreeUnmanagedResources();

			// With no input line, a range from 0 to 1000 and a dummy road profile give the inner
			// profile something to be built against.
			if (inputRefLine==null)
			{
				MyRefLine.SetFromChainage(0);
				MyRefLine.SetToChainage(1000);
			
				//Add dummy road profile
				MyRefLine.AddDummyRoadProfile();
				m_bAddedDummy=true;
			}
			else
			{
				MyRefLine.SetRefLineNo(inputRefLine.GetRefLineNo());
				MyRefLine.SetFromChainage (inputRefLine.GetFromChainage ());
				MyRefLine.SetToChainage (inputRefLine.GetToChainage ());
				MyRefLine.SetPathToRoadGeom (inputRefLine.GetPathToRoadGeom ());
			}

			// The inner profile covers the reference line's whole chainage range; it is registered
			// on the line and then built at dChainage.
			this.MyInnerTunnelProfile =CStructureElementFactoryWrapper.GetInstance().CreateInnerTunnelProfile ("",MyRefLine.GetFromChainage() ,MyRefLine.GetToChainage()) ;

			this.MyInnerTunnelProfile.ProfileType=ProfileTypeDefs.ProfileTypes_e.InnerTunnel ;
			MyRefLine.AddInnerTunnelProfile(MyInnerTunnelProfile);
			MyRefLine.BuildInnerTunnelProfile(dChainage,ref iWarning);

			// A build problem is only reported; the dialog still opens.
			if(iWarning!=0)
				TunnelProfileGeometry.ReportProfileCreationProblem(iWarning);


			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			//Makes an empty Cross section window
			//
			m_TunnelCrossSection=new TunnelCrossSection(this);
			// panelCrossSection stays invisible and serves only as a placeholder; the preview
			// takes its bounds here, and Library_Resize later keeps its right and bottom edges on
			// the panel's edges.
			m_TunnelCrossSection .Location =panelCrossSection.Location ;
			m_TunnelCrossSection .Size =panelCrossSection.Size ;

			m_TunnelCrossSection.IsUsageProfileLibrary =true;
			// The preview shares the panel's parent, so the panel's Location is valid in the same
			// coordinates.
			this.groupBoxProfiles.Controls.AddRange(new Control [] {this.m_TunnelCrossSection});
			
			comboBoxLibraryFiles.Items.AddRange(ProfileLibrary.GetMostRecentlyUsedFileNames().ToArray());
			comboBoxLibraryFiles.SelectedIndex = -1;
			if(comboBoxLibraryFiles.Items.Count>0)
			{
				// Selecting the first recent file raises
				// comboBoxLibraryFiles_SelectedIndexChanged, which opens that library while the
				// dialog is still being built.
				comboBoxLibraryFiles.SelectedIndex =0 ;
				comboBoxLibraryFiles.Enabled =true ;
			}
			else
				comboBoxLibraryFiles.SelectedIndex = -1;

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrifileLibraryForm));
			this.listboxLibraryProfiles = new System.Windows.Forms.ListBox();
			this.buttonNewLibrary = new System.Windows.Forms.Button();
			this.comboBoxLibraryFiles = new System.Windows.Forms.ComboBox();
			this.buttonOpenLibrary = new System.Windows.Forms.Button();
			this.buttonNewProfile = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.groupBoxFile = new System.Windows.Forms.GroupBox();
			this.groupBoxProfiles = new System.Windows.Forms.GroupBox();
			this.labelDummyRoad = new System.Windows.Forms.Label();
			this.labelChanageValue = new System.Windows.Forms.Label();
			this.textBoxChainage = new System.Windows.Forms.TextBox();
			this.labelSelect = new System.Windows.Forms.Label();
			this.panelCrossSection = new System.Windows.Forms.Panel();
			this.buttonEditProfile = new System.Windows.Forms.Button();
			this.labelChainage = new System.Windows.Forms.Label();
			this.buttonDeleteProfile = new System.Windows.Forms.Button();
			this.numericUpDownWidth = new System.Windows.Forms.NumericUpDown();
			this.listBoxProfileType = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.m_toolTipLibraryFile = new System.Windows.Forms.ToolTip(this.components);
			this.groupBoxFile.SuspendLayout();
			this.groupBoxProfiles.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).BeginInit();
			this.SuspendLayout();
			// 
			// listboxLibraryProfiles
			// 
			resources.ApplyResources(this.listboxLibraryProfiles, "listboxLibraryProfiles");
			this.listboxLibraryProfiles.Enabled = false;
			this.listboxLibraryProfiles.Location = new System.Drawing.Point(8, 48);
			this.listboxLibraryProfiles.Name = "listboxLibraryProfiles";
			this.listboxLibraryProfiles.Size = new System.Drawing.Size(104, 186);
			this.listboxLibraryProfiles.TabIndex = 1;
			this.listboxLibraryProfiles.SelectedIndexChanged += new System.EventHandler(this.listboxLibraryProfiles_SelectedIndexChanged);
			// 
			// buttonNewLibrary
			// 
			resources.ApplyResources(this.buttonNewLibrary, "buttonNewLibrary");
			this.buttonNewLibrary.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.buttonNewLibrary.Image = ((System.Drawing.Image)(resources.GetObject("buttonNewLibrary.Image")));
			this.buttonNewLibrary.Location = new System.Drawing.Point(384, 12);
			this.buttonNewLibrary.Name = "buttonNewLibrary";
			this.buttonNewLibrary.Size = new System.Drawing.Size(25, 23);
			this.buttonNewLibrary.TabIndex = 0;
			this.buttonNewLibrary.Click += new System.EventHandler(this.buttonNewLibrary_Click);
			// 
			// comboBoxLibraryFiles
			// 
			resources.ApplyResources(this.comboBoxLibraryFiles, "comboBoxLibraryFiles");
			this.comboBoxLibraryFiles.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.comboBoxLibraryFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLibraryFiles.Enabled = false;
			this.comboBoxLibraryFiles.Location = new System.Drawing.Point(9, 40);
			this.comboBoxLibraryFiles.Name = "comboBoxLibraryFiles";
			this.comboBoxLibraryFiles.Size = new System.Drawing.Size(431, 21);
			this.comboBoxLibraryFiles.TabIndex = 2;
			this.comboBoxLibraryFiles.SelectedIndexChanged += new System.EventHandler(this.comboBoxLibraryFiles_SelectedIndexChanged);
			// 
			// buttonOpenLibrary
			// 
			resources.ApplyResources(this.buttonOpenLibrary, "buttonOpenLibrary");
			this.buttonOpenLibrary.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.buttonOpenLibrary.Image = ((System.Drawing.Image)(resources.GetObject("buttonOpenLibrary.Image")));
			this.buttonOpenLibrary.Location = new System.Drawing.Point(416, 12);
			this.buttonOpenLibrary.Name = "buttonOpenLibrary";
			this.buttonOpenLibrary.Size = new System.Drawing.Size(25, 23);
			this.buttonOpenLibrary.TabIndex = 1;
			this.buttonOpenLibrary.Click += new System.EventHandler(this.buttonOpenLibrary_Click);
			// 
			// buttonNewProfile
			// 
			resources.ApplyResources(this.buttonNewProfile, "buttonNewProfile");
			this.buttonNewProfile.Location = new System.Drawing.Point(120, 48);
			this.buttonNewProfile.Name = "buttonNewProfile";
			this.buttonNewProfile.Size = new System.Drawing.Size(56, 23);
			this.buttonNewProfile.TabIndex = 2;
			this.buttonNewProfile.Click += new System.EventHandler(this.buttonNewProfile_Click);
			// 
			// buttonClose
			// 
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(320, 352);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(56, 23);
			this.buttonClose.TabIndex = 3;
			this.buttonClose.Visible = false;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// groupBoxFile
			// 
			resources.ApplyResources(this.groupBoxFile, "groupBoxFile");
			this.groupBoxFile.Anchor = (System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.groupBoxFile.Controls.Add(this.comboBoxLibraryFiles);
			this.groupBoxFile.Controls.Add(this.buttonNewLibrary);
			this.groupBoxFile.Controls.Add(this.buttonOpenLibrary);
			this.groupBoxFile.Location = new System.Drawing.Point(8, 8);
			this.groupBoxFile.Name = "groupBoxFile";
			this.groupBoxFile.Size = new System.Drawing.Size(448, 68);
			this.groupBoxFile.TabIndex = 0;
			this.groupBoxFile.TabStop = false;
			// 
			// groupBoxProfiles
			// 
			resources.ApplyResources(this.groupBoxProfiles, "groupBoxProfiles");
			this.groupBoxProfiles.Anchor = (System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.groupBoxProfiles.Controls.Add(this.labelDummyRoad);
			this.groupBoxProfiles.Controls.Add(this.labelChanageValue);
			this.groupBoxProfiles.Controls.Add(this.textBoxChainage);
			this.groupBoxProfiles.Controls.Add(this.labelSelect);
			this.groupBoxProfiles.Controls.Add(this.panelCrossSection);
			this.groupBoxProfiles.Controls.Add(this.buttonEditProfile);
			this.groupBoxProfiles.Controls.Add(this.labelChainage);
			this.groupBoxProfiles.Controls.Add(this.buttonDeleteProfile);
			this.groupBoxProfiles.Controls.Add(this.listboxLibraryProfiles);
			this.groupBoxProfiles.Controls.Add(this.numericUpDownWidth);
			this.groupBoxProfiles.Controls.Add(this.buttonNewProfile);
			this.groupBoxProfiles.Controls.Add(this.listBoxProfileType);
			this.groupBoxProfiles.Enabled = false;
			this.groupBoxProfiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.2F);
			this.groupBoxProfiles.Location = new System.Drawing.Point(8, 80);
			this.groupBoxProfiles.Name = "groupBoxProfiles";
			this.groupBoxProfiles.Size = new System.Drawing.Size(448, 264);
			this.groupBoxProfiles.TabIndex = 1;
			this.groupBoxProfiles.TabStop = false;
			// 
			// labelDummyRoad
			// 
			resources.ApplyResources(this.labelDummyRoad, "labelDummyRoad");
			this.labelDummyRoad.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.labelDummyRoad.Enabled = false;
			this.labelDummyRoad.Location = new System.Drawing.Point(208, 240);
			this.labelDummyRoad.Name = "labelDummyRoad";
			this.labelDummyRoad.Size = new System.Drawing.Size(200, 16);
			this.labelDummyRoad.TabIndex = 9;
			this.labelDummyRoad.Visible = false;
			// 
			// labelChanageValue
			// 
			resources.ApplyResources(this.labelChanageValue, "labelChanageValue");
			this.labelChanageValue.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.labelChanageValue.Enabled = false;
			this.labelChanageValue.Location = new System.Drawing.Point(376, 240);
			this.labelChanageValue.Name = "labelChanageValue";
			this.labelChanageValue.Size = new System.Drawing.Size(60, 16);
			this.labelChanageValue.TabIndex = 11;
			this.labelChanageValue.Visible = false;
			// 
			// textBoxChainage
			// 
			resources.ApplyResources(this.textBoxChainage, "textBoxChainage");
			this.textBoxChainage.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.textBoxChainage.Enabled = false;
			this.textBoxChainage.Location = new System.Drawing.Point(48, 240);
			this.textBoxChainage.Name = "textBoxChainage";
			this.textBoxChainage.Size = new System.Drawing.Size(64, 20);
			this.textBoxChainage.TabIndex = 7;
			this.textBoxChainage.Visible = false;
			// 
			// labelSelect
			// 
			resources.ApplyResources(this.labelSelect, "labelSelect");
			this.labelSelect.Location = new System.Drawing.Point(8, 26);
			this.labelSelect.Name = "labelSelect";
			this.labelSelect.Size = new System.Drawing.Size(160, 16);
			this.labelSelect.TabIndex = 0;
			// 
			// panelCrossSection
			// 
			resources.ApplyResources(this.panelCrossSection, "panelCrossSection");
			this.panelCrossSection.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.panelCrossSection.Location = new System.Drawing.Point(208, 8);
			this.panelCrossSection.Name = "panelCrossSection";
			this.panelCrossSection.Size = new System.Drawing.Size(232, 224);
			this.panelCrossSection.TabIndex = 6;
			this.panelCrossSection.Visible = false;
			// 
			// buttonEditProfile
			// 
			resources.ApplyResources(this.buttonEditProfile, "buttonEditProfile");
			this.buttonEditProfile.Location = new System.Drawing.Point(120, 80);
			this.buttonEditProfile.Name = "buttonEditProfile";
			this.buttonEditProfile.Size = new System.Drawing.Size(56, 23);
			this.buttonEditProfile.TabIndex = 3;
			this.buttonEditProfile.Click += new System.EventHandler(this.buttonEditProfile_Click);
			// 
			// labelChainage
			// 
			resources.ApplyResources(this.labelChainage, "labelChainage");
			this.labelChainage.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.labelChainage.Enabled = false;
			this.labelChainage.Location = new System.Drawing.Point(296, 240);
			this.labelChainage.Name = "labelChainage";
			this.labelChainage.Size = new System.Drawing.Size(72, 16);
			this.labelChainage.TabIndex = 10;
			this.labelChainage.Visible = false;
			// 
			// buttonDeleteProfile
			// 
			resources.ApplyResources(this.buttonDeleteProfile, "buttonDeleteProfile");
			this.buttonDeleteProfile.Enabled = false;
			this.buttonDeleteProfile.Location = new System.Drawing.Point(120, 112);
			this.buttonDeleteProfile.Name = "buttonDeleteProfile";
			this.buttonDeleteProfile.Size = new System.Drawing.Size(56, 23);
			this.buttonDeleteProfile.TabIndex = 4;
			this.buttonDeleteProfile.Click += new System.EventHandler(this.buttonDeleteProfile_Click);
			// 
			// numericUpDownWidth
			// 
			resources.ApplyResources(this.numericUpDownWidth, "numericUpDownWidth");
			this.numericUpDownWidth.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.numericUpDownWidth.DecimalPlaces = 2;
			this.numericUpDownWidth.Enabled = false;
			this.numericUpDownWidth.Increment = new System.Decimal(new int[] {
																				 5,
																				 0,
																				 0,
																				 65536});
			this.numericUpDownWidth.Location = new System.Drawing.Point(120, 240);
			this.numericUpDownWidth.Maximum = new System.Decimal(new int[] {
																			   25,
																			   0,
																			   0,
																			   0});
			this.numericUpDownWidth.Minimum = new System.Decimal(new int[] {
																			   4,
																			   0,
																			   0,
																			   0});
			this.numericUpDownWidth.Name = "numericUpDownWidth";
			this.numericUpDownWidth.Size = new System.Drawing.Size(64, 20);
			this.numericUpDownWidth.TabIndex = 8;
			this.numericUpDownWidth.Value = new System.Decimal(new int[] {
																			 85,
																			 0,
																			 0,
																			 65536});
			this.numericUpDownWidth.Visible = false;
			// 
			// listBoxProfileType
			// 
			resources.ApplyResources(this.listBoxProfileType, "listBoxProfileType");
			this.listBoxProfileType.Enabled = false;
			this.listBoxProfileType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.2F);
			this.listBoxProfileType.Items.AddRange(new object[] {
																	"Parametric",
																	"General"});
			this.listBoxProfileType.Location = new System.Drawing.Point(120, 192);
			this.listBoxProfileType.Name = "listBoxProfileType";
			this.listBoxProfileType.Size = new System.Drawing.Size(80, 30);
			this.listBoxProfileType.TabIndex = 5;
			this.listBoxProfileType.Visible = false;
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(248, 352);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(56, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.buttonHelp.Location = new System.Drawing.Point(392, 352);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(60, 23);
			this.buttonHelp.TabIndex = 4;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// Library
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(464, 382);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxFile);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.groupBoxProfiles);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(472, 400);
			this.Name = "Library";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = Settings.Default.Dummy;
			this.Load += new System.EventHandler(this.Library_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Library_Paint);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Library_Closing);
			this.Resize += new System.EventHandler(this.Library_Resize);
			this.groupBoxFile.ResumeLayout(false);
			this.groupBoxProfiles.ResumeLayout(false);
			this.groupBoxProfiles.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Methods

		/// <summary>
		/// Buttons the close_ click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			// buttonClose has DialogResult Cancel, so the form closes after this handler returns.
			if(m_bLibraryChanged)
			{
				SaveCurrentLibrary();
			}

			if (m_ProfileLibrary != null)
			{
				if (!SelectMode)
				{
					m_ProfileLibrary.WriteToFile(CurrentLibraryFile);
				}
			}

			if (Owner != null)Owner.Refresh();

		    // Hands the combo's file to SetMostRecentlyUsedFileName even when no library was
		    // loaded; the constructor fills the combo from GetMostRecentlyUsedFileNames.
		    ProfileLibrary.SetMostRecentlyUsedFileName(CurrentLibraryFile);
		}

		/// <summary>
		/// Buttons the OK_ click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// buttonOK carries DialogResult OK; with an empty list or no selection, the result is
			// changed to Cancel.
			if(listboxLibraryProfiles .Items .Count==0 || listboxLibraryProfiles .SelectedIndex==-1)
				DialogResult=DialogResult.Cancel;

			// Selecting item 0 raises listboxLibraryProfiles_SelectedIndexChanged, which loads and
			// draws the first profile; DialogResult stays Cancel as set above.
			if(listboxLibraryProfiles.SelectedIndex==-1 && listboxLibraryProfiles.Items.Count>0)
			{	
				listboxLibraryProfiles.SelectedIndex=0;
			}
			if (Owner != null)Owner.Refresh();
		}

		/// <summary>
		/// Buttons the new library_ click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonNewLibrary_Click(object sender, System.EventArgs e)
		{
			if(m_bLibraryChanged)
			{
				SaveCurrentLibrary();
			}

			// Keeps the combo handler from opening the file when SelectedIndex is set below.
			m_bOpeningLibraryFile=true;

			Stream streamFile;			
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			
			saveFileDialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*" ;
			saveFileDialog.FilterIndex = 1 ;
			saveFileDialog.RestoreDirectory = true ;
			saveFileDialog.Title = "New library";

			if(saveFileDialog .ShowDialog() ==DialogResult.OK)
			{
				// OpenFile creates the chosen file. It is closed and deleted right away, so
				// WriteToFile starts from nothing and writes an empty library.
				if((streamFile = saveFileDialog.OpenFile()) != null)
				{
					//File shall not be overwitten
					if(comboBoxLibraryFiles.Items .IndexOf(saveFileDialog.FileName )==-1)
					{
						// A new name goes to the top of the combo; a name that is already listed
						// is only selected.
						comboBoxLibraryFiles.Items.Insert(0,saveFileDialog.FileName);
					}
					comboBoxLibraryFiles.SelectedIndex = comboBoxLibraryFiles.Items.IndexOf(saveFileDialog.FileName) ;
					string strFileName= saveFileDialog.FileName;
					streamFile.Close();
					File.Delete(strFileName);

					m_ProfileLibrary=new ProfileLibrary();
					// The empty library is written first, and OpenLibrary then reads that file
					// back into a fresh ProfileLibrary and refills the list.
					m_ProfileLibrary.WriteToFile(strFileName);

					OpenLibrary(strFileName) ;

					comboBoxLibraryFiles.Enabled = true;
					listboxLibraryProfiles.Items.Clear();

					groupBoxProfiles.Enabled=true;
					DrawInnerTunnelProfile(0);
				}
			} 
			// Reset whether or not the dialog was accepted.
			m_bOpeningLibraryFile=false;
			if (Owner != null)Owner.Refresh();
		}
		/// <summary>
		/// Saves the current library.
		/// </summary>
		private void SaveCurrentLibrary()
		{
			if (MessageBox.Show("Save the current library?", "Novapoint Tunnel", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// Writes to whatever file the combo shows at the moment of the call.
				m_ProfileLibrary.WriteToFile(comboBoxLibraryFiles.Text);
				m_bLibraryChanged = false;
			}
			if (Owner != null)Owner.Refresh();
		}

		/// <summary>
		/// Buttons the open library_ click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonOpenLibrary_Click(object sender, System.EventArgs e)
		{
			try
			{
                if (m_bLibraryChanged) SaveCurrentLibrary();

                // Keeps the combo handler from opening the library when SelectedIndex is set
                // below; OpenLibrary does the loading explicitly.
                m_bOpeningLibraryFile = true;

				Stream streamFile = null;

			    OpenFileDialog openFileDialog = new OpenFileDialog()
			    {
			        Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*",
			        FilterIndex = 1
			    };

				this.Invalidate();

                if(openFileDialog.ShowDialog() == DialogResult.OK)
				{
					// The stream only shows that the file can be opened; it is closed at once, and
					// ProfileLibrary reads the file by path.
					if((streamFile = openFileDialog.OpenFile()) != null)
					{
						streamFile.Close();

						// An already listed file is selected where it is; an unknown file is
						// inserted at the top and selected.
						int j = this.comboBoxLibraryFiles.Items.IndexOf(openFileDialog.FileName);
						if (j >= 0)
						{
							this.comboBoxLibraryFiles.SelectedIndex = j;
						}
						else
						{
							this.comboBoxLibraryFiles.Items.Insert(0, openFileDialog.FileName);
							this.comboBoxLibraryFiles.SelectedIndex = 0;
							this.comboBoxLibraryFiles.Enabled = true;
						}

						OpenLibrary(this.comboBoxLibraryFiles.Text);
					}
				}
			}
			catch(Exception exp)
			{
			    // Any exception from the dialog or from loading is dropped, and the previous
			    // library stays loaded.
			    var strTemp = exp.Message;
			}
			finally
			{
				// The flag is cleared in finally, so a failed open cannot leave the combo handler
				// disabled.
				m_bOpeningLibraryFile=false;
				if (Owner != null)Owner.Refresh();
			}
			
		}
		/// <summary>
		/// Opens the library.
		/// </summary>
		/// <param name="libraryFile">The library file.</param>
		private void OpenLibrary(string libraryFile)
		{
			// Replaces the loaded library with the one read from libraryFile. The selection is
			// cleared before the list is refilled, and the redraw uses whatever m_currentProfile
			// holds, since this method does not change it.
			m_ProfileLibrary = new ProfileLibrary(libraryFile);
			
			listboxLibraryProfiles.SelectedIndex = -1;
			FillLibraryProfileListBox(null);
			DrawInnerTunnelProfile(0);
		}

		/// <summary>
		/// Buttons the new profile_ click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonNewProfile_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Only the Parametric type is handled; Library_Load preselects it.
				if ( listBoxProfileType.Text == "Parametric" )
				{
					// The NewParam dialog fills in this empty-named profile and receives the
					// existing names.
					ILibraryProfileWrapper newParametricProfile =CStructureElementFactoryWrapper.GetInstance().CreateLibraryProfile ("");
					
					NewParam newParameter=new NewParam( newParametricProfile , m_alProfileNames );

					// Any result other than Cancel counts as acceptance.
					if ( newParameter.ShowDialog() != DialogResult.Cancel )
					{
						// Uses the same call the selection handlers use to load a library
						// profile's parameters into MyInnerTunnelProfile.
						this.MyInnerTunnelProfile.CopyParameters (newParametricProfile);

						m_ProfileLibrary.AddProfile(newParametricProfile);

						// Set false once the profile is in the library; the cancel branch sets it
						// true and disposes the profile instead.
						newParametricProfile.FreeUnmanagedResources=false;
						m_bLibraryChanged = true;

						// The list is refilled first so the new name exists there; selecting it
						// then raises the list handler, which draws the profile.
						FillLibraryProfileListBox(newParametricProfile.Name );
						listboxLibraryProfiles.SelectedIndex =listboxLibraryProfiles.Items.IndexOf(newParametricProfile.Name);
					}
					else
					{
						newParametricProfile.FreeUnmanagedResources=true;
						newParametricProfile.Dispose();
						newParametricProfile = null;
					}
				
					TunnelCrossSection.Refresh();
				}
				else
					MessageBox.Show("Not yet defined", "Novapoint Tunnel", MessageBoxButtons.OK);
			}
			catch(Exception exp)
			{
				// Exceptions are dropped, and the library keeps whatever state it reached.
				string strTemp=exp.Message;
			}
		}



		/// <summary>
		/// Buttons the edit profile_ click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonEditProfile_Click(object sender, System.EventArgs e)
		{
			// Needs a non-null m_currentProfile; the Edit button is enabled only when the library
			// has profiles.
			NewParam param = new NewParam(m_currentProfile ,m_alProfileNames);
			// Kept so that a rename can be detected after the dialog closes.
			string strOldName=m_currentProfile.Name;
			if (param.ShowDialog() != DialogResult.Cancel)
			{
				m_currentProfile = param.Profile;
				m_bLibraryChanged = true;
				DrawInnerTunnelProfile(0);
				MyInnerTunnelProfile.CopyParameters (m_currentProfile);

				//Remove old profile name
				if(!strOldName.Equals(m_currentProfile.Name))
				{
					// FillLibraryProfileListBox below reloads m_alProfileNames from the library in
					// any case.
					m_alProfileNames.Remove (strOldName);
				}

				FillLibraryProfileListBox(m_currentProfile.Name);
				listboxLibraryProfiles.SelectedIndex =listboxLibraryProfiles.Items.IndexOf(m_currentProfile.Name);
			}

			TunnelCrossSection.Refresh();
		}

		/// <summary>
		/// Buttons the delete profile_ click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonDeleteProfile_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Delete the profile from the library?", "Novapoint Tunnel", 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// The profile is deleted by the list's selected text, and the list is then
				// refilled from the library.
				m_ProfileLibrary.DeleteProfile(listboxLibraryProfiles.Text);
				m_bLibraryChanged = true;

				FillLibraryProfileListBox(null);
			}
			TunnelCrossSection.Refresh();
		}

		/// <summary>
		/// Fills the library profile list box.
		/// </summary>
		/// <param name="strProfileName">Name of the profile.</param>
		public void FillLibraryProfileListBox(string strProfileName)
		{	
			int i;
			// Replaces the names list with a fresh one from the library, which must already be
			// loaded.
			m_alProfileNames = m_ProfileLibrary.GetProfilesInLibrary();

			// Read before Clear, which resets the selection.
			i = listboxLibraryProfiles .SelectedIndex ;
			this.listboxLibraryProfiles.Items.Clear();
			foreach (string strProfileNameInLibrary in m_alProfileNames)
			{
				listboxLibraryProfiles.Items.Add(strProfileNameInLibrary);
			}
			// The profiles group is enabled only while the combo lists at least one file; the
			// list, Edit and Delete are enabled only when the library holds profiles.
			if(comboBoxLibraryFiles.Items.Count>0)
			{
				this.groupBoxProfiles.Enabled =true;
				if (listboxLibraryProfiles.Items.Count>0)
				{
					listboxLibraryProfiles.Enabled = true;
					buttonDeleteProfile.Enabled = true;
					buttonEditProfile.Enabled = true;
				}
				else
				{
					listboxLibraryProfiles.Enabled = false;
					buttonDeleteProfile.Enabled = false;
					buttonEditProfile.Enabled = false;
				}
			}
			else
			{
				this.groupBoxProfiles.Enabled =false;
			}

			if(strProfileName !=null)
			{
				i=-1;
				//Select the added or changed profile
				i=listboxLibraryProfiles.Items.IndexOf(strProfileName);
			}
			else
			{
				if(i<0 && listboxLibraryProfiles.Items.Count>0) i=0;
				if(!(i <listboxLibraryProfiles.Items.Count)) i=listboxLibraryProfiles.Items.Count-1;
			}
		}

		/// <summary>
		/// Libraries the file change.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void comboBoxLibraryFiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The tooltip is updated even while the flag below makes the handler return early.
			m_toolTipLibraryFile.SetToolTip(comboBoxLibraryFiles, comboBoxLibraryFiles.Text);
			if(m_bOpeningLibraryFile) return;

			if(m_bLibraryChanged)
			{
				SaveCurrentLibrary();
			}

			// An existing file is opened; a missing one gets an error message before the same
			// entry is selected and opened again.
			if (System.IO.File.Exists(comboBoxLibraryFiles.Text))
			{
				OpenLibrary(comboBoxLibraryFiles.Text);
			}
			else
			{
				string s = Resources.strLibraryFileDoNotExist + comboBoxLibraryFiles.Text;
				System.Windows.Forms.MessageBox.Show(this,s,  Resources.strInnerProfileDialogError
					,MessageBoxButtons.OK,MessageBoxIcon.Error);

				ComboBox cmb= (ComboBox)sender;
				int j =cmb.Items.IndexOf(comboBoxLibraryFiles.Text); 
				if(j>=0)
				{
					cmb.SelectedIndex=j;
					//Try once again
					OpenLibrary(comboBoxLibraryFiles.Text);
				}
			}


			// The first listed profile becomes current as a clone, and its type and parameters go
			// into MyInnerTunnelProfile. The list selection itself is not changed here.
			m_currentProfile=null;
			if(listboxLibraryProfiles.Items.Count>0)
			{
				m_currentProfile = m_ProfileLibrary.GetProfile(listboxLibraryProfiles.Items[0].ToString()).CloneElement();
				MyInnerTunnelProfile.ProfileType = m_currentProfile.ProfileType;
				MyInnerTunnelProfile.CopyParameters(m_currentProfile);
			}
			DrawInnerTunnelProfile(0);
			this.Refresh();
			if (Owner != null)Owner.Refresh();
		}

		/// <summary>
		/// Listboxes the library profiles_ selected index changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void listboxLibraryProfiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The profile is looked up by the selected text; a null result leaves m_currentProfile
			// null and skips the redraw.
			m_currentProfile = m_ProfileLibrary.GetProfile(this.listboxLibraryProfiles.Text);
			if (m_currentProfile == null)
				return;

			MyInnerTunnelProfile.ProfileType = m_currentProfile.ProfileType;
			MyInnerTunnelProfile.CopyParameters(m_currentProfile);
			this.DrawInnerTunnelProfile(0);
		}

		/// <summary>
		/// Libraries the paint.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
		private void Library_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Repaints the preview along with the form, but only while a profile is selected.
			if (listboxLibraryProfiles.SelectedIndex != -1)
			{
				TunnelCrossSection.Invalidate();
				TunnelCrossSection.Refresh();
			}
		}

		/// <summary>
		/// Draws the inner tunnel profile.
		/// </summary>
		/// <param name="zoom">The zoom.</param>
		private void DrawInnerTunnelProfile(int zoom)
		{
			// Each caller here passes zoom 0.
			int iSuccess = 0;
			if (m_currentProfile == null)
			{
				TunnelCrossSection.MyDrawingStrategy = new CNullDrawStrategy();
				labelDummyRoad.Enabled = false;
				labelDummyRoad.Visible = false;
				labelDummyRoad.Text ="";
			}
			else
			{
				// The strategy is built from MyRefLine at Chainage. A nonzero iSuccess is
				// reported, but the returned strategy is still used.
				TunnelCrossSection.MyDrawingStrategy = CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(this.TunnelCrossSection, MyRefLine, this.Chainage, zoom, ref iSuccess);
				if (iSuccess != 0)
					TunnelProfileGeometry.ReportProfileCreationProblem(iSuccess);


				// A dummy-road line shows a label naming it; a real line shows the chainage
				// instead.
				if(m_bAddedDummy)
				{
					labelDummyRoad .Enabled =true;
					labelDummyRoad .Visible =true;
					labelDummyRoad.Text ="Dummy Road Profile";
				}
				else
				{
					labelChanageValue .Text= Chainage.ToString ();
					labelChainage .Enabled =true;
					labelChainage .Visible =true;

					labelChanageValue .Enabled =true;
					labelChanageValue .Visible =true;
				}
			}

			TunnelCrossSection.Refresh();
		}

		/// <summary>
		/// Libraries the load.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Library_Load(object sender, System.EventArgs e)
		{
			// Preselects Parametric, the only type buttonNewProfile_Click handles.
			listBoxProfileType.Text = "Parametric";
			if(SelectMode)
			{
				// Selection mode hides library creation and profile editing but keeps
				// buttonOpenLibrary; buttonClose already carries DialogResult Cancel and is
				// relabeled to match.
				buttonNewLibrary .Visible =false;

				buttonNewProfile .Visible  =false;
				buttonNewProfile .Enabled =false;
				buttonDeleteProfile .Visible  =false;
				buttonDeleteProfile .Enabled =false;
				buttonEditProfile .Visible  =false;
				buttonEditProfile .Enabled =false;

				buttonOK .Visible =true;
				buttonOK .Enabled =true;
				buttonClose.Visible =true;
				buttonClose.Enabled =true;
				buttonClose .Text ="Cancel";
			}
			else
			{
				buttonClose .Visible =true;
				buttonClose.Enabled =true;
				buttonOK .Visible =false;
				buttonOK .Enabled =false;
			}

			TunnelCrossSection.Refresh();
		}

		/// <summary>
		/// Buttons the help_ click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			// Opens the help topic through NpEnviro.
			NpEnviro.WikiHelp(150105);
		}

		/// <summary>
		/// Libraries the resize.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Library_Resize(object sender, System.EventArgs e)
		{
			// The preview keeps the top-left corner it got in the constructor and stretches to the
			// panel's right and bottom edges. The panel is anchored to the bottom right, so it
			// moves with the form. For example, panel Right 440 and Bottom 232 with the preview at
			// 208,8 give 232 by 224; growing the form by 40 and 30 gives 272 by 254.
			if(m_TunnelCrossSection!=null)
			{
				int iWidth =panelCrossSection .Right  -m_TunnelCrossSection.Left ;
				int iHeight=panelCrossSection .Bottom -m_TunnelCrossSection.Top ;

				m_TunnelCrossSection.Width=iWidth;
				m_TunnelCrossSection.Height=iHeight;
			}
			if(listboxLibraryProfiles!=null)
			{
				// The list grows downward to the panel's bottom edge; for example 232 minus a top
				// of 48 gives 184.
				int iHeight =panelCrossSection .Bottom -listboxLibraryProfiles.Top ;
				listboxLibraryProfiles.Height=iHeight;
			}
				
		}

		public string GetCurrentLibraryFile()
		{
			// Returns null when nothing is selected, whereas CurrentLibraryFile returns the combo
			// text.
			if(comboBoxLibraryFiles .SelectedItem ==null)return null;
			return comboBoxLibraryFiles .SelectedItem.ToString ();
		}

		public void SetCurrentLibraryFile(string sLibraryFile)
		{
			// A name that is not listed gives -1 and clears the selection; a change in selection
			// raises the combo handler, which opens the file.
			comboBoxLibraryFiles.SelectedIndex =comboBoxLibraryFiles.Items.IndexOf(sLibraryFile);
		}



		private void Library_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Refreshes the owner on every close, whichever button closed the dialog.
			if (Owner != null)Owner.Refresh();
		}
		#endregion Methods
	}
}
