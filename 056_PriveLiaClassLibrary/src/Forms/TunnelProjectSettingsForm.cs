/*
 * Runs a settings dialog for choosing a tunnel project file from a most-recently-used list. For
 * that project the user picks one tunnel geometry entry and, for that entry, a road project, an
 * optional terrain model and a shift log path. Visible combo boxes and text boxes may show
 * shortened paths. Hidden combo boxes and string fields hold the full paths at matching positions,
 * and the IsReducedSize* flags tell the My*FileName properties which of the two to return.
 * Choosing a project loads a ProjectFile and refills the geometry list. Choosing a geometry fills
 * the other fields from its StructurePaths, and later edits are written back with
 * ReplaceStructurePathsAtIndex. OK restores full paths, checks the files exist, saves the project
 * and sets DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;

using structure;

using NpNpEnv=Novapoint.Environment.Wrapper.NpEnviro;


namespace PriveLiaClassLibrary.Forms
{
	/// <summary>
	/// Callers read ProjectFile and the My*FileName properties once the dialog returns; setting
	/// DialogResult in m_btnOK_Click closes it when it is shown with ShowDialog.
	/// </summary>
	public class TunnelProjectSettingsForm : Form
	{
		/// <summary>
		/// The project being edited. Its StructurePaths entries are addressed by the same index as
		/// the geometry combo entries, and it is replaced each time the project selection changes.
		/// </summary>
		private ProjectFile                                                         m_ProjectFile;
		/// <summary>
		/// Set only on the disposing path, so the work done for Dispose(true) runs once.
		/// </summary>
		private bool                                                                m_bAlreadyDisposed;
		/// <summary>
		/// Nesting counter used by QuietTerrainCheckChange. While it is above zero, the
		/// CheckedChanged handler leaves the terrain text box alone.
		/// </summary>
		private int                                                                 m_TerrainCheckChange = 0;
		/// <summary>
		/// Refreshed when this form moves. It is assigned only by the constructor that takes a
		/// parent, so it stays null with the parameterless constructor.
		/// </summary>
		private readonly Form                                                       m_pParentForm;
		private System.ComponentModel.IContainer 									components;
		private Label                                                               m_tunnelGeometryLabel;
		private Label                                                               m_roadProjectLabel;
		private Label                                                               m_terrainModelLabel;
		/// <summary>
		/// Visible project list. It may hold shortened paths, and its entries line up index for
		/// index with m_listFileNames. SetBackTofullPathValues repoints this field at that hidden
		/// list.
		/// </summary>
		public ComboBox                                                             m_cmbTunnelProjectFile;
		private Button                                                              m_btnTunnelProjectSave;
		private Button                                                              m_btnTunnelProjectNew;
		private Button 								                                m_btnTunnelProjectOpen;
		private Button                                                              m_btnTunnelGeometryDelete;
		private Button                                                              m_btnTunnelGeometryNew;
		private Button                                                              m_btnTunnelGeometryOpen;
		private Button                                                              m_btnRoadProjectOpen;
		private Button                                                              m_btnTerrainModelOpen;
		/// <summary>
		/// Visible geometry list. Its entries may be shortened, and they line up by index with
		/// m_listTunnelGeometryFiles and with the StructurePaths entries in m_ProjectFile.
		/// </summary>
		private ComboBox                                                            m_cmbTunnelGeometryFile;
		private TextBox                                                             m_txtRoadProjectFile;
		private TextBox                                                             m_txtTerrainModelFile;
		private Button                                                              m_btnProjectDlgHelp;
		private Button                                                              m_btnOK;
		private System.Windows.Forms.Button                                         m_btnCancel;
		private System.Windows.Forms.ToolTip                                        m_ProjectToolTip;
		private System.Windows.Forms.ToolTip                                        m_GeometryToolTip;
		private System.Windows.Forms.ToolTip                                        m_TerrainToolTip;
		private System.Windows.Forms.ToolTip                                        m_RoadToolTip;
		private System.Windows.Forms.Label 											m_ShiftLogLabel;
		private System.Windows.Forms.Button 										m_ShiftLogOpenButton;
		private System.Windows.Forms.Button 										m_ShiftLogNewButton;
		private System.Windows.Forms.TextBox 										m_txtShiftLogFile;
		private System.Windows.Forms.Label m_tunnelProjectLabel;
		/// <summary>
		/// Never added to Controls. It stores the full project paths in the same order as
		/// m_cmbTunnelProjectFile.
		/// </summary>
		private System.Windows.Forms.ComboBox m_listFileNames;
		/// <summary>
		/// Recreated on every project selection. It holds the full geometry paths in the visible
		/// combo's order.
		/// </summary>
		private System.Windows.Forms.ComboBox m_listTunnelGeometryFiles;
		/// <summary>
		/// Full road project path. The text box may show a shortened form of it.
		/// </summary>
		private string                                                              m_listRoadProjectFile = "";
		private string 																m_ListTerrainProjectFile  = "";
		private string																m_ListShiftLogFile = "";    
		private string                                                              m_projectFileName = "";
		private string                                                              m_GeometryFileName = "";
		/// <summary>
		/// When false, selecting a project does not record it as most recently used. The New button
		/// clears it and the Open button sets it.
		/// </summary>
		private Boolean                                                             m_DoSetMRU = true;
		/// <summary>
		/// Length in characters above which a path is shortened for display. It is also the target
		/// length that ReduceSizeOfFilename aims for.
		/// </summary>
		private int																	MaxSize = 75;
		/// <summary>
		/// Mirrors the terrain checkbox and is saved into the StructurePaths entry by
		/// SaveProjectFile.
		/// </summary>
		private Boolean																m_UseTerrainModel;
		private System.Windows.Forms.CheckBox m_chkUseTerrainModel;
		/// <summary>
		/// Set by SetBackTofullPathValues so the TextChanged handlers stop shortening text that
		/// holds full paths.
		/// </summary>
		private bool 																IsSetBackToNormal = false;
		/// <summary>
		/// When true, MyProjectFileName reads the visible combo's entry instead of the full-path
		/// list.
		/// </summary>
		private bool																IsReducedSizeProjectName = false;
		/// <summary>
		/// When true, the matching My*FileName getter returns the text box content rather than the
		/// stored full path.
		/// </summary>
		private bool																IsReducedSizeRoadName = false;
		private bool																IsReducedSizeTerrainName = false;
		private bool																IsReducedSizeShiftLogName = false;

		public ProjectFile ProjectFile { get { return m_ProjectFile; } }
		/// <summary>
		/// Full path of the selected project, taken from the hidden list at the visible combo's
		/// index, or "" when nothing is selected. The result is also cached in m_projectFileName.
		/// </summary>
		public String MyProjectFileName
		{
			get
			{
                if (m_cmbTunnelProjectFile.SelectedIndex >= 0)
                {
                    if (IsReducedSizeProjectName == true)
                        m_projectFileName = m_cmbTunnelProjectFile.Items[m_cmbTunnelProjectFile.SelectedIndex].ToString();
                    else
                        m_projectFileName = m_listFileNames.Items[m_cmbTunnelProjectFile.SelectedIndex].ToString();
                }
                else
                {
                    m_projectFileName = "";
                }

                return m_projectFileName;
			}
		}

		/// <summary>
		/// The setter writes only the text box, and that write fires TextChanged, which may shorten
		/// the text. The full-path field is left unchanged.
		/// </summary>
		public String MyRoadProjectFileName
		{
			get { if(IsReducedSizeRoadName == false) return m_listRoadProjectFile; else return m_txtRoadProjectFile.Text; }
			set { m_txtRoadProjectFile.Text = value; }
		}

		/// <summary>
		/// Reads the full geometry path by the visible combo's index, or returns "" when nothing is
		/// selected.
		/// </summary>
		public String MyTunnelGeometryFileName
		{
			get
			{
				if ( -1 == this.m_cmbTunnelGeometryFile.SelectedIndex )
					m_GeometryFileName = "";
				else
					m_GeometryFileName = this.m_listTunnelGeometryFiles.Items[this.m_cmbTunnelGeometryFile.SelectedIndex].ToString();

				return m_GeometryFileName;
			}
		}

		/// <summary>
		/// The setter also ticks the checkbox quietly. CheckedChanged still updates the Enabled
		/// states but leaves the terrain text as it is.
		/// </summary>
		public Boolean UseTerrainModel
		{
			get { return m_UseTerrainModel; }
			set
			{ 
				m_UseTerrainModel = value; 
				QuietTerrainCheckChange(value); 
			}
		}

		/// <summary>
		/// Same pattern as MyRoadProjectFileName, using the terrain text box and
		/// m_ListTerrainProjectFile.
		/// </summary>
		public String MyTerrainModelFileName
		{
			get { if(IsReducedSizeTerrainName == false) return m_ListTerrainProjectFile; else return m_txtTerrainModelFile.Text; }
			set { m_txtTerrainModelFile.Text = value; }
		}

		/// <summary>
		/// Same pattern again, using the shift log text box and m_ListShiftLogFile.
		/// </summary>
		public String MyShiftLogFileName
		{
			get { if(IsReducedSizeShiftLogName == false) return m_ListShiftLogFile; else return m_txtShiftLogFile.Text; }
			set { m_txtShiftLogFile.Text = value; }
		}

		public TunnelProjectSettingsForm() : base()
		{
			// The UI culture is set before InitializeComponent so that ApplyResources loads the
			// resources for that culture. An empty name keeps the current culture.
			String CultureName = NpNpEnv.GetUICultureName();
			if(CultureName != "")
			{
				try
				{
					// A culture name that CultureInfo rejects throws. The exception is caught and
					// the current culture is kept.
					Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureName);
				}
				catch (Exception e)
				{
					e.GetType();
				}
			}

			// Init has to run after InitializeComponent because it fills m_cmbTunnelProjectFile.
			// Setting its SelectedIndex there fires the project handler, which loads the first
			// recently used project.
			InitializeComponent();

			Init();
			UpdateControlStates(0);
		}

		/// <summary>
		/// Chains to the parameterless constructor, so the initial project load happens before the
		/// parent and owner are assigned. m_StructureOwner is null if the parent does not implement
		/// IStructureOwner.
		/// </summary>
		public TunnelProjectSettingsForm( Form pParent) : this()
		{
			m_pParentForm = pParent;
			m_StructureOwner = m_pParentForm as Interfaces.IStructureOwner;
		}

		/// <summary>
		/// Starts with a new, empty ProjectFile, then fills both project lists in step from the
		/// recently used paths. Each visible entry is shortened when the path is longer than
		/// MaxSize.
		/// </summary>
		private void Init()
		{
			m_ProjectFile           = ProjectFile.CreateNew();
			m_listFileNames         = new ComboBox();
            IsReducedSizeProjectName = false;
			foreach (String lastProjectFile in ProjectFile.GetRecentlyUsedPaths())
			{
				this.m_listFileNames.Items.Add(lastProjectFile);

				if(lastProjectFile.Length > MaxSize)
					m_cmbTunnelProjectFile.Items.Add(ReduceSizeOfFilename(lastProjectFile));
				else
					m_cmbTunnelProjectFile.Items.Add(lastProjectFile);
			}
			// Selecting index 0 fires m_cmbTunnelProjectFile_SelectedIndexChanged, which replaces
			// m_ProjectFile with the loaded file. With an empty list, nothing is selected and the
			// controls stay disabled.
			if (m_cmbTunnelProjectFile.Items.Count > 0)
				m_cmbTunnelProjectFile.SelectedIndex = 0;
			else
				m_cmbTunnelProjectFile.SelectedIndex = -1;

			// Gives the OK button the initial focus.
			this.m_btnOK.Select();
		}

		/// <summary>
		/// Shortens the filename by displaying only a part of the start of the name,
		/// then dots, then the end of the name.
		/// 
		/// If a full path is given, the displayed result is:
		/// 
		///	| D:\Novapoint\Tunnel\System\Some path\ ... ...\File name.ext
		///
		///	and the start and end of the name is calculated to max 75 characters.
		///
		/// </summary>
		/// <param name="sfileName"></param>

		private string ReduceSizeOfFilename(string sfileName)
		{
			const string srDots = "  ...  ";

			if(sfileName.Length > MaxSize)
			{
				// The last separator marks where the file name part starts. That part is kept
				// whole, and the separator is included in it.
				int ind = sfileName.LastIndexOf("\\");
				if(ind == -1)
				ind = sfileName.LastIndexOf("//");
				// Worked example: a path of 90 characters with its last "\" at index 60 gives
				// length 30 and indFirst = 75 - 7 - 30 = 38. The result is 38 leading characters,
				// then "  ...  ", then the last 30 characters, 75 in all.
				int length = sfileName.Length - ind;

				int indFirst = MaxSize - srDots.Length - length;

				// When the file name part alone is longer than 68 characters, no leading part is
				// kept and the result is longer than MaxSize.
				if(indFirst < 0) indFirst = 0;
				return sfileName.Substring(0, indFirst) + srDots + sfileName.Substring(ind, length);
			}
			return sfileName;
		}

		/// <summary>
		/// Finalizer path: Dispose(false) skips the components container.
		/// </summary>
		~TunnelProjectSettingsForm()
		{
			Dispose(false);
		}

		/// <summary>
		/// The tooltips live in components and are disposed only when disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Prevent being dispose multiple times
			if (m_bAlreadyDisposed)
			{
				return;
			}

			if (disposing)
			{
				if (components != null)
					components.Dispose();

				m_bAlreadyDisposed = true;
			}

			// Then notify the parent class
			base.Dispose(disposing);
		}

		/// <summary>
		/// Hides the inherited Dispose(). It is reached only through a reference typed as this
		/// class, and it also suppresses finalization.
		/// </summary>
		new public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Designer layout code. ApplyResources applies text and other values from the form's
		/// resources for the culture set in the constructor, and the event handlers for the
		/// controls are wired here.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TunnelProjectSettingsForm));
            this.m_txtTerrainModelFile = new System.Windows.Forms.TextBox();
            this.m_tunnelGeometryLabel = new System.Windows.Forms.Label();
            this.m_roadProjectLabel = new System.Windows.Forms.Label();
            this.m_terrainModelLabel = new System.Windows.Forms.Label();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnProjectDlgHelp = new System.Windows.Forms.Button();
            this.m_btnTunnelGeometryNew = new System.Windows.Forms.Button();
            this.m_btnTunnelGeometryOpen = new System.Windows.Forms.Button();
            this.m_btnRoadProjectOpen = new System.Windows.Forms.Button();
            this.m_btnTerrainModelOpen = new System.Windows.Forms.Button();
            this.m_tunnelProjectLabel = new System.Windows.Forms.Label();
            this.m_btnTunnelProjectOpen = new System.Windows.Forms.Button();
            this.m_btnTunnelProjectNew = new System.Windows.Forms.Button();
            this.m_btnTunnelProjectSave = new System.Windows.Forms.Button();
            this.m_btnTunnelGeometryDelete = new System.Windows.Forms.Button();
            this.m_cmbTunnelGeometryFile = new System.Windows.Forms.ComboBox();
            this.m_txtRoadProjectFile = new System.Windows.Forms.TextBox();
            this.m_cmbTunnelProjectFile = new System.Windows.Forms.ComboBox();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_ProjectToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_GeometryToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_RoadToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_TerrainToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_ShiftLogLabel = new System.Windows.Forms.Label();
            this.m_ShiftLogOpenButton = new System.Windows.Forms.Button();
            this.m_ShiftLogNewButton = new System.Windows.Forms.Button();
            this.m_txtShiftLogFile = new System.Windows.Forms.TextBox();
            this.m_chkUseTerrainModel = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_txtTerrainModelFile
            // 
            resources.ApplyResources(this.m_txtTerrainModelFile, "m_txtTerrainModelFile");
            this.m_txtTerrainModelFile.CausesValidation = false;
            this.m_txtTerrainModelFile.Location = new System.Drawing.Point(8, 190);
            this.m_txtTerrainModelFile.Name = "m_txtTerrainModelFile";
            this.m_txtTerrainModelFile.Size = new System.Drawing.Size(430, 20);
            this.m_txtTerrainModelFile.TabIndex = 10;
            this.m_txtTerrainModelFile.TextChanged += new System.EventHandler(this.m_txtTerrainModelFile_TextChanged);
            // 
            // m_tunnelGeometryLabel
            // 
            resources.ApplyResources(this.m_tunnelGeometryLabel, "m_tunnelGeometryLabel");
            this.m_tunnelGeometryLabel.Location = new System.Drawing.Point(5, 63);
            this.m_tunnelGeometryLabel.Name = "m_tunnelGeometryLabel";
            this.m_tunnelGeometryLabel.Size = new System.Drawing.Size(152, 20);
            this.m_tunnelGeometryLabel.TabIndex = 3;
            this.m_tunnelGeometryLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_roadProjectLabel
            // 
            resources.ApplyResources(this.m_roadProjectLabel, "m_roadProjectLabel");
            this.m_roadProjectLabel.Location = new System.Drawing.Point(5, 116);
            this.m_roadProjectLabel.Name = "m_roadProjectLabel";
            this.m_roadProjectLabel.Size = new System.Drawing.Size(152, 20);
            this.m_roadProjectLabel.TabIndex = 4;
            this.m_roadProjectLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_terrainModelLabel
            // 
            resources.ApplyResources(this.m_terrainModelLabel, "m_terrainModelLabel");
            this.m_terrainModelLabel.Location = new System.Drawing.Point(5, 167);
            this.m_terrainModelLabel.Name = "m_terrainModelLabel";
            this.m_terrainModelLabel.Size = new System.Drawing.Size(152, 20);
            this.m_terrainModelLabel.TabIndex = 5;
            this.m_terrainModelLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.CausesValidation = false;
            this.m_btnOK.Location = new System.Drawing.Point(273, 277);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(50, 21);
            this.m_btnOK.TabIndex = 12;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnProjectDlgHelp
            // 
            resources.ApplyResources(this.m_btnProjectDlgHelp, "m_btnProjectDlgHelp");
            this.m_btnProjectDlgHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnProjectDlgHelp.Location = new System.Drawing.Point(385, 277);
            this.m_btnProjectDlgHelp.Name = "m_btnProjectDlgHelp";
            this.m_btnProjectDlgHelp.Size = new System.Drawing.Size(50, 21);
            this.m_btnProjectDlgHelp.TabIndex = 14;
            this.m_btnProjectDlgHelp.Click += new System.EventHandler(this.m_btnProjectDlgHelp_Click);
            // 
            // m_btnTunnelGeometryNew
            // 
            resources.ApplyResources(this.m_btnTunnelGeometryNew, "m_btnTunnelGeometryNew");
            this.m_btnTunnelGeometryNew.Image = ((System.Drawing.Image)(resources.GetObject("m_btnTunnelGeometryNew.Image")));
            this.m_btnTunnelGeometryNew.Location = new System.Drawing.Point(385, 59);
            this.m_btnTunnelGeometryNew.Name = "m_btnTunnelGeometryNew";
            this.m_btnTunnelGeometryNew.Size = new System.Drawing.Size(25, 23);
            this.m_btnTunnelGeometryNew.TabIndex = 6;
            this.m_btnTunnelGeometryNew.Click += new System.EventHandler(this.TunnelGeometryNewButton_Click);
            // 
            // m_btnTunnelGeometryOpen
            // 
            resources.ApplyResources(this.m_btnTunnelGeometryOpen, "m_btnTunnelGeometryOpen");
            this.m_btnTunnelGeometryOpen.Image = ((System.Drawing.Image)(resources.GetObject("m_btnTunnelGeometryOpen.Image")));
            this.m_btnTunnelGeometryOpen.Location = new System.Drawing.Point(413, 59);
            this.m_btnTunnelGeometryOpen.Name = "m_btnTunnelGeometryOpen";
            this.m_btnTunnelGeometryOpen.Size = new System.Drawing.Size(25, 23);
            this.m_btnTunnelGeometryOpen.TabIndex = 7;
            this.m_btnTunnelGeometryOpen.Click += new System.EventHandler(this.TunnelGeometryOpenButton_Click);
            // 
            // m_btnRoadProjectOpen
            // 
            resources.ApplyResources(this.m_btnRoadProjectOpen, "m_btnRoadProjectOpen");
            this.m_btnRoadProjectOpen.CausesValidation = false;
            this.m_btnRoadProjectOpen.Image = ((System.Drawing.Image)(resources.GetObject("m_btnRoadProjectOpen.Image")));
            this.m_btnRoadProjectOpen.Location = new System.Drawing.Point(413, 112);
            this.m_btnRoadProjectOpen.Name = "m_btnRoadProjectOpen";
            this.m_btnRoadProjectOpen.Size = new System.Drawing.Size(25, 23);
            this.m_btnRoadProjectOpen.TabIndex = 9;
            this.m_btnRoadProjectOpen.Click += new System.EventHandler(this.RoadOpenButton_Click);
            // 
            // m_btnTerrainModelOpen
            // 
            resources.ApplyResources(this.m_btnTerrainModelOpen, "m_btnTerrainModelOpen");
            this.m_btnTerrainModelOpen.CausesValidation = false;
            this.m_btnTerrainModelOpen.Image = ((System.Drawing.Image)(resources.GetObject("m_btnTerrainModelOpen.Image")));
            this.m_btnTerrainModelOpen.Location = new System.Drawing.Point(413, 165);
            this.m_btnTerrainModelOpen.Name = "m_btnTerrainModelOpen";
            this.m_btnTerrainModelOpen.Size = new System.Drawing.Size(25, 23);
            this.m_btnTerrainModelOpen.TabIndex = 11;
            this.m_btnTerrainModelOpen.Click += new System.EventHandler(this.TerrainOpenButton_Click);
            // 
            // m_tunnelProjectLabel
            // 
            resources.ApplyResources(this.m_tunnelProjectLabel, "m_tunnelProjectLabel");
            this.m_tunnelProjectLabel.Location = new System.Drawing.Point(5, 9);
            this.m_tunnelProjectLabel.Name = "m_tunnelProjectLabel";
            this.m_tunnelProjectLabel.Size = new System.Drawing.Size(104, 20);
            this.m_tunnelProjectLabel.TabIndex = 14;
            this.m_tunnelProjectLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_btnTunnelProjectOpen
            // 
            resources.ApplyResources(this.m_btnTunnelProjectOpen, "m_btnTunnelProjectOpen");
            this.m_btnTunnelProjectOpen.Image = ((System.Drawing.Image)(resources.GetObject("m_btnTunnelProjectOpen.Image")));
            this.m_btnTunnelProjectOpen.Location = new System.Drawing.Point(413, 5);
            this.m_btnTunnelProjectOpen.Name = "m_btnTunnelProjectOpen";
            this.m_btnTunnelProjectOpen.Size = new System.Drawing.Size(25, 23);
            this.m_btnTunnelProjectOpen.TabIndex = 3;
            this.m_btnTunnelProjectOpen.Click += new System.EventHandler(this.TunnelProjectOpenButton_Click);
            // 
            // m_btnTunnelProjectNew
            // 
            resources.ApplyResources(this.m_btnTunnelProjectNew, "m_btnTunnelProjectNew");
            this.m_btnTunnelProjectNew.Image = ((System.Drawing.Image)(resources.GetObject("m_btnTunnelProjectNew.Image")));
            this.m_btnTunnelProjectNew.Location = new System.Drawing.Point(385, 5);
            this.m_btnTunnelProjectNew.Name = "m_btnTunnelProjectNew";
            this.m_btnTunnelProjectNew.Size = new System.Drawing.Size(25, 23);
            this.m_btnTunnelProjectNew.TabIndex = 2;
            this.m_btnTunnelProjectNew.Click += new System.EventHandler(this.m_btnTunnelProjectNewButton_Click);
            // 
            // m_btnTunnelProjectSave
            // 
            resources.ApplyResources(this.m_btnTunnelProjectSave, "m_btnTunnelProjectSave");
            this.m_btnTunnelProjectSave.Image = ((System.Drawing.Image)(resources.GetObject("m_btnTunnelProjectSave.Image")));
            this.m_btnTunnelProjectSave.Location = new System.Drawing.Point(354, 5);
            this.m_btnTunnelProjectSave.Name = "m_btnTunnelProjectSave";
            this.m_btnTunnelProjectSave.Size = new System.Drawing.Size(25, 23);
            this.m_btnTunnelProjectSave.TabIndex = 1;
            this.m_btnTunnelProjectSave.Click += new System.EventHandler(this.TunnelProjectSaveButton_Click);
            // 
            // m_btnTunnelGeometryDelete
            // 
            resources.ApplyResources(this.m_btnTunnelGeometryDelete, "m_btnTunnelGeometryDelete");
            this.m_btnTunnelGeometryDelete.Image = ((System.Drawing.Image)(resources.GetObject("m_btnTunnelGeometryDelete.Image")));
            this.m_btnTunnelGeometryDelete.Location = new System.Drawing.Point(354, 59);
            this.m_btnTunnelGeometryDelete.Name = "m_btnTunnelGeometryDelete";
            this.m_btnTunnelGeometryDelete.Size = new System.Drawing.Size(25, 23);
            this.m_btnTunnelGeometryDelete.TabIndex = 5;
            this.m_btnTunnelGeometryDelete.Click += new System.EventHandler(this.TunnelGeometryDeleteButton_Click);
            // 
            // m_cmbTunnelGeometryFile
            // 
            resources.ApplyResources(this.m_cmbTunnelGeometryFile, "m_cmbTunnelGeometryFile");
            this.m_cmbTunnelGeometryFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTunnelGeometryFile.Location = new System.Drawing.Point(6, 86);
            this.m_cmbTunnelGeometryFile.Name = "m_cmbTunnelGeometryFile";
            this.m_cmbTunnelGeometryFile.Size = new System.Drawing.Size(432, 21);
            this.m_cmbTunnelGeometryFile.TabIndex = 4;
            this.m_cmbTunnelGeometryFile.SelectedIndexChanged += new System.EventHandler(this.m_cmbTunnelGeometryFile_SelectedIndexChanged);
            // 
            // m_txtRoadProjectFile
            // 
            resources.ApplyResources(this.m_txtRoadProjectFile, "m_txtRoadProjectFile");
            this.m_txtRoadProjectFile.CausesValidation = false;
            this.m_txtRoadProjectFile.Location = new System.Drawing.Point(8, 139);
            this.m_txtRoadProjectFile.Name = "m_txtRoadProjectFile";
            this.m_txtRoadProjectFile.Size = new System.Drawing.Size(430, 20);
            this.m_txtRoadProjectFile.TabIndex = 8;
            this.m_txtRoadProjectFile.TextChanged += new System.EventHandler(this.m_txtRoadProjectFile_TextChanged);
            // 
            // m_cmbTunnelProjectFile
            // 
            resources.ApplyResources(this.m_cmbTunnelProjectFile, "m_cmbTunnelProjectFile");
            this.m_cmbTunnelProjectFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTunnelProjectFile.Location = new System.Drawing.Point(6, 32);
            this.m_cmbTunnelProjectFile.Name = "m_cmbTunnelProjectFile";
            this.m_cmbTunnelProjectFile.Size = new System.Drawing.Size(432, 21);
            this.m_cmbTunnelProjectFile.TabIndex = 0;
            this.m_cmbTunnelProjectFile.SelectedIndexChanged += new System.EventHandler(this.m_cmbTunnelProjectFile_SelectedIndexChanged);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(329, 277);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(50, 21);
            this.m_btnCancel.TabIndex = 13;
            // 
            // m_ShiftLogLabel
            // 
            resources.ApplyResources(this.m_ShiftLogLabel, "m_ShiftLogLabel");
            this.m_ShiftLogLabel.Location = new System.Drawing.Point(5, 222);
            this.m_ShiftLogLabel.Name = "m_ShiftLogLabel";
            this.m_ShiftLogLabel.Size = new System.Drawing.Size(152, 20);
            this.m_ShiftLogLabel.TabIndex = 5;
            this.m_ShiftLogLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_ShiftLogOpenButton
            // 
            resources.ApplyResources(this.m_ShiftLogOpenButton, "m_ShiftLogOpenButton");
            this.m_ShiftLogOpenButton.CausesValidation = false;
            this.m_ShiftLogOpenButton.Image = ((System.Drawing.Image)(resources.GetObject("m_ShiftLogOpenButton.Image")));
            this.m_ShiftLogOpenButton.Location = new System.Drawing.Point(413, 216);
            this.m_ShiftLogOpenButton.Name = "m_ShiftLogOpenButton";
            this.m_ShiftLogOpenButton.Size = new System.Drawing.Size(25, 23);
            this.m_ShiftLogOpenButton.TabIndex = 11;
            this.m_ShiftLogOpenButton.Click += new System.EventHandler(this.m_ShiftLogOpenButton_Click);
            // 
            // m_ShiftLogNewButton
            // 
            resources.ApplyResources(this.m_ShiftLogNewButton, "m_ShiftLogNewButton");
            this.m_ShiftLogNewButton.Image = ((System.Drawing.Image)(resources.GetObject("m_ShiftLogNewButton.Image")));
            this.m_ShiftLogNewButton.Location = new System.Drawing.Point(381, 216);
            this.m_ShiftLogNewButton.Name = "m_ShiftLogNewButton";
            this.m_ShiftLogNewButton.Size = new System.Drawing.Size(25, 23);
            this.m_ShiftLogNewButton.TabIndex = 6;
            this.m_ShiftLogNewButton.Click += new System.EventHandler(this.m_ShiftLogNewButton_Click);
            // 
            // m_txtShiftLogFile
            // 
            resources.ApplyResources(this.m_txtShiftLogFile, "m_txtShiftLogFile");
            this.m_txtShiftLogFile.CausesValidation = false;
            this.m_txtShiftLogFile.Location = new System.Drawing.Point(8, 245);
            this.m_txtShiftLogFile.Name = "m_txtShiftLogFile";
            this.m_txtShiftLogFile.Size = new System.Drawing.Size(430, 20);
            this.m_txtShiftLogFile.TabIndex = 10;
            this.m_txtShiftLogFile.TextChanged += new System.EventHandler(this.m_ShiftLogTextbox_TextChanged);
            // 
            // m_chkUseTerrainModel
            // 
            resources.ApplyResources(this.m_chkUseTerrainModel, "m_chkUseTerrainModel");
            this.m_chkUseTerrainModel.AutoSize = true;
            this.m_chkUseTerrainModel.Location = new System.Drawing.Point(361, 170);
            this.m_chkUseTerrainModel.Name = "m_chkUseTerrainModel";
            this.m_chkUseTerrainModel.Size = new System.Drawing.Size(45, 17);
            this.m_chkUseTerrainModel.TabIndex = 15;
            this.m_chkUseTerrainModel.UseVisualStyleBackColor = true;
            this.m_chkUseTerrainModel.CheckedChanged += new System.EventHandler(this.m_chkUseTerrainModel_CheckedChanged);
            // 
            // TunnelProjectSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(446, 305);
            this.Controls.Add(this.m_chkUseTerrainModel);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_cmbTunnelProjectFile);
            this.Controls.Add(this.m_txtRoadProjectFile);
            this.Controls.Add(this.m_cmbTunnelGeometryFile);
            this.Controls.Add(this.m_btnTunnelGeometryDelete);
            this.Controls.Add(this.m_btnTunnelProjectSave);
            this.Controls.Add(this.m_btnTunnelProjectNew);
            this.Controls.Add(this.m_btnTunnelProjectOpen);
            this.Controls.Add(this.m_tunnelProjectLabel);
            this.Controls.Add(this.m_ShiftLogOpenButton);
            this.Controls.Add(this.m_btnTerrainModelOpen);
            this.Controls.Add(this.m_btnRoadProjectOpen);
            this.Controls.Add(this.m_btnTunnelGeometryOpen);
            this.Controls.Add(this.m_ShiftLogNewButton);
            this.Controls.Add(this.m_btnTunnelGeometryNew);
            this.Controls.Add(this.m_btnProjectDlgHelp);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_ShiftLogLabel);
            this.Controls.Add(this.m_terrainModelLabel);
            this.Controls.Add(this.m_roadProjectLabel);
            this.Controls.Add(this.m_tunnelGeometryLabel);
            this.Controls.Add(this.m_txtShiftLogFile);
            this.Controls.Add(this.m_txtTerrainModelFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TunnelProjectSettingsForm";
            this.Text = "Tunnel Project Settings";
            this.Move += new System.EventHandler(this.PriveLiaProjectForm_Move);
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		/// <summary>
		/// A success message is shown only when saving works. SaveProjectFile reports failure
		/// itself.
		/// </summary>
		private void TunnelProjectSaveButton_Click(object sender, EventArgs e)
		{
			if (SaveProjectFile())
			{
				MessageBox.Show(this, "Project saved.", "Novapoint Tunnel",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Creates a project file, makes it the first entry in both project lists and selects it,
		/// which loads it.
		/// </summary>
		private void m_btnTunnelProjectNewButton_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog newFileDialog = CreateNewXmlFileDialog("New Tunnel Project"))
			{
				// Cleared before the dialog is shown, so the selection below does not add the new
				// file to the recently used list.
				m_DoSetMRU = false;
				if (newFileDialog.ShowDialog() == DialogResult.OK)
				{
					if ((m_ProjectFile != null) && m_ProjectFile.HasUnsavedChanges())
					{
						DialogResult result = MessageBox.Show(this, "Save changes to existing project file?", "Novapoint Tunnel",
							MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (result == DialogResult.Yes)
						{
							// MyProjectFileName still points at the old project here, because the
							// selection changes further down.
							m_ProjectFile.SaveAs(this.MyProjectFileName);
						}
					}

					String newFileName = AddXmlSuffix(newFileDialog.FileName);
					// An empty XML file with a NewDataSet root gives ProjectFile.Load something to
					// read when the selection changes.
					CreateDummyXMLFile(newFileName, "NewDataSet");
					// Removing and then inserting at 0 moves an existing entry to the front
					// instead of duplicating it. The visible entry is stored unshortened here.
					m_cmbTunnelProjectFile.Items.Remove(newFileName);
					m_cmbTunnelProjectFile.Items.Insert(0, newFileName);
					m_listFileNames.Items.Remove(newFileName);
					m_listFileNames.Items.Insert(0, newFileName);
					// The hidden list is updated first so that MyProjectFileName returns the new
					// path when the visible selection fires the handler.
					this.m_listFileNames.SelectedIndex = 0;
					this.m_cmbTunnelProjectFile.SelectedIndex = 0;
				}
			}
		}

		private void TunnelProjectOpenButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens a project through a file dialog. Unsaved changes to the current project
				// can be saved first, and then the chosen file is selected or added at the front
				// of the lists.
				OpenFileDialog openFileDialog = CreateOpenXmlFileDialog("Open Tunnel Project");
				// Presets the dialog to the second recently used entry when one exists.
				if (this.m_listFileNames.Items.Count > 1)
				{
					openFileDialog.FileName = this.m_listFileNames.Items[1].ToString();
				}

				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					string fileName = openFileDialog.FileName;
					if ((m_ProjectFile != null) && m_ProjectFile.HasUnsavedChanges())
					{
						DialogResult result = MessageBox.Show(this, "Save changes to existing project file?", "Novapoint Tunnel",
							MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (result == DialogResult.Yes)
						{
							m_ProjectFile.SaveAs(this.MyProjectFileName);
						}
					}
					// Looks the full path up in the hidden list. A match gives the same position
					// in the visible combo.
					int iIndex = this.m_listFileNames.Items.IndexOf(fileName);
					// Set so the project handler records the opened file as most recently used.
					m_DoSetMRU = true;
					if (iIndex != -1)
					{
						this.m_cmbTunnelProjectFile.SelectedIndex = iIndex;
						this.m_listFileNames.SelectedIndex = iIndex;
					}
					else
					{
					    this.m_listFileNames.Items.Insert(0, fileName);
						this.m_listFileNames.SelectedIndex = 0;
						// A new visible entry is shortened, while the hidden list gets the full
						// path at the same index.
						this.m_cmbTunnelProjectFile.Items.Insert(0, ReduceSizeOfFilename(fileName));
						this.m_cmbTunnelProjectFile.SelectedIndex = 0;
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception from the dialog or from loading the project is shown to the user
				// instead of propagating.
				string sMessage = "Exception caught while trying to open project file. Is the file a valid project file?" +
					Environment.NewLine + "Exception: " + ex.Message;
				MessageBox.Show(this, sMessage, "Exception caught",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Removes the selected geometry entry from the project's list after the user confirms. The
		/// file on disk is left untouched.
		/// </summary>
		private void TunnelGeometryDeleteButton_Click(object sender, EventArgs e)
		{
			if ( -1 == this.m_cmbTunnelGeometryFile.SelectedIndex )
				return;

			DialogResult result = MessageBox.Show(this, "Remove this tunnel geometry file from the list of files?", "Novapoint Tunnel",
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
			if (result != DialogResult.OK)
				return;

			int index     = m_cmbTunnelGeometryFile.SelectedIndex; 
			// Chooses the entry to select afterwards. With 3 items, deleting index 2 gives min(2,
			// 1) = 1, the new last item; deleting index 0 gives 0, the item that moves up.
			int indexAfter = Math.Min(index, m_cmbTunnelGeometryFile.Items.Count - 2);
			// When the last item is deleted, the selection is cleared first so the geometry
			// handler runs and empties the dependent fields.
			if (m_cmbTunnelGeometryFile.Items.Count == 1)
				m_cmbTunnelGeometryFile.SelectedIndex = -1;

			// All three stores are trimmed at the same index so they stay aligned.
			m_ProjectFile.RemoveStructurePathsAtIndex(index);
			m_cmbTunnelGeometryFile.Items.RemoveAt(index);
			m_listTunnelGeometryFiles.Items.RemoveAt(index);

			if (this.m_cmbTunnelGeometryFile.Items.Count > 0)
				this.m_cmbTunnelGeometryFile.SelectedIndex = indexAfter;
		}

		/// <summary>
		/// Creates a geometry file whose road, terrain and shift log paths are empty and whose
		/// terrain flag is false. The new entry is placed at index 0 in both combos.
		/// </summary>
		private void TunnelGeometryNewButton_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog newFileDialog = CreateNewXmlFileDialog("New Tunnel Geometry File"))
			{
				if (newFileDialog.ShowDialog() == DialogResult.OK)
				{
					String newFileName = AddXmlSuffix(newFileDialog.FileName);
					StructurePaths newStructurePaths = new StructurePaths(newFileName, "", "", "", false);
					m_ProjectFile.SetMostRecentlyUsedStructurePaths(newStructurePaths);

					// Writes an empty TunnelGeometry XML file at the chosen path.
					CreateDummyXMLFile(newFileName, "TunnelGeometry");

					m_cmbTunnelGeometryFile.Items.Insert(0, newFileName);
					m_listTunnelGeometryFiles.Items.Insert(0, newFileName);
					// Selecting index 0 fires the geometry handler, which reads m_ProjectFile's
					// entry at that same index.
					this.m_cmbTunnelGeometryFile.SelectedIndex = 0;
				}
			}
		}

		private void TunnelGeometryOpenButton_Click(object sender, EventArgs e)
		{
			OpenTunnelGeometry();
		}

		private void RoadOpenButton_Click(object sender, EventArgs e)
		{
			OpenRoadProject();
		}

		private void TerrainOpenButton_Click(object sender, EventArgs e)
		{
			OpenTerrain();
		}

		/// <summary>
		/// Called whenever the project selection changes. It updates the tooltip, clears the
		/// dependent fields, loads the project, rebuilds the geometry lists, records the project as
		/// recently used and updates the control states.
		/// </summary>
		private void m_cmbTunnelProjectFile_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( -1 != this.m_cmbTunnelProjectFile.SelectedIndex )
			{
				// The tooltip shows the full path even when the combo shows a shortened one.
				m_ProjectToolTip.SetToolTip(m_cmbTunnelProjectFile, this.m_listFileNames.Items[this.m_cmbTunnelProjectFile.SelectedIndex].ToString());
			}
			else
			{
				m_ProjectToolTip.SetToolTip(m_cmbTunnelProjectFile, "");
			}

			// Clears the geometry list and the dependent fields before loading, so values from the
			// previous project do not remain.
			m_cmbTunnelGeometryFile.Items.Clear();
			m_txtRoadProjectFile.Text = "";
			m_txtTerrainModelFile.Text = "";
			m_txtShiftLogFile.Text = "";

			this.QuietTerrainCheckChange(false);
            IsReducedSizeProjectName = false;

			// When Load returns null, a warning names the file. The previous m_ProjectFile is
			// kept, or a new one is created for that path if none exists.
			ProjectFile localProject = ProjectFile.Load(this.MyProjectFileName);
			if (localProject == null)
			{
				MessageBox.Show(this.MyProjectFileName, "Failed to Read Project File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				if (m_ProjectFile == null)
				{
					m_ProjectFile = ProjectFile.CreateNew(this.MyProjectFileName);
				}
			}
			else
			{
				m_ProjectFile = localProject;
			}

			// A fresh hidden list is filled so that its indexes match the visible geometry combo
			// and the project's StructurePaths order.
			this.m_listTunnelGeometryFiles    = new ComboBox();

			for (int i = 0; i != m_ProjectFile.GetNumberOfStructurePaths(); i++) 
			{
				StructurePaths currentPaths = m_ProjectFile.GetStructurePathsAtIndex(i);
				this.m_listTunnelGeometryFiles.Items.Add(currentPaths.GetTunnelGeometryPath());

				if(currentPaths.GetTunnelGeometryPath().Length > MaxSize)
					m_cmbTunnelGeometryFile.Items.Add(ReduceSizeOfFilename(currentPaths.GetTunnelGeometryPath()));
				else
					m_cmbTunnelGeometryFile.Items.Add(currentPaths.GetTunnelGeometryPath());

			}

			// Selecting the first geometry fires the geometry handler, which fills the road,
			// terrain and shift log fields.
			if( m_cmbTunnelGeometryFile.Items.Count > 0 )
				this.m_cmbTunnelGeometryFile.SelectedIndex = 0;
			else
				m_cmbTunnelGeometryFile.SelectedIndex = -1;

			if(this.m_DoSetMRU == true)
				SetMostRecentlyUsedProjectFile(this.MyProjectFileName);

			UpdateControlStates(1);
		}


		/// <summary>
		/// Called when the geometry selection changes. It fills the road, terrain and shift log
		/// fields from the selected StructurePaths entry.
		/// </summary>
		private void m_cmbTunnelGeometryFile_SelectedIndexChanged(object sender, EventArgs e)
		{
			// These setters clear only the text boxes. The full-path fields keep their old values
			// until they are overwritten below.
			this.MyRoadProjectFileName  = "";
			this.MyTerrainModelFileName = "";
			this.MyShiftLogFileName     = "";

			// With no geometry selected, only the tooltip is cleared and the control states are
			// refreshed.
			if (m_cmbTunnelGeometryFile.SelectedIndex == -1 || m_cmbTunnelGeometryFile.Items.Count == 0)
			{
				UpdateControlStates(0);
				this.m_GeometryToolTip.SetToolTip(this.m_cmbTunnelGeometryFile, "");
				return;
			}

			this.m_GeometryToolTip.SetToolTip(this.m_cmbTunnelGeometryFile, this.m_listTunnelGeometryFiles.Items[this.m_cmbTunnelGeometryFile.SelectedIndex].ToString());

			if (m_ProjectFile != null && m_ProjectFile.GetNumberOfStructurePaths() != 0)
			{
				// The visible index is used directly as the position in the project's
				// StructurePaths list.
				StructurePaths currentPaths = m_ProjectFile.GetStructurePathsAtIndex(m_cmbTunnelGeometryFile.SelectedIndex);

				this.m_listRoadProjectFile = currentPaths.GetRoadModelPath();
				// Setting Text fires TextChanged, which may shorten the displayed path. The flag
				// is then set again from the resulting text length.
				this.m_txtRoadProjectFile.Text = currentPaths.GetRoadModelPath();
				if(this.MyRoadProjectFileName.Length > MaxSize)
					IsReducedSizeRoadName = true;
				else
					IsReducedSizeRoadName = false;

				this.m_ListTerrainProjectFile = currentPaths.GetTerrainModelPath();
				// The full terrain path is kept either way. It is displayed only when the entry
				// uses a terrain model.
				this.m_txtTerrainModelFile.Text = currentPaths.GetUseTerrainModel() ? currentPaths.GetTerrainModelPath() : "";
				// The UseTerrainModel setter ticks the checkbox quietly, so the terrain text set
				// above is not rewritten.
				UseTerrainModel = currentPaths.GetUseTerrainModel();
				if(this.MyTerrainModelFileName.Length > MaxSize)
					IsReducedSizeTerrainName = true;
				else
					IsReducedSizeTerrainName = false;
				QuietTerrainCheckChange(currentPaths.GetUseTerrainModel());

				this.m_ListShiftLogFile = currentPaths.GetShiftLogPath();
				this.m_txtShiftLogFile.Text = currentPaths.GetShiftLogPath();
				if(this.MyShiftLogFileName.Length > MaxSize)
					IsReducedSizeShiftLogName = true;
				else
					IsReducedSizeShiftLogName = false;
			}
			UpdateControlStates(0);
		}

		/// <summary>
		/// Returns false when the dialog is cancelled. Otherwise it selects the chosen file if it
		/// is already listed, or adds it at the front of both lists and of the project.
		/// </summary>
		private bool OpenTunnelGeometry()
		{
			using (OpenFileDialog openGeometryDlg = CreateOpenXmlFileDialog("Open Tunnel Geometry File"))
			{
				if (openGeometryDlg.ShowDialog() != DialogResult.OK)
					return false;

				// Looks the chosen path up among the visible combo entries.
				int index = this.m_cmbTunnelGeometryFile.Items.IndexOf(openGeometryDlg.FileName);
				if (index != -1)
				{
					this.m_cmbTunnelGeometryFile.SelectedIndex = index;
				}
				else
				{
					StructurePaths structurePaths = new StructurePaths(openGeometryDlg.FileName, "", "", "", false);
					m_ProjectFile.SetMostRecentlyUsedStructurePaths(structurePaths);
					m_cmbTunnelGeometryFile.Items.Insert(0, ReduceSizeOfFilename(openGeometryDlg.FileName));
					m_listTunnelGeometryFiles.Items.Insert(0, openGeometryDlg.FileName);

					// After the insert, index 0 may already be selected even though the item there
					// has changed. Resetting to -1 first makes the assignment below fire
					// SelectedIndexChanged.
					if (m_cmbTunnelGeometryFile.SelectedIndex == 0)
					{
						m_cmbTunnelGeometryFile.SelectedIndex = -1;
					}

					m_cmbTunnelGeometryFile.SelectedIndex = 0;
				}

				// Rewrites the selected visible entry in shortened form. Paths of MaxSize
				// characters or fewer come back unchanged.
				m_cmbTunnelGeometryFile.Items[m_cmbTunnelGeometryFile.SelectedIndex] = ReduceSizeOfFilename(m_cmbTunnelGeometryFile.SelectedItem.ToString());
			}
			return true;
		}

		/// <summary>
		/// Stores the chosen shift log path as a full path, shows it shortened, and writes it into
		/// the current geometry's StructurePaths entry. It needs a selected geometry, and the
		/// button is enabled only then.
		/// </summary>
		private bool OpenShiftLog()
		{
			using (OpenFileDialog openShiftLogDlg = CreateOpenXmlFileDialog("Open Shift Log File"))
			{
				if (openShiftLogDlg.ShowDialog() != DialogResult.OK)
					return false;

				m_ListShiftLogFile = openShiftLogDlg.FileName;
				this.m_txtShiftLogFile.Text = ReduceSizeOfFilename(m_ListShiftLogFile);
				StructurePaths currentPaths = m_ProjectFile.GetStructurePathsAtIndex(m_cmbTunnelGeometryFile.SelectedIndex);
				currentPaths.SetShiftLogPath(m_ListShiftLogFile);
				m_ProjectFile.ReplaceStructurePathsAtIndex(m_cmbTunnelGeometryFile.SelectedIndex, currentPaths);
			}
			return true;
		}

		/// <summary>
		/// Sets the road project for the selected geometry. It then derives the terrain path from
		/// the road project through RefLine and writes both into the project.
		/// </summary>
		private bool OpenRoadProject()
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Filter = "GEN files (*.GEN)|*.GEN|All files (*.*)|*.*";
				openFileDialog.FilterIndex = 1;
				openFileDialog.RestoreDirectory = true;

				if (openFileDialog.ShowDialog() != DialogResult.OK)
					return false;

				// Drops the last four characters, the extension, so "C:\p\road.GEN" is stored as
				// "C:\p\road".
				String newRoadProjectFile = openFileDialog.FileName.Substring(0, openFileDialog.FileName.Length - 4);
				// Choosing the road project that is already set changes nothing and still counts
				// as success.
				if (this.MyRoadProjectFileName == newRoadProjectFile)
					return true;

				// Replacing a road project that is already set needs the user's confirmation.
				if ((this.MyRoadProjectFileName != "") && (MessageBox.Show(this, "Change road project for current tunnel geometry?", "Novapoint Tunnel",
					MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK))
					return false;

				structure.StructurePaths currentPaths = m_ProjectFile.GetStructurePathsAtIndex(m_cmbTunnelGeometryFile.SelectedIndex);
				this.m_listRoadProjectFile = newRoadProjectFile;
				this.m_txtRoadProjectFile.Text = newRoadProjectFile;
				if(this.m_listRoadProjectFile.Length > MaxSize)
				{
					IsReducedSizeRoadName = true;
					this.MyRoadProjectFileName = this.ReduceSizeOfFilename(m_listRoadProjectFile);
				}
				else
					IsReducedSizeRoadName = false;

				// The terrain path comes from the road project. It is displayed only when the
				// entry uses a terrain model.
				m_ListTerrainProjectFile = RefLine.GetTerrainFilePath(newRoadProjectFile);
				if (currentPaths.GetUseTerrainModel())
					this.m_txtTerrainModelFile.Text = m_ListTerrainProjectFile;
				else
					this.m_txtTerrainModelFile.Text = "";

				if(this.m_ListTerrainProjectFile.Length > MaxSize)
				{
					IsReducedSizeTerrainName = true;
					this.MyTerrainModelFileName = this.ReduceSizeOfFilename(m_ListTerrainProjectFile);
				}
				else
					IsReducedSizeTerrainName = false;

				QuietTerrainCheckChange(currentPaths.GetUseTerrainModel());

				currentPaths.SetRoadModelPath(m_listRoadProjectFile);
				currentPaths.SetTerrainModelPath(m_ListTerrainProjectFile);

				this.m_ProjectFile.ReplaceStructurePathsAtIndex(this.m_cmbTunnelGeometryFile.SelectedIndex, currentPaths);
				// Enables OK and the terrain controls now that a road project is set.
				UpdateControlStates(0);
				return true;
			}
		}

		/// <summary>
		/// Sets the terrain model for the selected geometry. The path is stored without its
		/// four-character extension and is linked to the current road project through RefLine.
		/// </summary>
		private bool OpenTerrain()
		{
			using (OpenFileDialog terrainFileDialog = new OpenFileDialog())
			{
				terrainFileDialog.Filter = "TMG files (*.TMG)|*.TMG|TMG files (*.*)|*.*";
				terrainFileDialog.FilterIndex = 1;
				terrainFileDialog.RestoreDirectory = true;

				if (terrainFileDialog.ShowDialog() != DialogResult.OK)
					return false;

				// Returns false without changes when the same name is picked again.
				if (this.MyTerrainModelFileName == terrainFileDialog.FileName)
					return false;

				m_ListTerrainProjectFile = terrainFileDialog.FileName.Substring(0, terrainFileDialog.FileName.Length - 4);
				this.m_txtTerrainModelFile.Text = m_ListTerrainProjectFile;
				// This setter writes shortened text into the box, which keeps its tooltip on the
				// full path.
				this.MyTerrainModelFileName = this.ReduceSizeOfFilename(m_ListTerrainProjectFile);
				// Ticks the checkbox quietly whenever a non-empty terrain path is set.
				QuietTerrainCheckChange((this.MyTerrainModelFileName.Trim().Length > 0));

				RefLine.SetTerrainFilePath(m_ListTerrainProjectFile, m_listRoadProjectFile);
				structure.StructurePaths currentPaths = m_ProjectFile.GetStructurePathsAtIndex(m_cmbTunnelGeometryFile.SelectedIndex);
				currentPaths.SetTerrainModelPath(m_ListTerrainProjectFile);
				m_ProjectFile.ReplaceStructurePathsAtIndex(m_cmbTunnelGeometryFile.SelectedIndex, currentPaths);
				return true;
			}
		}

		/// <summary>
		/// Collects the missing geometry, road .GEN and shift log files for the selected entry. The
		/// shift log is checked only when its path is set, and the terrain model is not checked.
		/// With one missing file the message reads "This file was not found:" followed by the path
		/// on an indented line; with several, each path goes on its own indented line.
		/// </summary>
		private bool ValidateTunnelProject(out string sErrorMsg)
		{
			structure.StructurePaths currentPaths = m_ProjectFile.GetStructurePathsAtIndex(m_cmbTunnelGeometryFile.SelectedIndex);

			List<string> missingFileNames = new List<string>();
			if (!currentPaths.TunnelGeometryFileExists())
			{
				missingFileNames.Add(currentPaths.GetTunnelGeometryPath());
			}

			if (!currentPaths.RoadModelFileExists())
			{
				missingFileNames.Add(currentPaths.GetRoadModelGenFilePath());
			}

			if ((currentPaths.GetShiftLogPath() != "") && (!currentPaths.ShiftLogFileExists()))
			{
				missingFileNames.Add(currentPaths.GetShiftLogPath());
			}

			if (missingFileNames.Count == 1)
			{
				sErrorMsg = "This file was not found:\n    " + missingFileNames[0];
				return false;
			}
			else if (missingFileNames.Count > 1)
			{
				sErrorMsg = "These files were not found:\n    " + String.Join("\n    ", missingFileNames.ToArray());
				return false;
			}

			sErrorMsg = "";
			return true;
		}

		private void SetMostRecentlyUsedProjectFile(string projectFile)
		{
			// Delegates to the static recently-used list kept by ProjectFile.
			structure.ProjectFile.SetMostRecentlyUsedPath(projectFile);
		}

		/// <summary>
		/// Handles OK. It restores full paths, validates the selected entry, then saves.
		/// DialogResult None keeps the dialog open after a validation or save failure, and a wait
		/// cursor is shown meanwhile.
		/// </summary>
		private void m_btnOK_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			// Must run before validation and saving, because SaveProjectFile reads the road and
			// shift log paths from the text boxes.
			this.SetBackTofullPathValues();

			string sErrorMsg;
			if (!ValidateTunnelProject(out sErrorMsg))
			{
				MessageBox.Show(this, sErrorMsg, "Invalid Project Properties",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.DialogResult = DialogResult.None;
				return;
			}

			if (SaveProjectFile())
			{
				// m_cmbTunnelProjectFile now refers to the full-path list, so its Text is the
				// unshortened project path.
				SetMostRecentlyUsedProjectFile(m_cmbTunnelProjectFile.Text);
				this.DialogResult = DialogResult.OK;
				return;
			}

			this.DialogResult = DialogResult.None;
		}

		/// <summary>
		/// Switches the form over to full paths. m_cmbTunnelProjectFile is repointed at the hidden
		/// full-path list while the on-screen combo stays as it is, and the text boxes get the
		/// stored full paths.
		/// </summary>
		private void SetBackTofullPathValues()
		{
			int index = m_cmbTunnelProjectFile.SelectedIndex;
			m_cmbTunnelProjectFile  = m_listFileNames;
			m_cmbTunnelProjectFile.SelectedIndex = index;

			this.IsReducedSizeRoadName      = false;
			this.IsReducedSizeTerrainName   = false;
			this.IsReducedSizeShiftLogName  = false;
			// From here on, the TextChanged handlers leave text as assigned, so the full paths are
			// not shortened again.
			this.IsSetBackToNormal          = true;

			m_txtRoadProjectFile.Text = this.m_listRoadProjectFile;

            // The terrain box is filled only when the checkbox is ticked. The next call then sets
            // the checkbox from whether the box holds any text.
            if (this.m_chkUseTerrainModel.Checked == true)
            {
                m_txtTerrainModelFile.Text = this.m_ListTerrainProjectFile;
            }
			
			m_txtShiftLogFile.Text = this.m_ListShiftLogFile;
			QuietTerrainCheckChange((m_txtTerrainModelFile.Text.Length > 0));

		}

		/// <summary>
		/// Saves the selected geometry's paths as the most recently used entry and writes the
		/// project. It needs a selected geometry entry. The road and shift log paths come from the
		/// text boxes and the terrain path from its field.
		/// </summary>
		private bool SaveProjectFile() 
		{
			structure.StructurePaths currentPaths = new StructurePaths(
				m_listTunnelGeometryFiles.Items[m_cmbTunnelGeometryFile.SelectedIndex].ToString(),
				m_txtRoadProjectFile.Text,
				this.m_ListTerrainProjectFile,
				m_txtShiftLogFile.Text,
				this.m_UseTerrainModel
			);

			m_ProjectFile.SetMostRecentlyUsedStructurePaths(currentPaths);
			if (!m_ProjectFile.SaveAs(this.MyProjectFileName))
			{
				MessageBox.Show(this, "Unable to save the project.", "Novapoint Tunnel",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			return true;
		}

		private void PriveLiaProjectForm_Move(object sender, System.EventArgs e)
		{
			// Refreshes the parent so it repaints while this dialog is moved over it.
			if ((m_pParentForm != null) )
			{
				m_pParentForm.Refresh();
			}
		}

		private void m_btnProjectDlgHelp_Click(object sender, EventArgs e)
		{
			// Opens help through NpNpEnv.WikiHelp with this dialog's topic number.
			NpNpEnv.WikiHelp(150050);
		}

		// Saving field value in tooltip and set text if not full size
		// Saving tooltip value

		private void m_txtRoadProjectFile_TextChanged(object sender, EventArgs e)
		{
			// The tooltip always shows the stored full path, not the possibly shortened text.
			m_RoadToolTip.SetToolTip(this.m_txtRoadProjectFile, this.m_listRoadProjectFile.ToString());

			// Shortening applies only until SetBackTofullPathValues runs.
			if (IsSetBackToNormal == false)
			{
				if(m_txtRoadProjectFile.Text.Length > MaxSize)
				{
					IsReducedSizeRoadName = true;
					m_txtRoadProjectFile.Text = this.ReduceSizeOfFilename(m_txtRoadProjectFile.Text);
				}
				else
					IsReducedSizeRoadName = false;
			}
		}
	
		private void m_txtTerrainModelFile_TextChanged(object sender, EventArgs e)
		{
			// Same approach as the road text box, using the stored full terrain path for the
			// tooltip.
			m_TerrainToolTip.SetToolTip(this.m_txtTerrainModelFile, this.m_ListTerrainProjectFile.ToString());

			if (IsSetBackToNormal == false)
			{
				if(m_txtTerrainModelFile.Text.Length > MaxSize)
				{
					IsReducedSizeTerrainName = true;
					m_txtTerrainModelFile.Text = this.ReduceSizeOfFilename(m_txtTerrainModelFile.Text);
				}
				else
					IsReducedSizeTerrainName = false;
			}
		}

        private void m_ShiftLogTextbox_TextChanged(object sender, EventArgs e)
        {
            // Same approach again, using the stored full shift log path.
            m_TerrainToolTip.SetToolTip(this.m_txtShiftLogFile, this.m_ListShiftLogFile.ToString());

            if (IsSetBackToNormal == false)
            {
                if (m_txtShiftLogFile.Text.Length > MaxSize)
                {
                    IsReducedSizeShiftLogName = true;
                    m_txtShiftLogFile.Text = this.ReduceSizeOfFilename(m_txtShiftLogFile.Text);
                }
                else
                    IsReducedSizeShiftLogName = false;
            }
        }

		/// <summary>
		/// Writes an XML declaration marked standalone and an empty root element with the given
		/// name. XmlTextWriter creates the file or overwrites an existing one.
		/// </summary>
		private void CreateDummyXMLFile(String fileName, String elementName)
		{
			using (XmlTextWriter tempWriter = new XmlTextWriter(fileName, System.Text.Encoding.UTF8))
			{
				tempWriter.Formatting = Formatting.Indented;
				tempWriter.WriteStartDocument(true);
				tempWriter.WriteStartElement(elementName);
				tempWriter.WriteEndElement();
				tempWriter.Close();
			}
		}

		/// <summary>
		/// Creates an empty ShiftLog XML file at the chosen path. It shows the path shortened and
		/// stores the full path in the selected geometry's StructurePaths entry.
		/// </summary>
		private void m_ShiftLogNewButton_Click(object sender, System.EventArgs e)
		{
			using (SaveFileDialog newFileDialog = CreateNewXmlFileDialog("New Shift Log File"))
			{
				if (newFileDialog.ShowDialog() != DialogResult.OK)
					return;

				this.m_ListShiftLogFile = newFileDialog.FileName;
				m_txtShiftLogFile.Text = this.ReduceSizeOfFilename(m_ListShiftLogFile);
				CreateDummyXMLFile(m_ListShiftLogFile, "ShiftLog");
				structure.StructurePaths currentPaths = m_ProjectFile.GetStructurePathsAtIndex(
					m_cmbTunnelGeometryFile.SelectedIndex);
				currentPaths.SetShiftLogPath(m_ListShiftLogFile);
				m_ProjectFile.ReplaceStructurePathsAtIndex(m_cmbTunnelGeometryFile.SelectedIndex, currentPaths);
			}
		}

		private void m_ShiftLogOpenButton_Click(object sender, System.EventArgs e)
		{
			OpenShiftLog();
		}

		/// <summary>
		/// Enables the controls along the chain project, then geometry, then road project. Example:
		/// with a project selected but no geometry, only the geometry combo and its New and Open
		/// buttons are enabled, apart from Save when there are unsaved changes. OK and the terrain
		/// checkbox also need a road project, and the terrain controls additionally need the
		/// checkbox ticked.
		/// </summary>
		private void UpdateControlStates(int iFlags)
		{
			bool bProjectFileSelected = (this.MyProjectFileName != "");
			bool bTunnelGeometrySelected = bProjectFileSelected && (this.MyTunnelGeometryFileName != "");
			bool bRoadProjectSelected = bTunnelGeometrySelected && (this.MyRoadProjectFileName != "");

			m_btnOK.Enabled = bRoadProjectSelected;
			m_chkUseTerrainModel.Enabled = bRoadProjectSelected;
			m_txtTerrainModelFile.Enabled = (bRoadProjectSelected && this.m_chkUseTerrainModel.Checked);
			m_btnTerrainModelOpen.Enabled = (bRoadProjectSelected && this.m_chkUseTerrainModel.Checked);
			m_btnRoadProjectOpen.Enabled = bTunnelGeometrySelected;
			m_txtRoadProjectFile.Enabled = bTunnelGeometrySelected;

			m_btnTunnelGeometryDelete.Enabled = bTunnelGeometrySelected;
			m_ShiftLogNewButton.Enabled = bTunnelGeometrySelected;
			m_ShiftLogOpenButton.Enabled = bTunnelGeometrySelected;
			m_txtShiftLogFile.Enabled = bTunnelGeometrySelected;

			m_btnTunnelGeometryNew.Enabled = bProjectFileSelected;
			m_btnTunnelGeometryOpen.Enabled = bProjectFileSelected;
			m_cmbTunnelGeometryFile.Enabled = bProjectFileSelected;

			m_btnTunnelProjectSave.Enabled = (bProjectFileSelected && m_ProjectFile.HasUnsavedChanges());
			// The project combo is usable only when there is something in it to choose.
			m_cmbTunnelProjectFile.Enabled = m_cmbTunnelProjectFile.Items.Count > 0;
		}

		/// <summary>
		/// Ticks or clears the checkbox without rewriting the terrain text. A counter is used
		/// rather than a bool so that nested calls still leave it above zero until the outermost
		/// one returns.
		/// </summary>
		private void QuietTerrainCheckChange(bool bChecked)
		{
			++m_TerrainCheckChange;
			m_chkUseTerrainModel.Checked = bChecked;
			--m_TerrainCheckChange;
		}

		/// <summary>
		/// The check is case-insensitive: "a.XML" is returned unchanged and "a" becomes "a.xml".
		/// Null and "" are returned as they are.
		/// </summary>
		private static string AddXmlSuffix(string fileName)
		{
			if ((fileName != null) && fileName != "" && (!fileName.ToLower().EndsWith(".xml")))
				return fileName + ".xml";

			return fileName;
		}

		/// <summary>
		/// The caller owns the returned dialog and is responsible for disposing it.
		/// </summary>
		private static OpenFileDialog CreateOpenXmlFileDialog(string title)
		{
			OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            openDialog.FilterIndex = 1;
            openDialog.RestoreDirectory = true;
			openDialog.Title = title;

			return openDialog;
		}

		private static SaveFileDialog CreateNewXmlFileDialog(string title)
		{
			SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            saveDialog.FilterIndex = 1;
            saveDialog.RestoreDirectory = true;
			saveDialog.Title = title;

			return saveDialog;
		}

		/// <summary>
		/// Disposes the owner's Structure and clears it, and does nothing when there is no owner.
		/// </summary>
		private void DebugCleanupStructure()
		{
			if (this.DebugTinStructure != null)
			{
				this.DebugTinStructure.Dispose();
				this.DebugTinStructure = null;
			}
		}

		/// <summary>
		/// Passes through to the owner's Structure. It returns null when there is no owner, and the
		/// setter does nothing then.
		/// </summary>
		private Structure DebugTinStructure
		{
			get 
			{ 
				if (m_StructureOwner != null)
				{
					return m_StructureOwner.Structure;
				}
				else
				{
					return null;
				}
			}
			set
			{ 
				if (m_StructureOwner != null)
				{
					m_StructureOwner.Structure = value;
				}
			}
		}

        /// <summary>
        /// Taken from the parent form in the second constructor.
        /// </summary>
        private Interfaces.IStructureOwner m_StructureOwner;

        /// <summary>
        /// Without both a project and a geometry selected, the checkbox change is ignored.
        /// Otherwise the terrain controls follow the checkbox and the flag that is saved is
        /// updated.
        /// </summary>
        private void m_chkUseTerrainModel_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_cmbTunnelProjectFile.SelectedIndex == -1)
                return;
            if (this.m_cmbTunnelGeometryFile.SelectedIndex == -1)
                return;
            this.m_txtTerrainModelFile.Enabled = this.m_chkUseTerrainModel.Checked;
            this.m_btnTerrainModelOpen.Enabled = this.m_chkUseTerrainModel.Checked;
            this.m_UseTerrainModel = this.m_chkUseTerrainModel.Checked;

            // Quiet changes stop here, after the Enabled states and the flag have been updated.
            if (this.m_TerrainCheckChange > 0)
                return;

            // When ticked, the box shows the stored terrain path, shortened if the flag says so.
            // When cleared, the box is emptied.
            if (this.m_chkUseTerrainModel.Checked == true && this.IsReducedSizeTerrainName == true) { this.m_txtTerrainModelFile.Text = this.ReduceSizeOfFilename(m_ListTerrainProjectFile); return; }
            if (this.m_chkUseTerrainModel.Checked == true)
            {
                this.m_txtTerrainModelFile.Text = this.m_ListTerrainProjectFile; return;
            }
            else
                this.m_txtTerrainModelFile.Text = "";
        }
	}
}
