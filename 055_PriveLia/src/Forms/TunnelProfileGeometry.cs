/*
 * Hosts the main tunnel cross-section window and the process entry point. Main splits the command
 * line into '|'-separated lumps and locks the tasks each lump names. For each lump it opens this
 * form, hands off to the geology, scanner-data or diary editors, runs an import without the main
 * window, or performs a version upgrade, and it releases every lock in a finally block. Inside the
 * form, the chainage spinner, the tunnel tree and the cross-section control share one current
 * reference line and chainage, and each chainage move rebuilds the cross-section's drawing
 * strategy. The structure comes from the most recently used project file or from a task GUID.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Globalization;

using structure;
using Novapoint.Environment.Wrapper;
using PriveLiaClassLibrary;
using PriveLiaClassLibrary.Controls;
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Source;
using PriveLiaClassLibrary.RockSupport;
using PriveLiaClassLibrary.PointCloudImport;
using PriveLiaClassLibrary.TunnelDCMImport;
using PriveLia.Source;
using PriveLia.RockSupport;
using DoubleTextBox = PriveLiaClassLibrary.Controls.DoubleTextBox;

namespace PriveLia.Forms
{
    /// <summary>
    /// The window that owns the structure and format manager; it passes itself to the cross-section
    /// control, the tree control and the project settings dialog, which call back into it through
    /// the two owner interfaces.
    /// </summary>
    public class TunnelProfileGeometry : Form , PriveLiaClassLibrary.Interfaces.IStructureOwner, PriveLiaClassLibrary.Interfaces.IFormManagerOwner
    {
        #region Members

        /// <summary>
        /// These option values line up with the positions in the CommandLineStrings array built in
        /// Main, from Design at 0 to Versioning at 7.
        /// </summary>
        public const int OPTION_DESIGN = 0;
        public const int OPTION_GEOROK = 1;
        public const int OPTION_SCANDT = 2;
        public const int OPTION_LGBOOK = 3;
        public const int OPTION_IMPORT = 4;
        public const int OPTION_BLASTS = 5;
        public const int OPTION_IMPORTSCANDT = 6;
        public const int OPTION_VERUPD = 7;

        /// <summary>
        /// Starts as a fresh project file and is replaced by the one picked in the project dialog
        /// or by the most recently used one loaded at startup.
        /// </summary>
        public ProjectFile m_ProjectFile = ProjectFile.CreateNew();
        // project members
        string                                              m_sProjectFileName = string.Empty;
        string												m_sCurrentTunnelGeometryName;							// tunnel 'profile' .xml file reference
        string                                              m_sShiftLogFileName = string.Empty;
        // road members
        string												m_sCurrentRoadModel;											// name of road file
        string												m_sCurrentTerrainModel;
        /// <summary>
        /// Copied from the most recently used path set at startup; the terrain file path itself is
        /// handed to RefLine before the structure loads.
        /// </summary>
        bool                                                m_UseTerrainModel = false;
        // ogranizing / drawing members
        Structure											m_structure = null;								// business container
        structure.Diary                                     m_Diary = null;                                     // shiftlog data
        PriveLiaClassLibrary.Controls.TunnelCrossSection							m_TunnelCrossSection;							// contains abilitiy to draw a complete tunnelprofile with all details
        PriveLia.Controls.CTunnelTreeCtrl											m_TunnelTreeCtrl;								// tunnel view manipulation
        PriveLia.Controls.FreeFormProfileControl                                    m_FreeFormProfileCtrl;
        PriveLiaClassLibrary.Controls.ScannedDataControl                                                m_SCDCtrl;

        /// <summary>
        /// Set to false around any code that changes the spinner's Minimum, Maximum or Value
        /// itself, so the ValueChanged and Validating handlers return at once instead of rebuilding
        /// the profile mid-update.
        /// </summary>
        bool												m_bTriggerChainageChangeEvent = true;			// indicator of wether we want a chainage change event to trigger or not
        /// <summary>
        /// True from just before InitializeComponent until the child controls are wired, so Paint
        /// draws nothing during construction.
        /// </summary>
        bool												m_bInitializingForm;											// make sure form initialization has complete before drawing
		/// <summary>
		/// Cleared while a project is being opened or when its files fail the existence check;
		/// Paint returns early while it is false.
		/// </summary>
		bool												m_bProjectFilesFound = true;					// indicates if we have sucessfully loaded all files
	    /// <summary>
	    /// True while the overlay form is shown; the chainage handler then forwards every chainage
	    /// change to that form.
	    /// </summary>
	    bool												m_bOverlayDialogOpen = false;
        int													m_nCurrentRefLineNo = 0;						// current refline number in display

        /// <summary>
        /// Stores per-project user settings such as the sticky drawing attributes, keyed by the
        /// task GUID in DCM mode and by the project file path otherwise.
        /// </summary>
        PriveLiaClassLibrary.Source.UserProjectPersistence                                           m_UserProjectPersistence;

        #endregion
        /// <summary>
        /// The setter also publishes the structure to the global singleton, which the Closing
        /// handler later uses to save the binder and model.
        /// </summary>
        public structure.Structure Structure { get { return m_structure; } set { m_structure = value; PriveLiaClassLibrary.Source.GlobalData.GetSingleton().CurrentStructure = value; } }
        public structure.Diary Diary { get { return m_Diary; } set { m_Diary = value; } }
        PriveLia.Controls.CTunnelTreeCtrl MyTreeCtrl { get { return m_TunnelTreeCtrl; } set { m_TunnelTreeCtrl = value; } }
        PriveLia.Controls.FreeFormProfileControl MyFreeFormProfileCtrl { get { return m_FreeFormProfileCtrl; } set { m_FreeFormProfileCtrl = value; } }
        ScannedDataControl MySCDCtrl { get { return m_SCDCtrl; } set { m_SCDCtrl = value; } }
        PriveLiaClassLibrary.Controls.TunnelCrossSection TunnelCrossSection { get { return m_TunnelCrossSection; } set { TunnelCrossSection = value; } }
        int CurrentRefLineNo { get { return m_nCurrentRefLineNo; } set { m_nCurrentRefLineNo = value; } }
	    bool TriggerChainageChangeEvent { get { return m_bTriggerChainageChangeEvent; } set { m_bTriggerChainageChangeEvent = value; } }
		string MyCurrentTerrainModel { get { return m_sCurrentTerrainModel; } set { m_sCurrentTerrainModel = value; } }
        bool UseTerrainModel { get { return m_UseTerrainModel; } set { m_UseTerrainModel = value; } }
	    /// <summary>
	    /// Registry location under which the window size is saved on closing and restored on load.
	    /// </summary>
	    private readonly string TunnelRegistryKey = Novapoint.Environment.Wrapper.NpEnviro.GetRegistryKey() + "\\Tunnel";
        private readonly string WindowSizeRegistryValue = "TunnelProfileGeometryWindowSize";
        private bool m_FirstTimeInit = true;

	    string MyCurrentRoadModel
        {
            get { return m_sCurrentRoadModel; }
            set { m_sCurrentRoadModel = value; }
        }

        string MyCurrentRoadTask
        {
            get; set;
        }
 	    /// <summary>
 	    /// Never returns null, so callers can pass it straight to file checks and string
 	    /// concatenation.
 	    /// </summary>
 	    string MyProjectFileName 
        { 
            get { return m_sProjectFileName==null ? "" : m_sProjectFileName; } 
            set { m_sProjectFileName = value; } 
        }

        /// <summary>
        /// Like the project name, a null geometry name reads as an empty string, which
        /// WriteGeometryFile treats as "no file to write".
        /// </summary>
        string MyTunnelGeometryFileName
        {
            get { return m_sCurrentTunnelGeometryName == null ? "" : m_sCurrentTunnelGeometryName; }
            set { m_sCurrentTunnelGeometryName = value; }
        }

        string MyShiftLogFileName { get { return m_sShiftLogFileName; } set { m_sShiftLogFileName = value; } }
        bool m_ReadOnly = false;
		/// <summary>
		/// A read-only form greys out Save, and its Closing handler skips the save prompt and
		/// deletes the scanner files marked for removal.
		/// </summary>
		public bool ReadOnly { 
			get {return m_ReadOnly;}
			set { m_ReadOnly = value; saveMenuItem.Enabled = !m_ReadOnly; }
		}

	
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool MessageBeep(int I);

        /// <summary>
        /// Configured once in the constructor and shared with the tree control; scanner-data
        /// loading and saving also pass it to their progress workers.
        /// </summary>
        FormatCommandManager m_FormatManager = new FormatCommandManager();
        FormatCommandManager FormatManager { get { return m_FormatManager; } }



        /// <summary>
        /// Non-null while the road-base editor is open, which stops a second one from being opened.
        /// </summary>
        RoadBaseEditor m_RBaseEdit = null;
        /// <summary>
        /// Full path of the last design export; the import dialog starts in its folder with its
        /// name preselected.
        /// </summary>
        string m_LatestExported = "";

        /// <summary>
        /// Called from Main before visual styles are enabled, so the process reports itself
        /// DPI-aware before any window exists.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetProcessDPIAware();

        #region Construction / Destruction

        /// <summary>
        /// TunnelProfileGeometry (Constructor) 
        /// </summary>
        public TunnelProfileGeometry()
		{
            #region Arrange
            // The UI culture is set before InitializeComponent so that ApplyResources picks up the
            // localized strings; an unknown culture name is ignored and the default culture stays.
            string cultureName = Novapoint.Environment.Wrapper.NpEnviro.GetUICultureName();
            if (cultureName != "")
            {
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(cultureName);
                }
                catch (Exception)
                {
                }
            }
            // The flag stays true until the child controls below are created and wired, so an
            // early Paint cannot reach controls that do not exist yet.
            m_bInitializingForm = true;
            InitializeComponent();

            m_stationNumberNumericUpDown.ValueChanged += new EventHandler(m_stationNumberNumericUpDown_ValueChanged);
            m_stationNumberNumericUpDown.Validating += new CancelEventHandler(m_stationNumberNumericUpDown_Validating);
            m_stationNumberNumericUpDown.KeyUp += new KeyEventHandler(m_stationNumberNumericUpDown_KeyUp);

            // The cross-section control must exist before the tree control, which receives it in
            // its constructor, and before LongitudinalUnit takes its drawing attributes.
            m_TunnelCrossSection = new TunnelCrossSection(this);
            structure.LongitudinalUnit.DrawingAttributes = m_TunnelCrossSection.DrawAttributes;

            m_TunnelCrossSection.UpdateGUI("Group", "PlanDrawButtons", TunnelCrossSection.GuiUpdateAction.ENABLE, "");
            // Drawing stays off until the structure has been loaded further down, then is switched
            // back on.
            m_TunnelCrossSection.DoNotDraw = true;

            m_TunnelCrossSection.Location = m_pnlTunnelCrossSection.Location;
            m_TunnelCrossSection.Size = m_pnlTunnelCrossSection.Size;
            this.m_definedTunnelProfilesGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {m_TunnelCrossSection});
            this.KeyDown += new KeyEventHandler(TunnelProfileGeometry_KeyDown);
            // The tree control, the scanner-data control and the free-form editor all sit at the
            // tree panel's position; only one of them is visible at a time.
            MyTreeCtrl = new PriveLia.Controls.CTunnelTreeCtrl(this, null, m_TunnelCrossSection);
            MyTreeCtrl.Location = m_pnlTunnelTreeView.Location;
            MyTreeCtrl.Size = m_pnlTunnelTreeView.Size;
            MyTreeCtrl.Enabled = true;

            MySCDCtrl = new ScannedDataControl();
            MySCDCtrl.Location = m_pnlTunnelTreeView.Location;

            // The free-form profile control is created inside InitializeComponent, so it is added
            // here together with the two controls made in this constructor.
            this.m_definedTunnelProfilesGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] { MyTreeCtrl, MySCDCtrl, MyFreeFormProfileCtrl });
			// The tree control drives the spinner: a range change calls SetMaxMinCurrentChainage,
			// a structure update calls UpdateDrawingStrategy with the chainage as sender, and a
			// move request goes through the same handler the overlay form uses.
			MyTreeCtrl.ChainageRange += new PriveLia.Controls.CTunnelTreeCtrl.ChainageRangeHandler(SetMaxMinCurrentChainage);
			MyTreeCtrl.StructureUpdated += new EventHandler(UpdateDrawingStrategy);
            MyTreeCtrl.RaiseRequestMoveToChainage += new EventHandler<RequestMoveToChainageEventArgs>(m_LXOverlayForm_RaiseRequestMoveToChainage);

            TunnelFormatManagerConfigurator.InitManager(m_FormatManager);
            MyTreeCtrl.FormatManager = FormatManager;

			// The cross-section control reports mouse coordinates and measured distances as
			// strings passed in the sender argument.
			EventHandler CSUpdateCoordinate = new EventHandler(UpdateCoordinate);
			m_TunnelCrossSection.CoordinateUpdate += CSUpdateCoordinate;
			EventHandler CSUpdateDistance = new EventHandler(UpdateDistance);
			m_TunnelCrossSection.DistanceUpdate +=CSUpdateDistance;
			EventHandler PlanDrawEvent = new EventHandler(this.m_TunnelCrossSection_PlanDrawingSelectionChanged);
			m_TunnelCrossSection.PlanDrawingSelectionChanged += new EventHandler(this.m_TunnelCrossSection_PlanDrawingSelectionChanged);
            // The spinner step comes from the step interval box, which starts at 2 in the
            // designer, so the arrows move two chainage units until the user edits it.
            m_stationNumberNumericUpDown.Increment = GetChainageStepInterval();
            m_bInitializingForm = false;
            #endregion Arrange
            m_UserProjectPersistence = new UserProjectPersistence();

            // Only a finished version-upgrade run returns a negative value; the constructor then
            // stops before the tab order, drawing attributes and title are touched.
            if (LoadStructureAndSetSomeValuesSoThisApplicationCanStart() < 0)
                return;

            // Tab index works when creation is done in runtime!
            MyFreeFormProfileCtrl.TabIndex = 1;
            MyTreeCtrl.TabIndex = 2;
            m_stationNumberNumericUpDown.TabIndex = 3;
            m_txtStepInterval.TabIndex = 4;
            m_btnCloseForm.TabIndex = 5;
            m_TunnelCrossSection.TabStop = false;
            // This line is ment to make sure that the dimension 
            // lines drawing attribute is off when application is started
            m_TunnelCrossSection.DrawAttributes.SetShowDimLines(false);
            // Drawing is enabled only now, after the structure, tree and reference line have been
            // set up by the load call.
            m_TunnelCrossSection.DoNotDraw = false;

            // A non-empty stored string restores the drawing attributes saved by the last Closing
            // of the same project.
            string s = m_UserProjectPersistence.Get("StickyDrawAttributes");
            if (s.Length > 0)
            {
                StickyAtt att = BaseDrawAtt.FromStickyAttString(s);
                m_TunnelCrossSection.DrawAttributes.SetStickyAtt(att);
            }

            // Automatic scanner-data mode gets a fixed title, any non-automatic mode appends the
            // task name looked up from the structure's task GUID, and AUTO leaves the designer
            // title unchanged.
            if (PriveLiaClassLibrary.Source.GlobalData.GetSingleton().ApplicationMode == (int)structure.Structure.ApplicationModes.AUTOTYPESCANNERDATA)
                this.Text = "ScannerDataTaskname TBA ... ";
            else if (PriveLiaClassLibrary.Source.GlobalData.GetSingleton().ApplicationMode != (int)structure.Structure.ApplicationModes.AUTO)
                this.Text = this.Text + " - " + structure.Structure.GetTaskName(m_structure.GetTunnelTaskGUID());
		}

        /// <summary>
        /// Ctrl+Alt+F11 opens a road model dump for reference line CurrentRefLineNo, but only when
        /// a fixed marker file exists on disk; otherwise the key is ignored.
        /// </summary>
        private void TunnelProfileGeometry_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.Alt && e.KeyCode == Keys.F11)
            {
                if (!System.IO.File.Exists(@"C:\Trash\AllowDebugging.txt"))
                    return;
                List<String> data = this.Structure.GetRefLinePtr(this.CurrentRefLineNo).DebugDumpAndAnalyseRoadModel();
                RoadTaskSectionsCheck f = new RoadTaskSectionsCheck();
                f.RoadDocData = data;
                f.Show(this);
            }
        }

        /// <summary>
        /// Commits typed text on a plain Enter. For example, with Minimum 100 and Maximum 500,
        /// typing "250" sets Value to 250 and fires ValueChanged, while "600" puts the current
        /// value back into the text.
        /// </summary>
        void m_stationNumberNumericUpDown_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter || (Int32)e.Modifiers != 0)
                return;

            decimal val;
            if (decimal.TryParse(m_stationNumberNumericUpDown.Text, out val))
            {
                if (val >= m_stationNumberNumericUpDown.Minimum && val <= m_stationNumberNumericUpDown.Maximum)
                    m_stationNumberNumericUpDown.Value = val;
                else
                    m_stationNumberNumericUpDown.Text = m_stationNumberNumericUpDown.Value.ToString();
            }
        }

		private void m_TunnelCrossSection_PlanDrawingSelectionChanged(object sender, EventArgs e)
		{
			int numOfSels = this.m_TunnelCrossSection.RefLine.GetAllRockSupport(true).Count;	
			numOfSels = this.m_TunnelCrossSection.RefLine.GetAllRockSupport(false).Count;	
		}

        /// <summary>
        /// Converts the step box's double into the decimal the spinner needs; an unconvertible
        /// value throws, which the TextChanged handler reports.
        /// </summary>
        private decimal GetChainageStepInterval()
        {
            return System.Convert.ToDecimal(m_txtStepInterval.DoubleValue);
        }

        /// <summary>
        /// A type of 0 reads the current value, 1 the maximum and 2 the minimum; any other number
        /// falls back to the current value.
        /// </summary>
        private decimal GetChainageNo(int nValueType)
        {
            string ChainageValue = m_stationNumberNumericUpDown.Value.ToString();
            switch (nValueType)
            {
                case 0: { break; }
                case 1: { ChainageValue = m_stationNumberNumericUpDown.Maximum.ToString(); break; }
                case 2: { ChainageValue = m_stationNumberNumericUpDown.Minimum.ToString(); break; }
                default: { break; }
            }

            // Both '.' and ',' become the current culture's decimal separator before parsing.
            // Under a culture whose separator is ',', the value 123.5 prints as "123,5", the
            // replacements leave it unchanged and the parse returns 123.5.
            ChainageValue = ChainageValue.Trim().Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            ChainageValue = ChainageValue.Trim().Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            ChainageValue = CFormManager.RemoveThousandsSeparator(ChainageValue);

            return decimal.Parse(ChainageValue, NumberStyles.Number);
        }

        /// <summary>
        /// The data manager is cleared before the structure is disposed, and setting Structure to
        /// null also clears the global current structure through the property setter.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (Structure != null)
                {
                    Structure.DataManager.Clear();
                    Structure.Dispose();
                    Structure = null;
                }
			}
			base.Dispose( disposing );
		}

        #endregion Construction / Destruction

        #region Eventhandling methods (others)

        /// <summary>
        /// Set to 2 by the Diary command; Load switches to the scanner-data control only when it
        /// equals 1.
        /// </summary>
        static int C_Mode = 0;
        /// <summary>
        /// Empty means a file-based project; otherwise it holds the task GUID taken from the
        /// command line, and geometry writes go to the task instead of a file.
        /// </summary>
        static string C_GUID = "";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
		static void Main() 
		{
            // The culture is set here too because this runs before any form exists.
            string cultureName = NpEnviro.GetUICultureName();
            if (cultureName != "")
            {
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureName);
                }
                catch (Exception)
                {
                }
            }
			SetProcessDPIAware();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

            #region Arrange / Variables/ Objects
            // The command word at argument 1 is compared against these strings in this order to
            // pick the application mode.
            string[] CommandLineStrings = new string[] { 
                "Design", "GeologyRockSupport", "ScannerData", "Diary", "Import", "BlastImport", "ImportScannerData", "Versioning" };

			bool bLeaveLikeAnASAP = false;
            Application.EnableVisualStyles();
			StringBuilder TitleSB = new StringBuilder();
            StringBuilder errMsg = new StringBuilder();
            ArrayList accumulatingLocksTG = new ArrayList();
            Application.DoEvents();
            #endregion Arrange / Variables
            try
            {
                #region Get Command Argumants / Hadle Edge cases
                // Commandline argumentet skal angive arbejdstype
                // 0 - Lave optegningsmodel
                // 1 - Geologi
                // 2 - Scanerdata
                // 3 - Shiftlog Registrering
                // 4 - Import
                // 5 - Blasts Import
                // 6 - Scanner Data Import
                // 7 - Version Upgrade
                // Ændre Flag hvis GUID angent på kommandolinie.
                try
                {
                    string[] CommandLineArg = Environment.GetCommandLineArgs();
                    // The application's own subfolders are appended to PATH before any structure
                    // call so that native libraries loaded later from those folders can be found.
                    string PathEntry = Environment.GetEnvironmentVariable("PATH") + ";" +
                            NpEnviro.GetAppPath() + @"\base\presentationengine;" +
                            NpEnviro.GetAppPath() + @"\base\presentationengine\Presenters;" +
                            NpEnviro.GetAppPath() + @"\binaries;" +
                            NpEnviro.GetAppPath() + @"\resources;" +
                            NpEnviro.GetAppPath() + @"\base\presentationengine\tools;" + 
                            NpEnviro.GetAppPath() + @"\np_acad;" +
                            NpEnviro.GetAppPath() + @"\np_acad\autocad;" +
                            NpEnviro.GetAppPath() + @"\np_acad\grunn\symb;" +
                            NpEnviro.GetAppPath() + @"\np_acad\waterway\symb\common\nav-mark;";

                    Environment.SetEnvironmentVariable("PATH", PathEntry);

                    // Base start-up must run before the temp purge and before any task lookup,
                    // lock or load below.
                    Structure.StructureBaseStartup();

                    string errorTempFiles;
                    // A result of 0 means the temp folder could not be purged; a trailing
                    // backslash is dropped from the reported path and the program ends without
                    // processing any command.
                    if (Structure.PurgeTempDirectoryForTunnelDCM(out errorTempFiles) == 0)
                    {
                        if (errorTempFiles.Length > 0 && errorTempFiles[errorTempFiles.Length - 1] == '\\')
                            errorTempFiles = errorTempFiles.Substring(0, errorTempFiles.Length - 1);
                        errorTempFiles = Properties.Resources.strErrorCannotPurge + errorTempFiles;
                        string caption = PriveLia.Properties.Resources.strErrorCannotPurgeCaption;
                        MessageBox.Show(errorTempFiles, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        return;
                    }

                    // These lists collect import messages and error codes across all lumps so the
                    // final import can report them together.
                    C_AM = new ArrayList();
                    C_AXM = new ArrayList();
                    C_ERRCODE = new ArrayList();

                    string[][] lumpsOfArguments = CommandSplit(CommandLineArg);

                    for (int fileIndex = 0; fileIndex < lumpsOfArguments.Length; ++fileIndex)
                    {
                        CommandLineArg = lumpsOfArguments[fileIndex];

                        // A lump needs at least the executable, a command word and a GUID or "x";
                        // a shorter lump ends the whole run, not just that lump.
                        if (CommandLineArg.Length <= 2)
                        {
                            C_CmdLineArgs = new string[0];
                            return;
                        }
                        else
                        {
                            TitleSB.Append(CommandLineArg[1] + " ");
                            // Every argument after the command word is copied, and arguments from
                            // the fourth onward are also joined onto the file name. Given
                            // {"exe","Import","G","C:\My","data.xml"}, the copy is
                            // {"G","C:\My","data.xml"} and its second entry becomes "C:\My
                            // data.xml".
                            C_CmdLineArgs = new string[CommandLineArg.Length - 2];
                            for (int i = 0; i < C_CmdLineArgs.Length; i++)
                            {
                                C_CmdLineArgs[i] = CommandLineArg[i + 2];
                                TitleSB.Append(C_CmdLineArgs[i] + " ");
                                if (i >= 2)
                                    C_CmdLineArgs[1] += " " + C_CmdLineArgs[i];
                            }
                            // "x" in the GUID slot means no task; any other value switches on DCM
                            // mode and is checked against the active model, where -6 ends the run
                            // with a message.
                            if (CommandLineArg.Length > 2 && CommandLineArg[2] != "x")
                            {
                                C_GUID = CommandLineArg[2];
                                GlobalData.GetSingleton().IsDCM = true;
                                int success = structure.Structure.IsTaskInActiveModel(C_GUID);
                                if (success == -6)
                                {
                                    MessageBox.Show(null, Properties.Resources.strErrorQuadriModelNotActive,
                                            Properties.Resources.strErrorQuadriModelNotActiveCaption,
                                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                            DebugDocForm debugForm = new DebugDocForm();
                            debugForm.Heading = "Novapoint Tunnel Command line:";
                            debugForm.Message = TitleSB.ToString();

                            // Holding Shift at start-up shows the assembled command line first,
                            // and cancelling that dialog ends the run before any task is locked.
                            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                                if (debugForm.ShowDialog() == DialogResult.Cancel)
                                    return;

                            // Locks from every lump add up in one list so the finally block can
                            // release them all. A first element of "¤" means locking failed, and
                            // each later entry holds an identifier and a label separated by '¤'.
                            accumulatingLocksTG.AddRange(structure.Structure.LockAppropriateTasks(C_GUID));
                            if (accumulatingLocksTG.Count > 0 && (string)accumulatingLocksTG[0] == "¤")
                            {
                                string msg = "";
                                for (int i = 1; i < accumulatingLocksTG.Count; i++)
                                {
                                    string objectMarker = (string)accumulatingLocksTG[i];
                                    // The identifier's first character is dropped to form the
                                    // resource key. An entry "Kabc¤Road" shows "Road" followed by
                                    // the text of resource "strErrLockingFailedabc".
                                    string objectGUID = objectMarker.Substring(0, objectMarker.IndexOf('¤'));
                                    objectMarker = objectMarker.Substring(objectGUID.Length + 1);

                                    objectGUID = "strErrLockingFailed" + objectGUID.Substring(1);
                                    msg += objectMarker + " : " + Utilities.GetResourceString(objectGUID) + "\r\n";
                                }
                                MessageBox.Show(msg, Properties.Resources.strFailedToLockTasksHeading,
                                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                // Clearing the list keeps the finally block from trying to unlock
                                // tasks that were never locked.
                                accumulatingLocksTG.Clear();
                                return;
                            }

                            // AUTO is the default; the branches below replace it with a specific
                            // mode where one applies.
                            PriveLiaClassLibrary.Source.GlobalData.GetSingleton().ApplicationMode = (int)Structure.ApplicationModes.AUTO;
                            string majorMismatchCaption = structure.Structure.IsVersionUpgradeRequired(C_GUID, structure.Structure.GetMajorVersion(), structure.Structure.GetMinorVersion());
                            // A non-empty caption names a dependent task that needs upgrading
                            // first, and the run ends without opening anything.
                            if (majorMismatchCaption.Length > 0)
                            {
                                majorMismatchCaption = String.Format(Properties.Resources.strWarningUpgradeDependentDesignTask, majorMismatchCaption);
                                MessageBox.Show(null, majorMismatchCaption,
                                        Properties.Resources.strWarningUpgradeDependenDesignTaskHeading,
                                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }

                            #endregion Get Command Arguments / Handle Edge Cases
                            #region Construct and run Form


                            // Design keeps AUTO mode when the GUID slot is "x" and otherwise runs
                            // in tunnel design mode on the given task; the form blocks in
                            // Application.Run until closed.
                            if (CommandLineArg.Length <= 1 || CommandLineArg[1] == CommandLineStrings[0])
                            {
                                if (CommandLineArg[2] != "x")
                                    GlobalData.GetSingleton().ApplicationMode = (int)Structure.ApplicationModes.DESIGN_TUNNEL;
                                if (C_GUID.Length > 0)
                                    PriveLiaClassLibrary.Source.GlobalData.GetSingleton().TaskGUID = C_GUID;
                                TunnelProfileGeometry f = new TunnelProfileGeometry();
                                Application.Run(f);
                            }
                            else if (CommandLineArg[1] == CommandLineStrings[1])
                            {
                                GlobalData.GetSingleton().ApplicationMode = (int)Structure.ApplicationModes.GEOLOGIC_REGISTRATION;
                                GeologyEditingFormController.OpenWithDCMGUID(C_GUID);
                            }
                            else if (CommandLineArg[1] == CommandLineStrings[2])
                            {
                                GeologyEditingFormController.OpenScannerDataWithDCMGUID(C_GUID);
                            }
                            else if (CommandLineArg[1] == CommandLineStrings[3])
                            {
                                // The structure created here is not kept; the diary editor is
                                // opened on the task GUID.
                                C_Mode = 2;
                                GlobalData.GetSingleton().ApplicationMode = (int)Structure.ApplicationModes.SHIFTLOG_REGISTRATION;
                                structure.Structure s = new structure.Structure((int)structure.Structure.ApplicationModes.SHIFTLOG_REGISTRATION);
                                GeologyEditingFormController.OpenDiaryWithDCMGUID(C_GUID);
                            }
                            else if (CommandLineArg[1] == CommandLineStrings[4])
                            {
                                // Import needs a fourth argument, the file name, which has already
                                // been joined from any space-split pieces into C_CmdLineArgs[1].
                                if (CommandLineArg.Length < 4)
                                {
                                    MessageBox.Show(String.Format("{0} {1}", Properties.Resources.strNoFilenameGivenOnCommandLine,
                                            Properties.Resources.strImportCannotBeRun), Properties.Resources.strCaptionImportFailure,
                                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    System.Environment.ExitCode = (int)DESIGN_TUNNEL_EXIT_CODES.TUNNEL_APPLICATION_ERROR;
                                    return;
                                }
                                else
                                {
                                    // Only the last lump is final, so errors from earlier import
                                    // lumps are held back and reported together with the last one.
                                    System.Environment.ExitCode = DoFileImportToDCM(C_GUID, C_CmdLineArgs[1], (int)Structure.ApplicationModes.FILE_IMPORT,
                                                                                   (fileIndex == lumpsOfArguments.Length-1));
                                }
                            }
                            else if (CommandLineArg[1] == CommandLineStrings[5]) //BlastImport
                            {
                                if (CommandLineArg.Length < 4)
                                {
                                    MessageBox.Show(String.Format("{0} {1}", Properties.Resources.strNoFilenameGivenOnCommandLine,
                                            Properties.Resources.strBlastImportCannotBeRun), Properties.Resources.strCaptionImportFailure,
                                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    System.Environment.ExitCode = (int)DESIGN_TUNNEL_EXIT_CODES.TUNNEL_APPLICATION_ERROR;
                                    return;
                                }
                                else
                                {
                                    System.Environment.ExitCode = DoFileImportToDCM(C_GUID, C_CmdLineArgs[1], (int)Structure.ApplicationModes.BLASTS_IMPORT,
                                                                                   (fileIndex == lumpsOfArguments.Length - 1));
                                }
                            }
                            else if (CommandLineArg[1] == CommandLineStrings[6]) //ImportScannerData
                            {
                                if (CommandLineArg.Length < 4)
                                {
                                    MessageBox.Show(String.Format("{0} {1}", Properties.Resources.strNoFilenameGivenOnCommandLine,
                                            Properties.Resources.strBlastImportCannotBeRun), Properties.Resources.strCaptionImportFailure,
                                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    System.Environment.ExitCode = (int)DESIGN_TUNNEL_EXIT_CODES.TUNNEL_APPLICATION_ERROR;
                                    return;
                                }
                                else
                                {
                                    System.Environment.ExitCode = DoFileImportToDCM(C_GUID, C_CmdLineArgs[1], (int)Structure.ApplicationModes.SCANNEDDATA_IMPORT,
                                                                                   (fileIndex == lumpsOfArguments.Length - 1));
                                }
                            }
                            else if (CommandLineArg[1] == CommandLineStrings[7])
                            {
                                if (CommandLineArg.Length < 4)
                                {
                                    MessageBox.Show(null, "A version number must be provided when the \"Versioning\" option is being used. Please contact support.",
                                                "Novapoint Tunnel", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    System.Environment.ExitCode = (int)DESIGN_TUNNEL_EXIT_CODES.TUNNEL_APPLICATION_ERROR;
                                    return;
                                }
                                else
                                {
                                    // The raw fourth argument is stored as the target version, and
                                    // the upgrade runs at once and ends the run without processing
                                    // further lumps.
                                    PriveLiaClassLibrary.Source.GlobalData.GetSingleton().UpgradeVersion = CommandLineArg[3];
                                    System.Environment.ExitCode = DoVersionUpgrade(C_GUID, C_CmdLineArgs[1]);
                                    return;
                                }
                            }
                            else
                            {
                                // An unknown command word lists every valid word in the error
                                // message and ends the run.
                                StringBuilder sb = new StringBuilder();
                                for (int i = 0; i < CommandLineStrings.Length; i++)
                                    sb.Append(CommandLineStrings[i] + "\r\n");
                                MessageBox.Show(String.Format(Properties.Resources.strCommandLineArgumentIsInvalid,
                                                                CommandLineArg[1], sb.ToString()),
                                                Properties.Resources.strInvalidApplicationOption,
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }

                            structure.Structure.StructureBaseShutdown();
                        }
                    }
     #endregion Construct and run Form
                }
                #region Catch / Finally
                catch (Exception ex)
                {
                    // Any exception shows its message and stack trace and makes the finally block
                    // call Application.Exit after the locks are released.
                    string msg = "Exception caught:" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine + "PriveLia will exit.";
                    MessageBox.Show(msg, "Application Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    bLeaveLikeAnASAP = true;
                }
            }
            finally
            {
                // UnLockAppropriateTasks returns the entries it could not release; if any are
                // left, they are listed to the user.
                if (accumulatingLocksTG.Count > 0)
                    accumulatingLocksTG = structure.Structure.UnLockAppropriateTasks(accumulatingLocksTG);

                if (accumulatingLocksTG.Count > 0)
                {
                    errMsg.Clear();
                    errMsg.Append(Properties.Resources.strFailedToReleaseLocks + "\r\n\r\n");
                    for (int i = 0; i < accumulatingLocksTG.Count; i++)
                        errMsg.Append((string)accumulatingLocksTG[i] + "\r\n");
                    MessageBox.Show(errMsg.ToString(), Properties.Resources.strFailedToReleaseLocksHeading,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                if (bLeaveLikeAnASAP)
                    Application.Exit();
            }
            #endregion Catch / Finally
        }

        /// <summary>
        /// Splits the argument vector on '|' into separate command lumps, so one launch can run
        /// several commands in sequence. Text before a bar closes the current lump and text after
        /// it opens the next. Each new lump starts with a fixed executable name, so index 1 is
        /// always the command word, just as in the real argument vector. For example,
        /// {"exe","Import","G","a.xml|Import","G","b.xml"} gives {"exe","Import","G","a.xml"} and
        /// {"PriveLia.exe","Import","G","b.xml"}.
        /// </summary>
        static string[][] CommandSplit(string[] sCmd)
        {
            ArrayList single = new ArrayList();
            ArrayList multiple = new ArrayList();
            string[][] result;

            string[] transfer;
            int barPos;

            // Each bar closes the current lump; the text before it ends that lump and the text
            // after it starts the next one.
            for (int i = 0; i < sCmd.Length; ++i)
            {
                if ((barPos = sCmd[i].IndexOf("|")) >= 0)
                {
                    if (barPos > 0)
                    {
                        single.Add(sCmd[i].Substring(0, barPos));
                        sCmd[i] = sCmd[i].Substring(barPos + 1);
                    }
                    transfer = new string[single.Count];
                    for (barPos = 0; barPos < single.Count; ++barPos)
                        transfer[barPos] = (string)single[barPos];
                    multiple.Add(transfer);
                    single.Clear();
                    single.Add("PriveLia.exe");
                }
                // Every argument, or the remainder after a bar, goes into the lump being built, so
                // after the loop the last lump still needs to be closed below.
                single.Add(sCmd[i]);
            }
            transfer = new string[single.Count];
            for (barPos = 0; barPos < single.Count; ++barPos)
                transfer[barPos] = (string)single[barPos];
            multiple.Add(transfer);

            result = new string[multiple.Count][];
            for (int i = 0; i < multiple.Count; ++i)
                result[i] = (string[])multiple[i];
            return result;
        }

        /// <summary>
        /// DoFileImport - Handles IMPORT / BlastImport and ImportScannerData command
        /// </summary>
        static int DoFileImportToDCM(string sGUID, string sTunnelFile, int iType, bool bFinal)
        {
            string cultureName = NpEnviro.GetUICultureName();
            // The feature-ID check reads the file before anything else; a file that contains the
            // tag makes the import fail with TUNNEL_IMPORT_ERROR.
            if (CheckForFeatureIDBug(sTunnelFile) == "")
                return (int)DESIGN_TUNNEL_EXIT_CODES.TUNNEL_IMPORT_ERROR;
            if (cultureName != "")
            {
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureName);
                }
                catch (Exception)
                {
                }
            }

            StringBuilder sbID = new StringBuilder(); //DCM object GUIDS will be entered here
            StringBuilder sbOD = new StringBuilder(); //DCM object's Designator (protocol) will be entered here 
            // Sniffs the file content to tell the progress worker what kind of data it holds.
            string sType = ApparentFileType(sTunnelFile);

            ProgressForm fom = new ProgressForm();
            // The caption follows the import type, and for a plain file import it follows the
            // category of the target task.
            if (iType == (int)Structure.ApplicationModes.BLASTS_IMPORT)
                fom.Text = Properties.Resources.CaptionImportingTunnelRounds;
            else if (iType == (int)Structure.ApplicationModes.SCANNEDDATA_IMPORT)
                fom.Text = Properties.Resources.CaptionImportingScannerData;
            else
                switch (structure.Structure.GetTaskCategory(sGUID))
                {
                    case (int)Structure.ApplicationModes.GEOLOGIC_REGISTRATION:
                        { fom.Text = Properties.Resources.CaptionImportingTunnelRegistrations; break; }
                    case (int)Structure.ApplicationModes.SHIFTLOG_REGISTRATION:
                        { fom.Text = Properties.Resources.CaptionImportingTunnelShiftlog; break; }
                    case (int)Structure.ApplicationModes.AUTOTYPESCANNERDATA:
                        { fom.Text = Properties.Resources.CaptionImportingScannerData; break; }
                    default:
                        {fom.Text = Properties.Resources.CaptionImportingTunnelGeometry; break; }
                }

            // The worker does the import while the progress dialog is shown modally; cancelling
            // maps to the application-error exit code.
            fom.ProgressWorker = new TunnelDCMProgressWorker(sGUID, sTunnelFile, sType, iType);
            fom.InterruptedByUser = (int)DESIGN_TUNNEL_EXIT_CODES.TUNNEL_APPLICATION_ERROR;
            fom.TheProgressBar.Visible = false;
            fom.ShowDialog();
            // The worker's messages and codes are added to the static lists, so several lumps
            // build up one combined result.
            C_AM.AddRange(((TunnelDCMProgressWorker)(fom.ProgressWorker)).DCMImportErrMsg);
            C_AXM.AddRange(((TunnelDCMProgressWorker)(fom.ProgressWorker)).DCMImportExtErrMsg);
            C_ERRCODE.AddRange(((TunnelDCMProgressWorker)(fom.ProgressWorker)).DCMImportErrCodes);

            // Success is reported only on the final call and only when no messages or codes were
            // collected from any lump.
            if (C_AM.Count == 0 && C_ERRCODE.Count == 0 && bFinal)
            {
                Structure.ProcessInfo(ProcessInfoType.INFO,
                        Properties.Resources.strImportFinishedWithoutErrors);
            }
            else if (bFinal)
            {
                for (int i = 0; i < C_AM.Count; ++i)
                    Structure.ProcessInfo(ProcessInfoType.ERROR,
                            (string)C_AM[i]);
                for (int i = 0; i < C_ERRCODE.Count; ++i)
                {
                    // Only TUNNEL_REFERENCES_FILE_ERROR has a formatted message, and only when it
                    // carries exactly two arguments; other codes produce no extra line.
                    ErrorCode value = (ErrorCode)C_ERRCODE[i];
                    ArrayList vars = value.Arguments;
                    switch (value.Code)
                    {
                        case ErrorCodes.TUNNEL_REFERENCES_FILE_ERROR:
                        if (vars.Count == 2)
                            Structure.ProcessInfo(ProcessInfoType.ERROR,
                                String.Format(Properties.Resources.strErrCode_TUNNEL_REFERENCES_FILE_ERROR_X_X,
                                    vars[0], vars[1]));
                        break;
                    }
                }
                // A final call with errors returns the import-error code, while a non-final call
                // returns OK even if errors were collected, because they wait for the final call.
                return (int)DESIGN_TUNNEL_EXIT_CODES.TUNNEL_IMPORT_ERROR;
            }
            return (int)DESIGN_TUNNEL_EXIT_CODES.TUNNEL_IMPORT_OK;
        }

        /// <summary>
        /// DoVersionUpgrade will only be called as the result of a command line passed to this application.
        /// </summary>
        /// <param name="sGUID"></param>
        /// <param name="sVersion"></param>
        /// <returns></returns>
        static int DoVersionUpgrade(string sGUID, string sVersion)
        {
            // Constructing the form runs the load routine, which in upgrade mode converts the task
            // and writes it; the form is never shown and the result is always 0.
            PriveLiaClassLibrary.Source.GlobalData.GetSingleton().ApplicationMode = 
                    (int)Structure.ApplicationModes.VERSION_UPGRADE;
            if (C_GUID.Length > 0)
                PriveLiaClassLibrary.Source.GlobalData.GetSingleton().TaskGUID = C_GUID;
            TunnelProfileGeometry f = new TunnelProfileGeometry();
            return 0;
        }

        /// <summary>
        /// Import messages, extended messages and error codes filled by DoFileImportToDCM and kept
        /// for the whole process.
        /// </summary>
        static ArrayList C_AM;
        static ArrayList C_AXM;
        static ArrayList C_ERRCODE;
        /// <summary>
        /// Arguments after the command word, with the file name joined from any space-split pieces
        /// in entry 1; entry 0 is the GUID slot.
        /// </summary>
        static string[] C_CmdLineArgs;

        static string ApparentFileType(string sFileName)
        {
	        // old XML format check
	        StreamReader sr = new StreamReader(sFileName);
            // Reads the whole file and checks markers in a fixed order, so a file containing both
            // a NewDataSet and a TunnelGeometry element is reported as a project.
            string sXML = sr.ReadToEnd();
	        long sPos = sXML.IndexOf("<NewDataSet");
	        if (sPos>0)
		       return "Project";
	        sPos = sXML.IndexOf("<TunnelGeometry");
            if (sPos > 0)
                return "TunnelGeometry";
            // This last check matches the word anywhere in the text, not only as an element name.
            sPos = sXML.IndexOf("Diary");
            if (sPos > 0)
                return "Diary";
            return "Unknown";
        }

        static string CheckForFeatureIDBug(string sFile)
        {
            string sFil = System.IO.File.ReadAllText(sFile);
            string start = "<DCMFeatureID>";
            string end = "</DCMFeatureID>";
            int sPos;
            int ePos;
            int count = 0;
            // Each pass cuts one opening-to-closing tag pair out of the in-memory text and counts
            // it. With two complete pairs the count is 2 and the message reports two instances.
            while (true)
            {
                sPos = sFil.IndexOf(start);
                if (sPos < 0)
                    break;
                ePos = sFil.IndexOf(end, sPos);
                // An opening tag without a closing tag ends the scan and returns the file name, so
                // the import goes ahead.
                if (ePos < 0)
                {
                    return sFile;
                }
                string sX = sFil.Substring(0, sPos) + sFil.Substring(ePos + end.Length);
                sFil = sX;
                ++count;
            }
            if (count > 0)
            {
                string msg = "Your import file '" + sFile + "' contains " + count.ToString() +
                    " instances of the " + start + " XML tag. This is due to a bug in an earlier version of the NP Tunnel Export " +
                    "functionality. The file cannot be imported. You can solve the problem by removing all of these XML tags " +
                    "from the file manually and then import again. An example of such an XML tag is:\r\n\r\n" +
                    "<DCMFeatureID>F0001790005-000000314001</DCMFeatureID>\r\n\r\nRemove all lines looking like this (i.e. starting with '<DCMFeatureID>'), save the file, " +
                    "and try importing again.";
                MessageBox.Show(msg, "Error when reading import file", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // An empty result tells DoFileImportToDCM to give up with the import-error code.
                return "";

            }
            return sFile;
        }
		#endregion Eventhandling methods (others)

        #region Automatic Generated

        private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label roadL;
		private System.Windows.Forms.MenuItem openProjectDialog;
		private System.Windows.Forms.MenuItem saveMenuItem;
		private System.Windows.Forms.MenuItem closeMenuItem;
		private System.Windows.Forms.MenuItem aboutMenuItem;
		private System.Windows.Forms.MenuItem shortAboutInfo;
		private System.Windows.Forms.MenuItem projectMenu;
		private System.Windows.Forms.MenuItem helpMenu;
        private System.Windows.Forms.MenuItem designXMLExportMenuItem;
        private System.Windows.Forms.MenuItem designXMLImportMenuItem;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Label definedL1;
		private System.Windows.Forms.CheckBox m_toChainageNoCheckBox;
		private System.Windows.Forms.ContextMenu m_tunnelProfileContextMenu;
		private System.Windows.Forms.GroupBox m_definedTunnelProfilesGroupBox;
		private System.Windows.Forms.Panel m_panel2;
		private System.Windows.Forms.MenuItem m_removeProfileContextMenu;
        private System.Windows.Forms.MenuItem m_editProfileContextMenu;
		private System.Windows.Forms.StatusBar m_statusBar;
		private System.Windows.Forms.StatusBarPanel m_statusBarXCoord;
		private System.Windows.Forms.StatusBarPanel m_statusBarYCoord;
		private System.Windows.Forms.StatusBarPanel m_statusBarMessage;
		private IContainer components;
		private System.Windows.Forms.MenuItem m_insertProfileAfterContextMenu;
		private System.Windows.Forms.MenuItem m_insertProfileBeforeContextMenu;
		private System.Windows.Forms.StatusBarPanel m_statusBarArea;
		private System.Windows.Forms.StatusBarPanel m_statusBarRotation;
		private System.Windows.Forms.StatusBarPanel m_statusBarDistance;
		private System.Windows.Forms.Label labelFirstChainage;
		private System.Windows.Forms.Label labelLastChainage;
        private DoubleTextBox textBoxLastChainage;
        private DoubleTextBox textBoxFirstChainage;
		private System.Windows.Forms.Panel m_pnlTunnelCrossSection;
		private System.Windows.Forms.Button BtnDebugButton;
		private System.Windows.Forms.MenuItem OpenProfileLibrary;
		private System.Windows.Forms.MenuItem NicheTypeDefinition;
        private System.Windows.Forms.MenuItem NicheTypeDefinition2;
        private System.Windows.Forms.MenuItem CrossConnectionDefinition;
		private System.Windows.Forms.Panel m_pnlTunnelTreeView;
		private System.Windows.Forms.Label m_lblStepInterval;
        private CNumberTextBox m_txtStepInterval;
		private System.Windows.Forms.TextBox textBoxRoadModel;
		private System.Windows.Forms.Button m_btnCloseForm;
        private CMyNumericUpDown m_stationNumberNumericUpDown;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem menuItem11;
        private LandXMLOverlayForm m_LXOverlayForm;

        #endregion

        #region Automatic Generated Methods

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TunnelProfileGeometry));
            this.roadL = new System.Windows.Forms.Label();
            this.m_definedTunnelProfilesGroupBox = new System.Windows.Forms.GroupBox();
            this.m_stationNumberNumericUpDown = new PriveLiaClassLibrary.Controls.CMyNumericUpDown();
            this.m_txtStepInterval = new PriveLiaClassLibrary.Controls.CNumberTextBox();
            this.m_lblStepInterval = new System.Windows.Forms.Label();
            this.m_pnlTunnelTreeView = new System.Windows.Forms.Panel();
            this.m_pnlTunnelCrossSection = new System.Windows.Forms.Panel();
            this.definedL1 = new System.Windows.Forms.Label();
            this.m_tunnelProfileContextMenu = new System.Windows.Forms.ContextMenu();
            this.m_insertProfileBeforeContextMenu = new System.Windows.Forms.MenuItem();
            this.m_insertProfileAfterContextMenu = new System.Windows.Forms.MenuItem();
            this.m_removeProfileContextMenu = new System.Windows.Forms.MenuItem();
            this.m_editProfileContextMenu = new System.Windows.Forms.MenuItem();
            this.m_toChainageNoCheckBox = new System.Windows.Forms.CheckBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.projectMenu = new System.Windows.Forms.MenuItem();
            this.openProjectDialog = new System.Windows.Forms.MenuItem();
            this.saveMenuItem = new System.Windows.Forms.MenuItem();
            this.closeMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.OpenProfileLibrary = new System.Windows.Forms.MenuItem();
            this.NicheTypeDefinition = new System.Windows.Forms.MenuItem();
            this.NicheTypeDefinition2 = new System.Windows.Forms.MenuItem();
            this.CrossConnectionDefinition = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.helpMenu = new System.Windows.Forms.MenuItem();
            this.designXMLExportMenuItem = new System.Windows.Forms.MenuItem();
            this.designXMLImportMenuItem = new System.Windows.Forms.MenuItem();
            this.aboutMenuItem = new System.Windows.Forms.MenuItem();
            this.shortAboutInfo = new System.Windows.Forms.MenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.m_panel2 = new System.Windows.Forms.Panel();
            this.BtnDebugButton = new System.Windows.Forms.Button();
            this.textBoxRoadModel = new System.Windows.Forms.TextBox();
            this.textBoxFirstChainage = new PriveLiaClassLibrary.Controls.DoubleTextBox();
            this.textBoxLastChainage = new PriveLiaClassLibrary.Controls.DoubleTextBox();
            this.labelLastChainage = new System.Windows.Forms.Label();
            this.labelFirstChainage = new System.Windows.Forms.Label();
            this.m_btnCloseForm = new System.Windows.Forms.Button();
            this.m_statusBar = new System.Windows.Forms.StatusBar();
            this.m_statusBarMessage = new System.Windows.Forms.StatusBarPanel();
            this.m_statusBarDistance = new System.Windows.Forms.StatusBarPanel();
            this.m_statusBarRotation = new System.Windows.Forms.StatusBarPanel();
            this.m_statusBarArea = new System.Windows.Forms.StatusBarPanel();
            this.m_statusBarXCoord = new System.Windows.Forms.StatusBarPanel();
            this.m_statusBarYCoord = new System.Windows.Forms.StatusBarPanel();
            this.m_definedTunnelProfilesGroupBox.SuspendLayout();
            this.m_panel2.SuspendLayout();
            this.KeyPreview = true;
            ((System.ComponentModel.ISupportInitialize)(this.m_stationNumberNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarRotation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarXCoord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarYCoord)).BeginInit();
            this.SuspendLayout();
            // 
            // roadL
            // 
            resources.ApplyResources(this.roadL, "roadL");
            this.roadL.Name = "roadL";
            // 
            // m_definedTunnelProfilesGroupBox
            // 
            resources.ApplyResources(this.m_definedTunnelProfilesGroupBox, "m_definedTunnelProfilesGroupBox");
            this.m_definedTunnelProfilesGroupBox.Controls.Add(this.m_stationNumberNumericUpDown);
            this.m_definedTunnelProfilesGroupBox.Controls.Add(this.m_txtStepInterval);
            this.m_definedTunnelProfilesGroupBox.Controls.Add(this.m_lblStepInterval);
            this.m_definedTunnelProfilesGroupBox.Controls.Add(this.m_pnlTunnelTreeView);
            this.m_definedTunnelProfilesGroupBox.Controls.Add(this.m_pnlTunnelCrossSection);
            this.m_definedTunnelProfilesGroupBox.Controls.Add(this.definedL1);
            this.m_definedTunnelProfilesGroupBox.Name = "m_definedTunnelProfilesGroupBox";
            this.m_definedTunnelProfilesGroupBox.TabStop = false;
            this.m_definedTunnelProfilesGroupBox.Paint += new System.Windows.Forms.PaintEventHandler(this.m_definedTunnelProfilesGroupBox_Paint);
            // 
            // m_stationNumberNumericUpDown
            // 
            resources.ApplyResources(this.m_stationNumberNumericUpDown, "m_stationNumberNumericUpDown");
            this.m_stationNumberNumericUpDown.Name = "m_stationNumberNumericUpDown";
            // 
            // m_txtStepInterval
            // 
            resources.ApplyResources(this.m_txtStepInterval, "m_txtStepInterval");
            this.m_txtStepInterval.DoubleValue = 2;
            this.m_txtStepInterval.MyShowValidationErrorMsg = false;
            this.m_txtStepInterval.Name = "m_txtStepInterval";
            this.m_txtStepInterval.TextChanged += new System.EventHandler(this.m_txtStepInterval_TextChanged);
            // 
            // m_lblStepInterval
            // 
            resources.ApplyResources(this.m_lblStepInterval, "m_lblStepInterval");
            this.m_lblStepInterval.Name = "m_lblStepInterval";
            // 
            // m_pnlTunnelTreeView
            // 
            resources.ApplyResources(this.m_pnlTunnelTreeView, "m_pnlTunnelTreeView");
            this.m_pnlTunnelTreeView.Name = "m_pnlTunnelTreeView";
            // 
            // m_pnlTunnelCrossSection
            // 
            resources.ApplyResources(this.m_pnlTunnelCrossSection, "m_pnlTunnelCrossSection");
            this.m_pnlTunnelCrossSection.Name = "m_pnlTunnelCrossSection";
            this.m_pnlTunnelCrossSection.Paint += new System.Windows.Forms.PaintEventHandler(this.m_pnlTunnelCrossSection_Paint);
            // 
            // definedL1
            // 
            resources.ApplyResources(this.definedL1, "definedL1");
            this.definedL1.Name = "definedL1";
            // 
            // m_insertProfileBeforeContextMenu
            // 
            this.m_insertProfileBeforeContextMenu.Index = -1;
            resources.ApplyResources(this.m_insertProfileBeforeContextMenu, "m_insertProfileBeforeContextMenu");
            // 
            // m_insertProfileAfterContextMenu
            // 
            this.m_insertProfileAfterContextMenu.Index = -1;
            resources.ApplyResources(this.m_insertProfileAfterContextMenu, "m_insertProfileAfterContextMenu");
            // 
            // m_removeProfileContextMenu
            // 
            this.m_removeProfileContextMenu.Index = -1;
            resources.ApplyResources(this.m_removeProfileContextMenu, "m_removeProfileContextMenu");
            // 
            // m_editProfileContextMenu
            // 
            this.m_editProfileContextMenu.Index = -1;
            resources.ApplyResources(this.m_editProfileContextMenu, "m_editProfileContextMenu");
            // 
            // m_toChainageNoCheckBox
            // 
            resources.ApplyResources(this.m_toChainageNoCheckBox, "m_toChainageNoCheckBox");
            this.m_toChainageNoCheckBox.Name = "m_toChainageNoCheckBox";
            this.m_toChainageNoCheckBox.TabStop = false;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.projectMenu,
            this.menuItem1,
            this.menuItem2,
            this.helpMenu});
            // 
            // projectMenu
            // 
            this.projectMenu.Index = 0;
            this.projectMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.openProjectDialog,
            this.saveMenuItem,
            this.closeMenuItem,
            this.designXMLExportMenuItem,
            this.designXMLImportMenuItem});
            resources.ApplyResources(this.projectMenu, "projectMenu");
            // 
            // openProjectDialog
            // 
            this.openProjectDialog.Index = 0;
            this.openProjectDialog.Visible = !PriveLiaClassLibrary.Source.GlobalData.GetSingleton().IsDCM;
            resources.ApplyResources(this.openProjectDialog, "openProjectDialog");
            this.openProjectDialog.Click += new System.EventHandler(this.openProjectDialog_Click);
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Index = 1;
            this.saveMenuItem.Visible = true;
            resources.ApplyResources(this.saveMenuItem, "saveMenuItem");
            this.saveMenuItem.Click += new System.EventHandler(this.saveMenuItem_Click);
            // 
            // closeMenuItem
            // 
            this.closeMenuItem.Index = 2;
            resources.ApplyResources(this.closeMenuItem, "closeMenuItem");
            this.closeMenuItem.Click += new System.EventHandler(this.closeMenuItem_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.OpenProfileLibrary,
            this.NicheTypeDefinition,
            this.NicheTypeDefinition2,
            this.CrossConnectionDefinition,
            this.menuItem10,
            this.menuItem11});
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // OpenProfileLibrary
            // 
            this.OpenProfileLibrary.Index = 0;
            resources.ApplyResources(this.OpenProfileLibrary, "OpenProfileLibrary");
            this.OpenProfileLibrary.Click += new System.EventHandler(this.openProfileLibrary_Click);
            // 
            // NicheTypeDefinition
            // 
            this.NicheTypeDefinition.Index = 1;
            resources.ApplyResources(this.NicheTypeDefinition, "NicheTypeDefinition");
            this.NicheTypeDefinition.Click += new System.EventHandler(this.nicheTypeDefinition_Click);
            this.NicheTypeDefinition.Visible = false;
            // 
            // NicheTypeDefinition2
            // 
            this.NicheTypeDefinition2.Index = 2;
            resources.ApplyResources(this.NicheTypeDefinition2, "NicheTypeDefinition2");
            this.NicheTypeDefinition2.Click += new System.EventHandler(this.NicheTypeDefinition2_Click);
            this.NicheTypeDefinition.Visible = false;
            // 
            // CrossConnectionDefinition
            // 
            this.CrossConnectionDefinition.Index = 3;
            resources.ApplyResources(this.CrossConnectionDefinition, "CrossConnectionDefinition");
            this.CrossConnectionDefinition.Click += new System.EventHandler(this.CrossConnectionDefinition_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem6,
            this.menuItem7,
            this.menuItem8,
            this.menuItem3,
            this.menuItem4,
            this.menuItem5,
            this.menuItem9});
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 0;
            resources.ApplyResources(this.menuItem6, "menuItem6");
            this.menuItem6.Click += new System.EventHandler(this.startNPE_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 1;
            resources.ApplyResources(this.menuItem7, "menuItem7");
            this.menuItem7.Click += new System.EventHandler(this.startSurveyData_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 2;
            this.menuItem8.Visible = !GlobalData.GetSingleton().IsDCM;
            resources.ApplyResources(this.menuItem8, "menuItem8");
            this.menuItem8.Click += new System.EventHandler(this.startSurveyData_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 4;
            this.menuItem10.Visible = true;
            resources.ApplyResources(this.menuItem10, "menuItem10");
            this.menuItem10.Click += new System.EventHandler(this.DesignUserProfile);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 5;
            this.menuItem11.Visible = true;
            resources.ApplyResources(this.menuItem11, "menuItem11");
            this.menuItem11.Click += new System.EventHandler(this.DesignRoadBaseProfiles);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 3;
            resources.ApplyResources(this.menuItem3, "menuItem3");
            this.menuItem3.Visible = !GlobalData.GetSingleton().IsDCM;
            this.menuItem3.Click += new System.EventHandler(this.rockSupportMenuItem_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 4;
            resources.ApplyResources(this.menuItem4, "menuItem4");
            this.menuItem4.Visible = !GlobalData.GetSingleton().IsDCM;
            this.menuItem4.Click += new System.EventHandler(this.rockSupportReportMenuItem_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 5;
            resources.ApplyResources(this.menuItem5, "menuItem5");
            this.menuItem5.Visible = !GlobalData.GetSingleton().IsDCM;
            this.menuItem5.Click += new System.EventHandler(this.registerGeologyMenuItem_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 6;
            resources.ApplyResources(this.menuItem9, "menuItem9");
            this.menuItem9.Click += new System.EventHandler(this.loadLandXmlOverlay);
            // 
            // helpMenu
            // 
            this.helpMenu.Index = 3;
            this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.aboutMenuItem,
            this.shortAboutInfo});
            resources.ApplyResources(this.helpMenu, "helpMenu");
            // 
            // designXMLExportMenuItem
            // 
            this.designXMLExportMenuItem.Index = 3;
            this.designXMLExportMenuItem.Visible = true;
            resources.ApplyResources(this.designXMLExportMenuItem, "designXMLExportMenuItem");
            this.designXMLExportMenuItem.Click += new System.EventHandler(this.designExportXML_Click);
            // 
            // designXMLImportMenuItem
            // 
            this.designXMLImportMenuItem.Index = 4;
            this.designXMLImportMenuItem.Visible = true;
            resources.ApplyResources(this.designXMLImportMenuItem, "designXMLImportMenuItem");
            this.designXMLImportMenuItem.Click += new System.EventHandler(this.designImportXML_Click);
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Index = 0;
            resources.ApplyResources(this.aboutMenuItem, "aboutMenuItem");
            this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
            // 
            // shortAboutInfo
            // 
            this.shortAboutInfo.Index = 1;
            resources.ApplyResources(this.shortAboutInfo, "shortAboutInfo");
            this.shortAboutInfo.Click += new System.EventHandler(this.shortAboutInfo_Click);
            // 
            // m_panel2
            // 
            resources.ApplyResources(this.m_panel2, "m_panel2");
            this.m_panel2.Controls.Add(this.BtnDebugButton);
            this.m_panel2.Controls.Add(this.textBoxRoadModel);
            this.m_panel2.Controls.Add(this.textBoxFirstChainage);
            this.m_panel2.Controls.Add(this.textBoxLastChainage);
            this.m_panel2.Controls.Add(this.labelLastChainage);
            this.m_panel2.Controls.Add(this.labelFirstChainage);
            this.m_panel2.Controls.Add(this.roadL);
            this.m_panel2.Controls.Add(this.m_btnCloseForm);
            this.m_panel2.Name = "m_panel2";
            // 
            // BtnDebugButton
            // 
            resources.ApplyResources(this.BtnDebugButton, "BtnDebugButton");
            this.BtnDebugButton.Name = "BtnDebugButton";
            this.BtnDebugButton.UseVisualStyleBackColor = true;
            this.BtnDebugButton.Click += new System.EventHandler(this.BtnDebugButton_Click);
            // 
            // textBoxRoadModel
            // 
            resources.ApplyResources(this.textBoxRoadModel, "textBoxRoadModel");
            this.textBoxRoadModel.Name = "textBoxRoadModel";
            this.textBoxRoadModel.ReadOnly = true;
            // 
            // textBoxFirstChainage
            // 
            resources.ApplyResources(this.textBoxFirstChainage, "textBoxFirstChainage");
            this.textBoxFirstChainage.Name = "textBoxFirstChainage";
            this.textBoxFirstChainage.NumberOfDesimals = 3;
            this.textBoxFirstChainage.ReadOnly = true;
            // 
            // textBoxLastChainage
            // 
            resources.ApplyResources(this.textBoxLastChainage, "textBoxLastChainage");
            this.textBoxLastChainage.Name = "textBoxLastChainage";
            this.textBoxLastChainage.NumberOfDesimals = 3;
            this.textBoxLastChainage.ReadOnly = true;
            // 
            // labelLastChainage
            // 
            resources.ApplyResources(this.labelLastChainage, "labelLastChainage");
            this.labelLastChainage.Name = "labelLastChainage";
            // 
            // labelFirstChainage
            // 
            resources.ApplyResources(this.labelFirstChainage, "labelFirstChainage");
            this.labelFirstChainage.Name = "labelFirstChainage";
            // 
            // m_btnCloseForm
            // 
            resources.ApplyResources(this.m_btnCloseForm, "m_btnCloseForm");
            this.m_btnCloseForm.Name = "m_btnCloseForm";
            this.m_btnCloseForm.Click += new System.EventHandler(this.FormCloseButton_Click);
            // 
            // MyFreeFormProfileCtrl
            // 
            this.MyFreeFormProfileCtrl = new PriveLia.Controls.FreeFormProfileControl();
            this.MyFreeFormProfileCtrl.Location = this.m_pnlTunnelTreeView.Location;
            this.MyFreeFormProfileCtrl.Size = this.m_pnlTunnelTreeView.Size;
            this.MyFreeFormProfileCtrl.Enabled = true;
            this.MyFreeFormProfileCtrl.Visible = false;
            this.MyFreeFormProfileCtrl.ProfileDataChanged += new System.EventHandler(MyFreeFormProfileCtrl_ProfileDataChanged);
            // 
            // m_statusBar
            // 
            resources.ApplyResources(this.m_statusBar, "m_statusBar");
            this.m_statusBar.Name = "m_statusBar";
            this.m_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.m_statusBarMessage,
            this.m_statusBarDistance,
            this.m_statusBarRotation,
            this.m_statusBarArea,
            this.m_statusBarXCoord,
            this.m_statusBarYCoord});
            this.m_statusBar.ShowPanels = true;
            // 
            // m_statusBarMessage
            // 
            resources.ApplyResources(this.m_statusBarMessage, "m_statusBarMessage");
            // 
            // m_statusBarDistance
            // 
            resources.ApplyResources(this.m_statusBarDistance, "m_statusBarDistance");
            // 
            // m_statusBarRotation
            // 
            resources.ApplyResources(this.m_statusBarRotation, "m_statusBarRotation");
            // 
            // m_statusBarArea
            // 
            resources.ApplyResources(this.m_statusBarArea, "m_statusBarArea");
            // 
            // m_statusBarXCoord
            // 
            resources.ApplyResources(this.m_statusBarXCoord, "m_statusBarXCoord");
            // 
            // m_statusBarYCoord
            // 
            resources.ApplyResources(this.m_statusBarYCoord, "m_statusBarYCoord");
            // 
            // FreeFormProfile event handlers
            //
            m_FreeFormProfileCtrl.ProfileControlClosed += new EventHandler(m_FreeFormProfileCtrl_ProfileControlClosed);
            // 
            // TunnelProfileGeometry
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_definedTunnelProfilesGroupBox);
            this.Controls.Add(this.m_statusBar);
            this.Controls.Add(this.m_panel2);
            this.Menu = this.mainMenu1;
            this.Name = "TunnelProfileGeometry";
            this.ShowInTaskbar = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.TunnelProfileGeometry_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TunnelProfileGeometry_Paint);
            this.SizeChanged += new System.EventHandler(this.TunnelProfileGeometry_SizeChanged);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.TunnelProfileGeometry_Closing);
            this.Resize += new System.EventHandler(this.TunnelProfileGeometry_Resize);
            this.m_definedTunnelProfilesGroupBox.ResumeLayout(false);
            this.m_definedTunnelProfilesGroupBox.PerformLayout();
            this.m_panel2.ResumeLayout(false);
            this.m_panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_stationNumberNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarRotation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarXCoord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarYCoord)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Passing "FORCEREDRAW" as the sender makes the chainage handler rebuild the profile even
        /// though the chainage has not moved.
        /// </summary>
        private void MyFreeFormProfileCtrl_ProfileDataChanged(object sender, EventArgs e)
        {
            string forceRedraw = "FORCEREDRAW";
            m_stationNumberNumericUpDown_ValueChanged(forceRedraw, null);
        }

        /// <summary>
        /// Closing the free-form editor puts the tree back in its place and redraws the current
        /// chainage.
        /// </summary>
        void m_FreeFormProfileCtrl_ProfileControlClosed(object sender, EventArgs e)
        {
            MyFreeFormProfileCtrl.Visible = false;
            MyTreeCtrl.Visible = true;
            m_stationNumberNumericUpDown_ValueChanged("FORCEREDRAW", null);
        }

		/// <summary>
		/// The window size is restored from the registry, and the debug button and the two
		/// profile-design menu items are hidden on every start.
		/// </summary>
		private void TunnelProfileGeometry_Load(object sender, System.EventArgs e)
		{
            WindowSizeRestorer.RestoreWindowSize(this, TunnelRegistryKey, WindowSizeRegistryValue, 0, 0);
			BtnDebugButton.Visible = false;
            menuItem10.Visible = false;
            menuItem11.Visible = false;
		}
        #endregion      

        #region Events Handling methods

        #region Updaters

        // Update the coordinates of the mouse on the StatusBar
		private void UpdateCoordinate(object sender, System.EventArgs e)
		{
			// The sender carries a text with 'X' and 'Y' markers; the X part goes to the X panel
			// and the Y part, padded with two spaces, to the Y panel.
			string sapi= (string)sender;
			int p1 = sapi.IndexOf("X",0);
			int p2 = sapi.IndexOf("Y",0);
			if (p1 != -1 && p1 < sapi.Length)
			{
				if (p1 > p2)
					m_statusBarXCoord.Text = sapi.Substring(p1, sapi.Length);
				else
					m_statusBarXCoord.Text = sapi.Substring(p1, p2);
			}
			if (p2 != -1 && p2 < sapi.Length)
			{
				if (p2 > p1)
					m_statusBarYCoord.Text = sapi.Substring(p2) + "  ";
				else
					m_statusBarYCoord.Text = sapi.Substring(p2, p1) + "  ";
			}

		}

        // Update the distance text 
		private void UpdateDistance(object sender, System.EventArgs e)
		{
            // The sender is the ready-made distance text from the cross-section control.
            string textoutput = (string)sender;
			m_statusBarDistance.Text = textoutput;
		}

        #endregion Updaters

        private void FormCloseButton_Click(object sender, System.EventArgs e)
        {
            // A fixed marker file on disk triggers a diagnostic call before the form closes.
            if (File.Exists(@"C:\Trash\RoadSurface.txt"))
                Structure.GetRefLineChangedChainages();
            Close();
        }

        private void roadCB_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_bInitializingForm)
                return;

            structure.RefLine currentRefLine = Structure.GetRefLinePtr(CurrentRefLineNo);
            if (currentRefLine != null)
            {
				textBoxFirstChainage.Value = currentRefLine.GetFromChainage();
				textBoxLastChainage.Value = currentRefLine.GetToChainage();
            }
        }

		private void TunnelProfileGeometry_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
            int eCode = 0;
            try
            {
                //regenerate profiles
                if (m_bInitializingForm || !m_bProjectFilesFound)
                    return;

			    // First-time spinner setup happens here rather than in the constructor because it
			    // needs a loaded reference line with a valid range.
			    if (m_FirstTimeInit == true && Structure != null)
			    {

                    RefLine refLine = Structure.GetRefLinePtr(1);// no 1, since no 0 is a valid refline
			        if (refLine != null)
			        {
			            double fromChainage = refLine.GetFromChainage();
                        double toChainage = refLine.GetToChainage();
                        if (fromChainage >= toChainage)
                        {
                            return;
                        }   
                        
						m_FirstTimeInit = false;

                        // Events are suppressed while the range is set so that the change cannot
                        // trigger a profile rebuild with a half-set range.
                        TriggerChainageChangeEvent = false;
				        m_stationNumberNumericUpDown.Minimum = Convert.ToDecimal(refLine.GetFromChainage());
                        m_stationNumberNumericUpDown.Maximum = Convert.ToDecimal(refLine.GetToChainage());
                        TriggerChainageChangeEvent = true;

				        IBaseInnerTunnelProfileWrapper firstProfile = refLine.GetFirstInnerTunnelProfile();

                        TriggerChainageChangeEvent = false;
                        if (firstProfile != null)
                        {
                            // The first profile's chainage is written as text, not as Value, while
                            // events are still suppressed.
                            m_stationNumberNumericUpDown.Text = firstProfile.FromChainage.ToString();
                        }
				        else
					        m_stationNumberNumericUpDown.Value = Convert.ToDecimal(refLine.GetFromChainage());
				        TriggerChainageChangeEvent = true;
			        }

                    // TunnelCrossSection.CurrentChainageNo starts at -1 after loading, so this
                    // normally builds the first drawing strategy.
                    double currChainage = Convert.ToDouble(m_stationNumberNumericUpDown.Value);
                    if (currChainage != TunnelCrossSection.CurrentChainageNo)
                    {
                        TunnelCrossSection.CurrentChainageNo = currChainage;
                        TunnelCrossSection.MyDrawingStrategy = CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(
                                 this.TunnelCrossSection, Structure.GetRefLinePtr(CurrentRefLineNo),
                                 TunnelCrossSection.CurrentChainageNo, 0,
                                 ref eCode);

                        if (eCode != 0)
                            ReportProfileCreationProblem(eCode);
                    }

			    }

                //always redraw
                if (Structure != null)
                {
                    RefLine refline = this.Structure.GetRefLinePtr(this.CurrentRefLineNo);
			        if (refline == null)
                    {
				        return;
                    }
			        DisplayAreaAndRotation(refline);
                }
                m_TunnelCrossSection.Refresh();
            }
		    catch (Exception ex)
	        {
				// Any exception during painting is shown in a message box instead of leaving the
				// window.
				string msg = "Exception caught:" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine;
                MessageBox.Show(msg, "Exception Caught", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		#endregion

		#region menu
		private void saveMenuItem_Click(object sender, System.EventArgs e)
		{
			// Flag 1 shows the confirmation dialog after saving; other callers pass 0 to save
			// silently.
			DoSaveProject(1);
		}

        private void DoSaveProject(int iFlags)
        {
			try
			{
				// The project file is saved first; if that fails, the geometry, shift log and
				// scanner data are not written.
				m_ProjectFile.SaveAs(MyProjectFileName);
            }
			catch(Exception)
			{
				MessageBox.Show("Failed to save project file.", "Novapoint Tunnel", MessageBoxButtons.OK);
                this.Refresh();
				return;
			}
			try
			{
                WriteGeometryFile();
                WriteShiftLogFile();
                SaveExternalScannedData(Structure);
                // After a successful write, scanner files marked on the reference line are kept.
                if (m_TunnelCrossSection.RefLine != null)
                    m_TunnelCrossSection.RefLine.DeleteMarkedFiles(SCANDAT_GEOM_DEL.SAVE_THEM);
			}
			catch(Exception)
			{
				MessageBox.Show("Failed to save tunnel geometry. ", "Novapoint Tunnel", MessageBoxButtons.OK);
                this.Refresh();
				return;
			}
			PriveLiaMessageBox MsgDlg = new PriveLiaMessageBox(this);
		  
            // Bit 1 of the flags decides whether the confirmation dialog is shown; with 0, only
            // the refresh follows the save.
            if ((iFlags & 1) > 0)
				MsgDlg.ShowDialog();
            this.Refresh();
        }

		private void openProjectDialog_Click(object sender, System.EventArgs e)
		{
			RefLine RefLine = null;
			int eCode = 0;
            string Hold = MyProjectFileName;
            string MyCurrentExternalReport = string.Empty;
			ArrayList DataRep = new ArrayList();
            MyCurrentExternalReport = MyCurrentRoadModel;
            TunnelProjectSettingsForm frm = new TunnelProjectSettingsForm(this);
            frm.Location = this.Location;
			if (frm.ShowDialog() == DialogResult.OK)
			{
				// Clearing the flag before the refresh stops Paint from drawing the old structure
				// while the new file names are put in place.
				m_bProjectFilesFound = false;
                this.Refresh();
                
                // Fill Filenames in
                MyProjectFileName = frm.MyProjectFileName;
                MyCurrentRoadModel = frm.MyRoadProjectFileName;
				MyTunnelGeometryFileName = frm.MyTunnelGeometryFileName;
				MyShiftLogFileName = frm.MyShiftLogFileName;
                m_ProjectFile = frm.ProjectFile;
				
                // All three files must exist; otherwise the error is shown and the flag stays
                // false, so nothing is drawn until a project opens.
                string checkFailure = CheckFileStatus();
                if (checkFailure != string.Empty)
                {
                    ReportFileError(checkFailure);
                    return;
                }
				m_bProjectFilesFound =true;

				try
				{
                    // The old structure is disposed before a new one is created, so one structure
                    // is live at a time.
                    if (Structure != null)
                    {
                        Structure.Dispose();
                        Structure = null;
                    }
					// load the project file
					Structure = new structure.Structure();
					Structure.SetName(MyProjectFileName);

                    if (PriveLiaClassLibrary.Source.GlobalData.GetSingleton().IsDCM)
                        m_UserProjectPersistence.CurrentProject = m_structure.GetTunnelTaskGUID();
                    else
                        m_UserProjectPersistence.CurrentProject = MyProjectFileName;

                    // DataRep collects reports from the load that are passed to the tunnel extent
                    // warning below.
                    bool bRead = Structure.LoadStructure(MyTunnelGeometryFileName, MyCurrentRoadModel,
                                                DataRep);
                                                
				    if (!bRead)
				    {
				        string error = "Failed to Read Geometry File: " + MyTunnelGeometryFileName;
				        MessageBox.Show(error, "Failed to Read File", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
				    }
										
                    // if there are commprisates we need to warn the user
                    StructurePaths mrup = m_ProjectFile.GetMostRecentlyUsedStructurePaths();
                    if (DataRep.Count > 0)
                        RockSupport.GeologyEditingFormController.WarnAboutTunnelExtent(DataRep, mrup);

					LoadExternalScannedData(Structure);
                    CurrentRefLineNo = m_ProjectFile.GetNumberOfStructurePaths() > 0 ? 1 : 0;
				    if (CurrentRefLineNo == 0 || Structure.GetRefLinePtr(CurrentRefLineNo) == null)
				    {
				        if (Structure.CreateRefLinesFromRoadModel(MyCurrentRoadModel))
				            CurrentRefLineNo = 1;
				    }

                    Diary = new structure.Diary();
                    if (Diary.Load(MyShiftLogFileName, Structure.GetRefLinePtr(1)))
                    {
                        ArrayList rnds = RockSupport.RoundReport.GetRoundIdsFilterRoadPath(Diary, MyCurrentRoadModel + ".GEN");
                        Diary.CreateStructureElements(Structure.GetRefLinePtr(1), rnds);
                    }
                    else
                    {
                        Diary = null;
                    }

		            if (CurrentRefLineNo != 0)
                    {
						RefLine = Structure.GetRefLinePtr(1);
                        double fromChainage = RefLine.GetFromChainage();
                        double toChainage = RefLine.GetToChainage();
                        // If the user declines the range warning, loading stops here and the
                        // spinner and tree keep their old state.
                        if (!ValidateChainageValues(fromChainage, toChainage))
                            return;
						textBoxFirstChainage.Value = fromChainage;
						textBoxLastChainage.Value = toChainage;
                        textBoxRoadModel.Text = MyCurrentRoadModel;

						// Zeroing range and value first ensures that the later Minimum and Maximum
						// assignments start from a known range.
						m_stationNumberNumericUpDown.Minimum = 0;
						m_stationNumberNumericUpDown.Maximum = 0;
						m_stationNumberNumericUpDown.Value = 0;

						TunnelCrossSection.RefLine = RefLine;
					    TunnelCrossSection.CurrentChainageNo = fromChainage;
						TunnelCrossSection.MyDrawingStrategy = CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(
								 this.TunnelCrossSection, RefLine,
								 TunnelCrossSection.CurrentChainageNo, 0,
								 ref eCode);
                        if (eCode != 0)
                            ReportProfileCreationProblem(eCode);
                        Refresh();
                    }

					MyTreeCtrl.Structure = Structure;
                    MyFreeFormProfileCtrl.CTStructure = Structure;

                    if (RefLine != null)
                    {
                        // The real range is set with events suppressed, then the spinner moves to
                        // the first profile or, without profiles, to the start chainage.
                        TriggerChainageChangeEvent = false;
                        m_stationNumberNumericUpDown.Minimum = System.Convert.ToDecimal(RefLine.GetFromChainage());
                        m_stationNumberNumericUpDown.Maximum = System.Convert.ToDecimal(RefLine.GetToChainage());
                        TriggerChainageChangeEvent = true;

                        IBaseInnerTunnelProfileWrapper firstProfile = RefLine.GetFirstInnerTunnelProfile();

                        if (firstProfile != null)
                        {
                            this.m_stationNumberNumericUpDown.Text = firstProfile.FromChainage.ToString();
                        }
                        else
                            m_stationNumberNumericUpDown.Value = Convert.ToDecimal(RefLine.GetFromChainage());
					}

					// The group box is enabled only on a successful open; on an exception the
					// message below is shown.
					m_definedTunnelProfilesGroupBox.Enabled = true;
				}
				catch(Exception ex)
				{
					MessageBox.Show("Failed to open project geometry file:" + ex.Message, "Open Project Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			    }
                textBoxRoadModel.Text = this.m_sCurrentRoadModel;

                Cursor.Current = Cursors.Default;
            }
            this.Refresh();
        }

        /// <summary>
        /// Returns false only when from is not below to and the user answers No. For from 500 and
        /// to 200 the user is asked; for 0 to 800 it returns true without asking.
        /// </summary>
        private bool ValidateChainageValues(double fromChainage, double toChainage)
        {
            if (fromChainage >= toChainage)
            {
                string msg = String.Format("Chainage values (from chainage:{0}, to chainage:{1}) looks wrong!\nContinue loading?",
                    fromChainage, toChainage);
                string caption = "Warning";
                DialogResult result = MessageBox.Show(msg, caption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.No)
                {
                    return false;
                }
            }
            return true;
        }

		// utility functions for project file input
		private string CheckFileStatus()
        {
            string sFileError = string.Empty;

            string roadModel = MyCurrentRoadModel;
            // ".GEN" is added when the road model name does not already end in it, ignoring case,
            // so "C:\road" is checked as "C:\road.GEN" while "road.gen" is used as it stands.
            if(!roadModel.Trim().ToLower().EndsWith(".gen")) roadModel += ".GEN";
            if (!File.Exists(MyProjectFileName))
                sFileError = sFileError + " - Could not find project file: " + MyProjectFileName + "  " + Environment.NewLine;
            if (!File.Exists(MyTunnelGeometryFileName))
                sFileError = sFileError + " - Could not find tunnel geometry: " + MyTunnelGeometryFileName + "  " + Environment.NewLine;
            if (!File.Exists(roadModel))
                sFileError = sFileError + " - Could not find road model: " + MyCurrentRoadModel + "  " + Environment.NewLine;

            // An empty result means all three files were found; otherwise one line per missing
            // file, naming the road model without the added extension.
            return sFileError;
        }

        private bool ReportFileError(string sFileError)
        {
            sFileError = "Error occurred while trying to load project. The project could not be displayed." + Environment.NewLine + sFileError;
            MessageBox.Show(this, sFileError, "Project Files Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Always returns true after showing the message.
            return true;
        }

		private void closeMenuItem_Click(object sender, System.EventArgs e)
		{
            this.Close();
		}

		private void m_stationNumberNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
            int eCode =0;
			// Programmatic range changes switch this off so that only user and forced changes
			// rebuild the profile.
			if(TriggerChainageChangeEvent == false)
				return;

			// The value is read through GetChainageNo, which re-parses the spinner value with the
			// current culture's decimal separator.
			double CChNo = Convert.ToDouble(GetChainageNo(0));

            // Get the new value and update
            if (Structure != null &&
                (CChNo != TunnelCrossSection.CurrentChainageNo || sender.ToString() == "FORCEREDRAW"))
            {
				Trace.WriteLine("m_stationNumberNumericUpDown_ValueChanged: New Value = " + m_stationNumberNumericUpDown.Value.ToString());
				m_stationNumberNumericUpDown.Value = Convert.ToDecimal(CChNo);
                TunnelCrossSection.CurrentChainageNo = CChNo;
                m_statusBarMessage.Text = "Calculating Profile...";
		        // While the area calculation form exists, drawing stays off until the new strategy
		        // is built, then is switched back on below.
		        if (m_TunnelCrossSection.AreaCalculationForm != null)
			        m_TunnelCrossSection.DoNotDraw = true;

                TunnelCrossSection.MyDrawingStrategy = CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(
                        this.TunnelCrossSection, Structure.GetRefLinePtr(CurrentRefLineNo),
                        TunnelCrossSection.CurrentChainageNo, 0,
                        ref eCode);

                if (eCode != 0)
                    ReportProfileCreationProblem(eCode);

                m_statusBarMessage.Text = "Ready";
                m_TunnelCrossSection.DoNotDraw = false;
			}

            // When the area form is visible and area calculation is on, the area is recomputed for
            // the new chainage; otherwise the plan drawing is told the chainage changed.
            if (m_TunnelCrossSection.AreaCalculationForm != null && m_TunnelCrossSection.AreaCalculationForm.Visible)
            {
                if (m_TunnelCrossSection.AreaCalculationForm.CalculateCrossSectionArea)
                    m_TunnelCrossSection.AreaCalculationForm.ResultText = TunnelCrossSection.AreaCalculationForm.calculateCrossSectionArea(
                        m_TunnelCrossSection.AreaCalculationForm.PrimarySelectedDataSetIdx,
                        m_TunnelCrossSection.AreaCalculationForm.SecondarySelectedDataSetIdx);
            }
            else
            {
				m_TunnelCrossSection.RaisePlanDrawingDisplayChanged(m_TunnelCrossSection.CurrentChainageNo, false);
			}

            // The overlay form follows the spinner while it is open.
            if (m_bOverlayDialogOpen)
                m_LXOverlayForm.ClientChangesChainage(CChNo);

            this.Invalidate();
			m_TunnelCrossSection.UpdateImage();
		
        }

		/// <summary>
		/// Runs when the spinner loses focus, covering typed values that did not go through
		/// ValueChanged; unlike ValueChanged it never forces a redraw.
		/// </summary>
		private void m_stationNumberNumericUpDown_Validating(object sender, CancelEventArgs e)
		{
            int eCode = 0;
			if(TriggerChainageChangeEvent == false)
				return;

			double CChNo = Convert.ToDouble(m_stationNumberNumericUpDown.Value);
            try
            {
                if (Structure != null &&
                    (CChNo != TunnelCrossSection.CurrentChainageNo))
                {
					Trace.WriteLine("m_stationNumberNumericUpDown_Validating: New Value = " + m_stationNumberNumericUpDown.Value.ToString());
                    TunnelCrossSection.CurrentChainageNo = CChNo;
                    m_statusBarMessage.Text = "Calculating Profile...";
                    TunnelCrossSection.MyDrawingStrategy = CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(
                            this.TunnelCrossSection, Structure.GetRefLinePtr(CurrentRefLineNo),
                            TunnelCrossSection.CurrentChainageNo, 0, ref eCode);

                    if (eCode != 0)
                        ReportProfileCreationProblem(eCode);
                    m_statusBarMessage.Text = "Ready";
                }
            }
            catch
            {
                // On any failure the spinner is set back to the value that was just read.
                m_stationNumberNumericUpDown.Value = Convert.ToDecimal(CChNo);
            }
		}

		private void openProfileLibrary_Click(object sender, System.EventArgs e)
		{
            RefLine refLine = null;
            // Without a structure the library form gets a null reference line.
            if (Structure != null)
                refLine = Structure.GetRefLinePtr(CurrentRefLineNo);
			PrifileLibraryForm frm = new PrifileLibraryForm(this, refLine, (double)(double)m_stationNumberNumericUpDown.Value);
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
			}
			Refresh();
		}

		private void nicheTypeDefinition_Click(object sender, System.EventArgs e)
		{
		}

        private void NicheTypeDefinition2_Click(object sender, System.EventArgs e)
		{
            // After the niche type dialog closes, the tree is refilled so that changed niche types
            // appear.
            NicheTypeFormGeneric ntDlg = new NicheTypeFormGeneric(this.Structure);
            ntDlg.ShowDialog(this);
            this.m_TunnelTreeCtrl.DoFillNodes();
            this.Refresh();

		}

        private void CrossConnectionDefinition_Click(object sender, System.EventArgs e)
		{
            CrossConnProfileFormGeneric ntDlg = new CrossConnProfileFormGeneric(this.Structure);
            ntDlg.ShowDialog(this);
		}
        
        /// <summary>
        /// Niche type changes force a redraw at the current chainage even though the chainage is
        /// unchanged.
        /// </summary>
        private void ntf_NicheTypeChanged(object Sender, EventArgs NTCEArgs)
		{
			string RedrawChainage = "FORCEREDRAW";
			m_stationNumberNumericUpDown_ValueChanged(RedrawChainage, null);
		}

		private void TunnelProfileGeometry_SizeChanged(object sender, System.EventArgs e)
		{
            // The message panel takes whatever width the other five panels leave. With a
            // 1000-pixel window and five 100-pixel panels it gets 500, if that is more than its
            // MinWidth.
            int MaxXCoordWidth= Size.Width - m_statusBarXCoord.Width -m_statusBarYCoord.Width - m_statusBarArea.Width - m_statusBarRotation.Width - m_statusBarDistance.Width;
			if (MaxXCoordWidth > m_statusBarMessage.MinWidth)
				m_statusBarMessage.Width =MaxXCoordWidth;
		}

        /// <summary>
        /// Handler for the tree control's StructureUpdated event, which sends the chainage as a
        /// boxed double in the sender argument.
        /// </summary>
        public void UpdateDrawingStrategy(object sender, System.EventArgs e)
		{
            int eCode = 0;
            try
            {
                // A sender that is not a boxed double throws here, and the empty catch below
                // ignores the update.
                double chainage = (double)sender;

                TunnelCrossSection.CurrentChainageNo = chainage;

                m_statusBarMessage.Text = Properties.Resources.strStatusBarCalculatingProfile;

                TunnelCrossSection.MyDrawingStrategy = CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(
                        this.TunnelCrossSection, Structure.GetRefLinePtr(CurrentRefLineNo),
                        TunnelCrossSection.CurrentChainageNo, 0, ref eCode);

                if (eCode != 0)
                    ReportProfileCreationProblem(eCode);
                m_statusBarMessage.Text = Properties.Resources.strStatusBarReady;
                this.Invalidate();

                // The spinner is moved only if it shows a different chainage, after the strategy
                // for that chainage has been built.
                if (chainage != 
                    Convert.ToDouble(m_stationNumberNumericUpDown.Value))
                {
					m_stationNumberNumericUpDown.Value = Convert.ToDecimal(chainage);
				}
			}
            catch
            {
            }
		}

		/// <summary>
		/// Range change from the tree control. Events are suppressed while Minimum, Maximum and
		/// Value are set, so the spinner does not rebuild the profile itself. The rebuild happens
		/// here, only when the chainage actually changed.
		/// </summary>
		/// <summary>
		/// An element dialog opened from the tunnel tree made or edited the element: the tree lists
		/// the line's elements again and the cross-section is drawn again at its chainage.
		/// </summary>
		public void SetActiveElement(PriveLiaClassLibrary.Interfaces.CManagedStructuredElement element, bool newElement)
		{
			MyTreeCtrl.DoFillNodes();
			m_stationNumberNumericUpDown_ValueChanged("FORCEREDRAW", null);
		}

		public void SetMaxMinCurrentChainage(object sender, PriveLia.Controls.CTunnelTreeCtrl.ChainageRangeEventArgs args)
		{
            int eCode = 0;
			// Events stay off for the whole update and are switched back on after the catch, so an
			// exception cannot leave them off.
			TriggerChainageChangeEvent = false;
			try
			{
				m_stationNumberNumericUpDown.Minimum = (decimal)args.MinChainage;
				m_stationNumberNumericUpDown.Maximum = (decimal)args.MaxChainage;
				// The value is clamped into the new range. With minimum 100, maximum 500 and
				// current 50 the spinner shows 100; with current 700 it shows 500.
				m_stationNumberNumericUpDown.Value = (decimal)Math.Min(args.MaxChainage, Math.Max(args.CurrentChainage, args.MinChainage));
				CurrentRefLineNo = args.RefLineNo;
               
                // The rebuild compares the unclamped current chainage from the event with the one
                // already drawn.
                if (TunnelCrossSection.CurrentChainageNo != args.CurrentChainage)
                {
                    TunnelCrossSection.CurrentChainageNo = args.CurrentChainage;
                    m_statusBarMessage.Text = Properties.Resources.strStatusBarCalculatingProfile;

                    TunnelCrossSection.MyDrawingStrategy = CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(
                            this.TunnelCrossSection, Structure.GetRefLinePtr(CurrentRefLineNo),
                            TunnelCrossSection.CurrentChainageNo, 0, ref eCode);

                    if (eCode != 0)
                        ReportProfileCreationProblem(eCode);
                    
                    m_statusBarMessage.Text = Properties.Resources.strStatusBarReady;
                    this.Invalidate();
                }

                // An open area calculation form gets a fresh result for the new range.
                if (m_TunnelCrossSection.AreaCalculationForm != null)
                {
                    if (m_TunnelCrossSection.AreaCalculationForm.CalculateCrossSectionArea)
                        m_TunnelCrossSection.AreaCalculationForm.ResultText = TunnelCrossSection.AreaCalculationForm.calculateCrossSectionArea(
                            m_TunnelCrossSection.AreaCalculationForm.PrimarySelectedDataSetIdx,
                            m_TunnelCrossSection.AreaCalculationForm.SecondarySelectedDataSetIdx);
                }
			}
			catch (Exception ex)
			{
				string msg = "[TunnelProfileGeometry::SetMaxMinCurrentChainage()]: Exception caught ->" + ex.Message;
				MessageBox.Show(msg, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			TriggerChainageChangeEvent = true;
		}

        private void TunnelProfileGeometry_Resize(object sender, EventArgs e)
        {
            int width, w4g;
            Point pt;
            // The cross-section is placed 8 pixels right of the tree and fills the panel's area to
            // its right and bottom; the tree and free-form editor share one location and a height
            // ending 2 pixels above the cross-section's bottom.
            if (m_TunnelCrossSection != null && MyTreeCtrl != null)
            {
                m_TunnelCrossSection.Top = (pt = MyTreeCtrl.Location).Y;
                m_TunnelCrossSection.Left = (pt = MyTreeCtrl.Location).X + (width = (MyTreeCtrl.Size).Width) + 8;
                width = m_pnlTunnelCrossSection.Right - m_TunnelCrossSection.Left;
                int height =  m_pnlTunnelCrossSection.Bottom - m_TunnelCrossSection.Top;
                m_TunnelCrossSection.Width = width;
                m_TunnelCrossSection.Height = height;

                MyTreeCtrl.Location = MyFreeFormProfileCtrl.Location = m_pnlTunnelTreeView.Location;
                height = m_TunnelCrossSection.Bottom - MyTreeCtrl.Top - 2;
                m_TunnelTreeCtrl.Height = height;
                m_FreeFormProfileCtrl.Height = height;
            }
            // The road model box is resized so that its gap to the first-chainage box equals the
            // gap between the two chainage boxes. With the first box at x 400, 100 wide, and the
            // last at 520, the gap is 20; a road box at x 100 becomes 280 wide.
            w4g = textBoxLastChainage.Location.X;
            w4g -= textBoxFirstChainage.Location.X + textBoxFirstChainage.Width;
            int gapEnd = textBoxRoadModel.Location.X + textBoxRoadModel.Width + w4g;
            if (gapEnd != textBoxFirstChainage.Location.X)
            {
                textBoxRoadModel.Width = textBoxFirstChainage.Location.X - textBoxRoadModel.Location.X - w4g;
                textBoxRoadModel.Invalidate();
            }
        }
		#endregion

		#region Chainage 
		private void m_txtStepInterval_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The spinner's arrows use the new step at once; text that cannot be converted
				// shows the exception message.
				m_stationNumberNumericUpDown.Increment = GetChainageStepInterval();
			}
			catch (Exception Exp)
			{
				MessageBox.Show(Exp.Message);
			}
		}
		#endregion

		#region Miscellaneous

		// Added here to fix repaint problem ...
		private void m_definedTunnelProfilesGroupBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Repainting the group box also repaints the three controls laid over its panels.
			MyTreeCtrl.Invalidate();
            MyFreeFormProfileCtrl.Invalidate();
			m_TunnelCrossSection.Invalidate();
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			PriveLiaClassLibrary.Forms.ImportScannedRockSurfaceForm dlg = new PriveLiaClassLibrary.Forms.ImportScannedRockSurfaceForm();
			dlg.ShowDialog();
		}

		private void m_pnlTunnelCrossSection_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			m_pnlTunnelCrossSection.Invalidate();
		}

		private void TunnelProfileGeometry_Closing(object sender, CancelEventArgs e)
		{
            // The window size is saved before the checks below, so it is stored even when closing
            // is cancelled.
            WindowSizeRestorer.SaveWindowSize(this, TunnelRegistryKey, WindowSizeRegistryValue);
            
            // Cannot exit the tunnel displays app when the free form edit control is opened
            if (MyFreeFormProfileCtrl.Visible)
            {
                MessageBox.Show(PriveLia.Properties.Resources.strCloseFreeFormTemplateDesignerBeforeExit,
                    PriveLia.Properties.Resources.strCloseFreeFormTemplateDesignerBeforeExitHeading,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }

			// In read-only mode nothing is saved and scanner files marked for deletion are removed
			// without asking.
			if (ReadOnly)
			{
				if (m_TunnelCrossSection.RefLine != null)
				{
					m_TunnelCrossSection.RefLine.DeleteMarkedFiles(SCANDAT_GEOM_DEL.DELETE_THEM);
				}
			}
			else
			{
                string s = PriveLia.Properties.Resources.strDoYouWantToSaveTheCurrentTunnelProjectBeforeClosing;
                // A top-most owner keeps the save prompt above other windows.
                Form form1 = new Form() { TopMost = true };
                DialogResult Result = MessageBox.Show(form1, s,
                                PriveLia.Properties.Resources.strPriveLia,
                                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (Result == DialogResult.Yes)
				{
                    WriteGeometryFile() ;
                    WriteShiftLogFile();
                    RememberCurbStoneLibraryPath();
					SaveExternalScannedData(Structure);
					// The binder and model are saved through the global current structure, which
					// the Structure setter keeps equal to this form's structure.
					if (PriveLiaClassLibrary.Source.GlobalData.GetSingleton().CurrentStructure != null)
					{
						Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
						PriveLiaClassLibrary.Source.GlobalData.GetSingleton().CurrentStructure.SaveBinderAndModel(false);
						Cursor.Current = System.Windows.Forms.Cursors.Default;
					}
					if (m_TunnelCrossSection.RefLine != null)
					{
						m_TunnelCrossSection.RefLine.DeleteMarkedFiles(SCANDAT_GEOM_DEL.SAVE_THEM);
					}
				}
				else if (Result == DialogResult.No)
				{
					// Make sure to get rid of temp files used for scanner data
					if (m_TunnelCrossSection.RefLine != null)
					{
						m_TunnelCrossSection.RefLine.DeleteMarkedFiles(SCANDAT_GEOM_DEL.DELETE_THEM);
					}
				}
				else if (Result == DialogResult.Cancel)
				{
					// Cancel keeps the form open; the drawing attributes are still saved below.
					e.Cancel = true;
					this.Refresh();
				}
			}

            // save drawing attributes
            StickyAtt att = m_TunnelCrossSection.DrawAttributes.GetStickyAtt();
            string StringAtt = BaseDrawAtt.ToStickyAttString(att);

            m_UserProjectPersistence.Set("StickyDrawAttributes", StringAtt);
            m_UserProjectPersistence.Save();
        }

        private void WriteGeometryFile()
        {
            if (Structure == null)
                return;
            // Nothing is written when no geometry file is known and no task is active.
            if (MyTunnelGeometryFileName == string.Empty && C_GUID.Length == 0)
                return;

            if (C_GUID.Length > 0) Structure.WriteXML(""); //DoNoWriteToFileSimplyToStagingXMLTable
            else Structure.WriteXML(MyTunnelGeometryFileName);
        }

        private void WriteShiftLogFile()
        {
            // The shift log is written only when both a file name and a loaded diary exist.
            if (MyShiftLogFileName == string.Empty)
                return;
            if (Diary == null)
                return;
            Diary.WriteXML(MyShiftLogFileName);
        }
		
        private void RememberCurbStoneLibraryPath()
        {
        }

		#endregion

        #region Custom About dialogs

        private void aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			// Opens the help page for this window by its help id.
			NpEnviro.WikiHelp(150100);
		}

		private void shortAboutInfo_Click(object sender, System.EventArgs e)
		{
			AboutDialog abbedlg = new AboutDialog();
			abbedlg.ShowDialog();
		}

        #endregion

        #region Export / Import

        private void designExportXML_Click(object sender, System.EventArgs e)
        {
            // The start folder falls back from the import repository to the DCM file repository,
            // then the current model path, then the root of drive C.
            string dirI = structure.Structure.GetImportRepository();
            if (!Directory.Exists(dirI))
            {
                dirI = Structure.GetDCMFileRepository();
                if (!Directory.Exists(dirI))
                {
                    dirI = structure.Structure.GetCurrentModelPath();
                    if (!Directory.Exists(dirI))
                        dirI = "C:\\";
                }
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = dirI;
            dlg.DefaultExt = "XML";
            dlg.Filter = "XML files|*.XML|All files|*.*";
            dlg.OverwritePrompt = true;
            dlg.Title = Properties.Resources.DesignExportFileDialogHeading;

            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            // The mode is switched to AUTO for the write and the global mode is restored
            // afterwards.
            int oldMode = GlobalData.GetSingleton().ApplicationMode;
            GlobalData.GetSingleton().ApplicationMode = (int)Structure.ApplicationModes.AUTO;
            this.Structure.SetApplicationMode((int)Structure.ApplicationModes.AUTO);

            Cursor old = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            m_structure.WriteXML(dlg.FileName);
            this.Cursor = old;
            GlobalData.GetSingleton().ApplicationMode = oldMode;

            // Remembered so that the import dialog opens at the same file.
            m_LatestExported = dlg.FileName;
        }

        private void designImportXML_Click(object sender, System.EventArgs e)
        {
            string dirI = "";
            FileInfo fi = null;
            // After an export the dialog starts in that file's folder with its name preselected;
            // otherwise it uses the same folder fallback as the export.
            if (m_LatestExported.Length > 0)
            {
                fi = new FileInfo(m_LatestExported);
                dirI = fi.Directory.FullName;
            }
            else
                dirI = structure.Structure.GetImportRepository();
            
            if (!Directory.Exists(dirI))
            {
                dirI = Structure.GetDCMFileRepository();
                if (!Directory.Exists(dirI))
                {
                    dirI = structure.Structure.GetCurrentModelPath();
                    if (!Directory.Exists(dirI))
                        dirI = "C:\\";
                }
            }
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = dirI;
            if (fi != null)
                dlg.FileName = fi.Name;
            dlg.DefaultExt = "XML";
            dlg.Filter = "XML files|*.XML|All files|*.*";
            dlg.Title = Properties.Resources.DesignImportFileDialogHeading;
            dlg.Multiselect = false;
            dlg.CheckFileExists = true;

            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            string fileName = dlg.FileName;

            int oldMode = GlobalData.GetSingleton().ApplicationMode;
            GlobalData.GetSingleton().ApplicationMode = (int)Structure.ApplicationModes.AUTO;
            this.Structure.SetApplicationMode((int)Structure.ApplicationModes.AUTO);

            Cursor old = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            string taskID = GlobalData.GetSingleton().TaskGUID;
            // Every feature of the current task is purged before the chosen file is imported into
            // it.
            structure.Structure.PurgeAllFeaturesOfTask(taskID);
            DoFileImportToDCM(C_GUID, fileName, (int)Structure.ApplicationModes.FILE_IMPORT, true);
            MessageBox.Show(Properties.Resources.strImportExit, Properties.Resources.strImportExitHeading,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

            this.Cursor = old;
            GlobalData.GetSingleton().ApplicationMode = oldMode;

            // Marking the form read-only makes the Closing handler skip the save prompt, so the
            // imported data is not followed by a save of the in-memory model.
            ReadOnly = true;
            Close();
        }

        #endregion

        #region Rock Support Menu Options

        private void rockSupportMenuItem_Click(object sender, System.EventArgs e)
		{
			// Entries are read before the form opens and saved only when the form returns true.
			RockSupportFormController rockCtrl = new RockSupportFormController(m_structure);

			rockCtrl.ReadEntries();
			if (rockCtrl.ShowForm(this, 0, 1.0, 1.0, null))
				rockCtrl.SaveEntries();
		}

		private void registerGeologyMenuItem_Click(object sender, System.EventArgs e)
		{
            int eCode = 0; //dummy not used; only interesting when something is very wrong
			// The chainage and a copy of the drawing attributes are kept so the view can be
			// restored after the geology editor closes.
			double oldChainage = TunnelCrossSection.CurrentChainageNo;
            structure.BaseDrawAtt att = new structure.BaseDrawAtt();
			using (GeologyEditingForm dlg = new GeologyEditingForm())
			{
				dlg.MyProjectFileName = MyProjectFileName;
				dlg.MyTunnelGeometryFileName = MyTunnelGeometryFileName;
				dlg.MyCurrentRoadModel = this.MyCurrentRoadModel;

				dlg.MyCurrentExternalReport = new PriveLiaClassLibrary.Interfaces.ExternalReport();

				using (new Wait(this))
				{
                    att.Copy(m_TunnelCrossSection.DrawAttributes);
					InitGeologyEditingForm(dlg);
				}

				dlg.ShowDialog();
				// On save, the edited reference line is added under the raw-data id and shown, and
				// the edited diary replaces the old one, which is disposed; otherwise the clones'
				// marked scanner files are deleted and the clones are disposed.
				if (dlg.DoSave)
                {
					m_structure.AddRefLine(dlg.SavedRefLine, REFLINE_IDS.RAWDATA_REFLINE_ID);
					m_TunnelCrossSection.SetRefLine(dlg.SavedRefLine);
                    if (m_Diary != null) m_Diary.Dispose();
                    m_Diary = dlg.SavedDiary;
                }
                else
                {
                    dlg.RefLine.DeleteMarkedFiles(SCANDAT_GEOM_DEL.DELETE_THEM);
                    if (dlg.RefLine != null)
                        dlg.RefLine.Dispose();
                    if (dlg.Diary != null)
                        dlg.Diary.Dispose();
                }
            }
            GC.Collect();

            // Drawing mode, attributes and chainage are restored, and the profile is rebuilt on
            // the current reference line.
            TunnelCrossSection.DrawingMode = 0;
            TunnelCrossSection.DrawAttributes.Copy(att);
            TunnelCrossSection.CurrentChainageNo = oldChainage;
            m_statusBarMessage.Text = Properties.Resources.strStatusBarCalculatingProfile;
            TunnelCrossSection.MyDrawingStrategy = CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(
                                 this.TunnelCrossSection, Structure.GetRefLinePtr(CurrentRefLineNo),
                                 TunnelCrossSection.CurrentChainageNo, 0, ref eCode);

            if (eCode != 0)
                ReportProfileCreationProblem(eCode);
            m_statusBarMessage.Text = Properties.Resources.strStatusBarReady;
            this.Invalidate();
		}

        private void loadLandXmlOverlay(object sender, System.EventArgs e)
        {
            double currChainage = Convert.ToDouble(GetChainageNo(0));
            
            m_LXOverlayForm = new LandXMLOverlayForm(Structure, (int)LandXMLOverlayForm.Usage.PRIMARY_USE);
            m_LXOverlayForm.RaiseLandXMLOverlayAddedOrRemoved += new EventHandler<EventArgs>(m_LXOverlayForm_RaiseLandXMLOverlayAddedOrRemoved);
            m_LXOverlayForm.RaiseRequestMoveToChainage += new EventHandler<RequestMoveToChainageEventArgs>(m_LXOverlayForm_RaiseRequestMoveToChainage);
            m_LXOverlayForm.RaiseRequestAddProfileAtCurrentChainage += new EventHandler<RequestAddProfileAtCurrentChainageEventArgs>(m_LXOverlayForm_RaiseRequestAddProfileAtCurrentChainage);
            m_LXOverlayForm.RaiseRequestDeleteProfileAtSpecifiedChainage += new EventHandler<RequestDeleteProfileAtSpecifiedChainageEventArgs>(m_LXOverlayForm_RaiseRequestDeleteProfileAtSpecifiedChainage);
            m_LXOverlayForm.RaiseRequestAddLongitudinalProfile += new EventHandler<RequestAddLongitudinalProfileEventArgs>(m_LXOverlayForm_RaiseRequestAddLongitudinalProfile);
            m_LXOverlayForm.RaiseRequestGenerateLeicaBinaries += new EventHandler<RequestGenerateLeicaBinariesEventArgs>(m_LXOverlayForm_RaiseRequestGenerateLeicaBinaries);
            m_LXOverlayForm.FormClosed += new FormClosedEventHandler(m_LXOverlayForm_FormClosed);
            m_bOverlayDialogOpen = true;
            // Only one overlay form can be open; the menu item is enabled again when that form
            // closes.
            menuItem9.Enabled = false; //we can only have one overlay form!
            m_LXOverlayForm.Show(this);

            // The overlay starts at the spinner's chainage; from now on ValueChanged forwards
            // every change because the open flag is set.
            m_LXOverlayForm.ClientChangesChainage(currChainage);

            // The overlay layer is switched on and the profile is redrawn so it shows at once.
            m_TunnelCrossSection.DrawAttributes.SetShowLandXMLDataMasterSwitch(true);
            m_stationNumberNumericUpDown_ValueChanged("FORCEREDRAW", null);
        }

        void m_LXOverlayForm_RaiseRequestGenerateLeicaBinaries(object sender, RequestGenerateLeicaBinariesEventArgs e)
        {
            int eCode = Structure.GetRefLinePtr(1).CreateLeicaRoadRunnerBinaries(e.FileName);
            if (eCode != (int)Structure.ErrorConstants.OK)
                e.Cancel = true;
            e.ErrorCode = eCode;
        }

        private void m_LXOverlayForm_RaiseRequestDeleteProfileAtSpecifiedChainage(object sender, RequestDeleteProfileAtSpecifiedChainageEventArgs e)
        {
            int success = Structure.GetRefLinePtr(1).DeleteProfileFromLandXMLFile(e.FileName, e.Chainage);
            if (success < 0)
                e.Cancel = true;
        }

        void m_LXOverlayForm_RaiseRequestAddProfileAtCurrentChainage(object sender, RequestAddProfileAtCurrentChainageEventArgs e)
        {
            e.AnchorChainage = (double)(double)m_stationNumberNumericUpDown.Value;
            int success = Structure.GetRefLinePtr(1).AddProfileToLandXMLFile(e.FileName, e.IdentifyingFileName, (double)(double)m_stationNumberNumericUpDown.Value);
            if (success < 0)
                e.Cancel = true;
        }

        private void m_LXOverlayForm_RaiseRequestAddLongitudinalProfile(object sender, RequestAddLongitudinalProfileEventArgs e)
        {
            e.AnchorChainage = (double)(double)m_stationNumberNumericUpDown.Value;
            int success = Structure.GetRefLinePtr(1).AddLongitudinalProfileToLandXMLFile(e.FileName, e.IdentifyingFileName, (double)(double)m_stationNumberNumericUpDown.Value);
            if (success < 0)
                e.Cancel = true;
        }

        private void m_LXOverlayForm_RaiseRequestMoveToChainage(object sender, RequestMoveToChainageEventArgs e)
        {
            // Chainages outside the spinner's range are ignored; in range, setting Value triggers
            // ValueChanged, which rebuilds the profile.
            if (e.Chainage < (double)(double)m_stationNumberNumericUpDown.Minimum ||
                e.Chainage > (double)(double)m_stationNumberNumericUpDown.Maximum)
                return;
            m_stationNumberNumericUpDown.Value = (decimal)e.Chainage;
        }

        void m_LXOverlayForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Resets the overlay state, enables the menu item again, turns the overlay layer off
            // and redraws without it.
            m_bOverlayDialogOpen = false;
            m_LXOverlayForm = null;
            menuItem9.Enabled = true;
            m_TunnelCrossSection.DrawAttributes.SetShowLandXMLDataMasterSwitch(false);
            this.m_stationNumberNumericUpDown_ValueChanged("FORCEREDRAW", null);
        }

        private void m_LXOverlayForm_RaiseLandXMLOverlayAddedOrRemoved(object sender, EventArgs e)
        {
			string RedrawChainage = "FORCEREDRAW";
			m_stationNumberNumericUpDown_ValueChanged(RedrawChainage, null);
        }

        private void InitGeologyEditingForm(GeologyEditingForm frm)
        {
            frm.RefLine = m_structure.GetRefLinePtr(1).CloneElement();

            frm.RefLine.SetPathToTunnelProject(MyProjectFileName);
            frm.RefLine.SetPathToGeometryFileName(MyTunnelGeometryFileName);
            frm.ProjectFilename = MyProjectFileName;
            frm.RoadModelFileName = MyCurrentRoadModel + ".GEN";
            frm.TunnelGeometryFile = MyTunnelGeometryFileName;
            frm.ShiftLogFileName = MyShiftLogFileName;
            frm.MyUserProjectPersistence = m_UserProjectPersistence;


            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShiftLogFileName = MyShiftLogFileName;
            frm.Tunnel = m_structure;
			// The diary clone is pointed at the cloned reference line, not at the live one.
			if (m_Diary != null)
			{
				frm.Diary = m_Diary.CloneElement();
				frm.Diary.SetRefLine(frm.RefLine);
			}
		}

		private void rockSupportReportMenuItem_Click(object sender, System.EventArgs e)
		{
			PriveLiaClassLibrary.Interfaces.ExternalReport report = new PriveLiaClassLibrary.Interfaces.ExternalReport();
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			report.WriteExternalReport(this.Structure.GetRefLinePtr(1), Structure, this.Handle);
            Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
		#endregion

        private void startNPE_Click(object sender, System.EventArgs e)
        {
            // save current model
            try
            {
                // The form is disabled and the wait cursor shown while saving and launching; the
                // finally block restores both even if saving or starting the tool throws.
                Application.UseWaitCursor = true;
                this.Enabled = false;
                m_statusBarMessage.Text = "Saving model...";
                Application.DoEvents();
                string GUID = m_structure.GetTunnelTaskGUID();
                // Flag 0 saves without the confirmation dialog.
                DoSaveProject(0);

                // launch NPPE
                string pathToNP = NpEnviro.GetAppPath();
                string pathToTVR = pathToNP + @"\Base\PresentationEngine\Tools\PresentationEngine.Tool.TunnelVolumeReportApp.exe";

                m_statusBarMessage.Text = "Waiting for LandXML generator to start...";
                Application.DoEvents();

                // The export tool receives the task GUID as its only argument, and the form waits
                // until that process is ready for input.
                System.Diagnostics.Process p = System.Diagnostics.Process.Start(pathToNP + @"\Base\PresentationEngine\Tools\PresentationEngine.Tool.TunnelLeicaLandXMLExportApp.exe",
                    GUID);
                p.WaitForInputIdle();
            }
            finally
            {
                m_statusBarMessage.Text = "Ready";
                Application.DoEvents();
                this.Enabled = true;
                Application.UseWaitCursor = false;
            }
        }

        private void startSurveyData_Click(object sender, System.EventArgs e)
        {
            string GUID = m_structure.GetTunnelTaskGUID();
            string s = NpEnviro.GetAppPath();
            // The report tool is started with "no3d" followed by the task GUID and is not waited
            // for.
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(s + @"\Base\PresentationEngine\Tools\PresentationEngine.Tool.TunnelVolumeReportApp.exe", 
                "no3d " + GUID);
        }

        private void DesignUserProfile(object sender, System.EventArgs e)
        {
            // hack
            if (!menuItem10.Visible)
                return;
            // The free-form editor replaces the tree, and the profile is redrawn for it.
            MyFreeFormProfileCtrl.Visible = true;
            MyTreeCtrl.Visible = false;
            m_stationNumberNumericUpDown_ValueChanged("FORCEREDRAW", null);
        }

        private void DesignRoadBaseProfiles(object sender, System.EventArgs e)
        {
            // Only one road-base editor can be open at a time; its exiting event clears the
            // reference and enables the menu item again.
            if (m_RBaseEdit != null)
                return;
            m_RBaseEdit = new RoadBaseEditor(m_structure);
            m_RBaseEdit.RaiseRequestRoadBaseExiting += new EventHandler<RoadBaseExitingEventArgs>(M_RBaseEdit_RaiseRequestRoadBaseExiting);
            m_RBaseEdit.Show(this);
            this.menuItem11.Enabled = false;
        }

        void M_RBaseEdit_RaiseRequestRoadBaseExiting(object sender, RoadBaseExitingEventArgs e)
        {
            m_RBaseEdit = null;
            System.GC.Collect();
            this.menuItem11.Enabled = true;
        }

        #region LOAD all stuff
        private int LoadStructureAndSetSomeValuesSoThisApplicationCanStart()
        {
            // In upgrade mode a progress window is shown during the whole load.
            bool isUpgradeMode = (GlobalData.GetSingleton().ApplicationMode == (int)Structure.ApplicationModes.VERSION_UPGRADE);
            bool doWriteAfterUpgrade;
            ArrayList DataRep = new ArrayList();
            UpgradeProgressForm progressForm = null;
            if (isUpgradeMode)
            {
                progressForm = new UpgradeProgressForm();
                progressForm.Show();
                Application.DoEvents();
            }
			RefLine refline;
			int subCode = 0;
            string dummy = "";
            try
            {
            
                // An empty GUID loads the most recently used project file; otherwise the structure
                // is loaded from the task.
                if (C_GUID == "")
                {
                    if (progressForm != null)
                            progressForm.Close();

                    m_ProjectFile = structure.ProjectFile.LoadMostRecentlyUsed();

                    // Without a usable recent project the user is told which project failed, if
                    // any, and the method returns 1, leaving the form without a structure.
                    if (m_ProjectFile == null)
                    {
                        var recentList = structure.ProjectFile.GetRecentlyUsedPaths();

                        string error;
                        if (recentList.Count == 0)
                            error = Properties.Resources.strNoTunnelProjectIsSpecified;
                        else
                            error = Properties.Resources.strUnableToOpenTunnelProject + recentList[0] + Properties.Resources.strPleaseCreateOrOpenAnotherTunnelProject;

                        MessageBox.Show(error, Properties.Resources.strUnableToOpenExistingProject, 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return 1;
                    }

                    StructurePaths pathSet = m_ProjectFile.GetMostRecentlyUsedStructurePaths();

                    if (Structure != null)
                    {
                        Structure.Dispose();
                        Structure = null;
                    }
                    // Paint stays idle until the load completes and sets this flag again further
                    // down.
                    m_bProjectFilesFound = false;

                    // Project filename
                    MyProjectFileName = m_ProjectFile.GetFileName();
                    // road filename
                    MyCurrentRoadModel = pathSet.GetRoadModelPath();

                    MyCurrentTerrainModel = pathSet.GetTerrainModelPath();

                    // geometry filename
                    MyTunnelGeometryFileName = pathSet.GetTunnelGeometryPath();

                    MyShiftLogFileName = pathSet.GetShiftLogPath();
                    UseTerrainModel = pathSet.GetUseTerrainModel();

                    // The terrain file path is handed to RefLine before the structure is loaded.
                    RefLine.SetTerrainFilePath(MyCurrentTerrainModel, MyCurrentRoadModel);

                    // load the project file
                    if (Structure != null)
                        Structure.Dispose();
                    Structure = new structure.Structure();
                    Structure.SetName(MyProjectFileName);
                    if (!Structure.LoadStructure(pathSet.GetTunnelGeometryPath(), pathSet.GetRoadModelPath(), DataRep))
                    {
                        if (progressForm != null)
                            progressForm.Close();

                        string error = "Unable to open tunnel project \"" + MyProjectFileName + "\".";
                        MessageBox.Show(error, "Read File Failed!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return 1;
                    }

                    if (DataRep.Count > 0)
                        RockSupport.GeologyEditingFormController.WarnAboutTunnelExtent(DataRep, pathSet);
                }
                else
                {
                    if (Structure != null)
                        Structure.Dispose();
                    Structure = new structure.Structure();
                    Structure.LoadStructure(C_GUID, DataRep, 
                                            ref dummy, 
                                            out subCode, 
                                            null,
                                            isUpgradeMode ? 12 : 4);
                    
                    // A sub-code below 1 means the task did not load normally: the road model
                    // could not be opened, a version upgrade is needed, or the task opens
                    // read-only.
                    if (subCode < 1)
                    {
                        if (subCode == (int)structure.Structure.ErrorConstants.CANNOT_OPEN_TAV)
                        {
                            MessageBox.Show(Properties.Resources.strRoadModelCannotBeOpenedError,
                                Properties.Resources.strRoadModelCannotBeOpenedErrorHeading,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                        }
						else if (subCode == (int)structure.Structure.ErrorConstants.VERSIONUPGRADE_NEEDED)
						{
                            int majorNo, minorNo;
                            GlobalData.UpgradeVersionDeCode(GlobalData.GetSingleton().UpgradeVersion, out majorNo, out minorNo);
                            // The task is converted to the requested version, and in upgrade mode
                            // the converted task is written back to the task.
                            doWriteAfterUpgrade = Structure.ConvertTaskVersion_DoubleDigit(C_GUID, majorNo, minorNo);
                            if (doWriteAfterUpgrade && isUpgradeMode)
                                Structure.WriteXML(null);
                            if (isUpgradeMode)
                            {
                                progressForm.Close();
                                // -1 tells the constructor to stop, since an upgrade run has no
                                // window to set up.
                                return -1;
                            }
                            else
                            {
                                ReadOnly = true;
                                MessageBox.Show(Properties.Resources.strUpgradeVersionDesignTaskWarning,
                                    Properties.Resources.strReadOnlyDesignTaskWarningHeading,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                            }
						}
                        else
						{
                            ReadOnly = true;
                            MessageBox.Show(Properties.Resources.strReadOnlyDesignTaskWarning,
                                Properties.Resources.strReadOnlyDesignTaskWarningHeading,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning); 
						}
                    }
                    MyCurrentRoadModel = Structure.GetRefLinePtr(1).GetPathToRoadGeom();
                    MyCurrentRoadTask = Structure.GetRefLinePtr(1).GetRoadTaskName();
                }

                LoadExternalScannedData(Structure);

                if (MyShiftLogFileName != string.Empty)
                {
                    Diary = new structure.Diary();
                    refline = Structure.GetRefLinePtr(1);
                    if (refline == null)
                    {
                        MessageBox.Show(null, "The Shift Log file could not be loaded. You must define the tunnel geometry before you can start writing the shift log.",
                            "Error loading the shift log file", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (Diary.Load(MyShiftLogFileName, Structure.GetRefLinePtr(1)))
                    {
                        ArrayList rnds = RockSupport.RoundReport.GetRoundIdsFilterRoadPath(Diary, MyCurrentRoadModel + ".GEN");
                        Diary.CreateStructureElements(Structure.GetRefLinePtr(1), rnds);
                    }
                    else
                    {
                        Diary = null;
                    }
                }

				m_bProjectFilesFound = true;

                // User settings are keyed by the task GUID in DCM mode and by the project file
                // path otherwise.
                if (PriveLiaClassLibrary.Source.GlobalData.GetSingleton().IsDCM)
                    m_UserProjectPersistence.CurrentProject = m_structure.GetTunnelTaskGUID();
                else
                    m_UserProjectPersistence.CurrentProject = MyProjectFileName;


                PriveLiaClassLibrary.Source.GlobalData.GetSingleton().ProjectFilename = MyProjectFileName;

				// -1 differs from the spinner's chainage, so the first-time block in Paint builds
				// the first drawing strategy.
				TunnelCrossSection.CurrentChainageNo = -1;
				CurrentRefLineNo = 0;

                if ((Structure.GetRefLinePtr(1) != null) || Structure.CreateRefLinesFromRoadModel(MyCurrentRoadModel))
				{
					CurrentRefLineNo = 1;
				}
				if (CurrentRefLineNo != 0)
				{
					refline = Structure.GetRefLinePtr(1);
					textBoxFirstChainage.Value = refline.GetFromChainage();
					textBoxLastChainage.Value = refline.GetToChainage();
                    if (PriveLiaClassLibrary.Source.GlobalData.GetSingleton().IsDCM)
                        textBoxRoadModel.Text = MyCurrentRoadTask;
                    else
                        textBoxRoadModel.Text = MyCurrentRoadModel;
				}

				MyTreeCtrl.Structure = Structure;
                MyFreeFormProfileCtrl.CTStructure = Structure;

				m_definedTunnelProfilesGroupBox.Enabled = true;

                // Mode 1 shows the scanner-data control instead of the tree and sets it up from
                // the command-line arguments.
                if (C_Mode == 1)
                {
                    MyTreeCtrl.Visible = false;
                    MySCDCtrl.Visible = true;
                    InitScannerDataControl();
                }
                else
                {
                    MyTreeCtrl.Visible = true;
                    MySCDCtrl.Visible = false;
                }

            }
            catch (System.Xml.XmlException e)
            {
                string msg = "Exception caught: " + Environment.NewLine + e.GetType().ToString() + Environment.NewLine + e.Message + Environment.NewLine + e.StackTrace;
                System.Windows.Forms.MessageBox.Show(this, msg, "Exception Caught", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Failed to open project geometry file:" + e.Message, "Open Project Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            if (progressForm != null)
                progressForm.Close();

            // Every path except a finished upgrade returns 1, including failures that were
            // reported in a message box.
            return 1;
        }

        private void InitScannerDataControl()
        {
            // The control gets the live reference line and a clone of it, plus its own format
            // manager set up like the form's.
            MySCDCtrl.OriginalRefLine = Structure.GetRefLinePtr(1);
            MySCDCtrl.CopyRefLine = Structure.GetRefLinePtr(1).CloneElement();
            MySCDCtrl.MyStructure = Structure;
            MySCDCtrl.FormatManager = new FormatCommandManager();
            TunnelFormatManagerConfigurator.InitManager(MySCDCtrl.FormatManager);

            // The first argument after the command word is read as the scanner-data id; without
            // arguments a new item is created, and a non-integer id only shows an error.
            if (C_CmdLineArgs.Length >= 1)
            {
                MySCDCtrl.NewElement = false;
                int id;
                if (!Int32.TryParse(C_CmdLineArgs[0], out id))
                {
                    MessageBox.Show("Error starting application in scanner data mode. Command line parameter '" + 
                        C_CmdLineArgs[0] + " cannot be interpreted as an integer (scanner data ID)",
                        "Failed to read scanner data", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MySCDCtrl.ScannedDataID = id;
                    MySCDCtrl.SetupExistingScannerDataItem();
                }
            }
            else
            {
                MySCDCtrl.CreateNewElement();
            }
        }

        #region Utility functions for LOAD

        private void LoadExternalScannedData(structure.Structure structure)
        {
            bool TINsWithDifferingRefLines = false;
            StringBuilder sb = new StringBuilder();

            if (structure == null)
                return;
            RefLine refline = Structure.GetRefLinePtr(1);
            if (refline != null)
            {
                List<ScannedData> scannedData = refline.GetAllScannedData(true);
                if (scannedData.Count > 0)
                {
                    ProgressForm prg = new ProgressForm();
                    PointCloudProgressWorker worker = new PointCloudProgressWorker(scannedData, this.FormatManager,
                        (PointCloudProcess.OPEN));
                    prg.Text = Properties.Resources.strLoadingScannerData;
                    prg.ProgressWorker = worker;
                    prg.ShowDialog();
                    // At most five missing file names are listed. With seven missing, five names
                    // are followed by the "more files are missing" text.
                    if (worker.MissingFiles.Count > 0)
                    {
                        string msg = Properties.Resources.strTheFollowingFilesCouldNotBeFound;
                        int n = 0;
                        foreach (string s in worker.MissingFiles)
                        {
                            msg += String.Format("{0}\n", s);
                            ++n;
                            if (n >= 5)
                                break;
                        }
                        if (worker.MissingFiles.Count > 5)
                            msg += Properties.Resources.strMoreFilesAreMissing;
                        MessageBox.Show(msg, Properties.Resources.strScannerData, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    // The TIN file registry is rebuilt to match the scanned data just opened.
                    RegisterTinFilenames(structure, scannedData);

                    // let's see if the scanner data refline still matches
                    List<Tuple<string, int>> incident = new List<Tuple<string,int>>();
                    // An integrity result whose second item is zero or less marks scanner data
                    // whose reference line no longer matches, and all results are then shown in
                    // one warning.
                    for (int i = 0; i < scannedData.Count; i++)
                    {
                        incident.Add(scannedData[i].CheckRefLineIntegrity());
                        if (incident[i].Item2 <= 0)
                            TINsWithDifferingRefLines = true;
                    }

                    if (TINsWithDifferingRefLines)
                    {
                        ScannerAlignmentWarning warningForm = new ScannerAlignmentWarning();
                        warningForm.ScannerDataItems = incident;
                        warningForm.ShowDialog(this);
                    }
                }
            }
        }

        private void SaveExternalScannedData(structure.Structure structure)
        {
            if (structure == null)
                return;
            RefLine refline = Structure.GetRefLinePtr(1);
            if (refline != null)
            {
                List<ScannedData> scannedData = refline.GetAllScannedData(true);
                if (scannedData.Count > 0)
                {
                    // Scanner data is saved through the point-cloud progress worker before the TIN
                    // file names are tidied up.
                    ProgressForm prg = new ProgressForm();
                    prg.Text = "Saving Scanner Data";
                    prg.ProgressWorker = new PointCloudProgressWorker(scannedData, this.FormatManager,
                        (PointCloudProcess.SAVE));
                    prg.ShowDialog();
                }

                DataManager dm = structure.DataManager as structure.DataManager;

                int n = dm.NumTinFilenames;
                // Each result file is unregistered, unused TIN files are deleted, and the current
                // result files are registered again, so the registry ends up listing exactly these
                // files.
                foreach (ScannedData s in scannedData)
                    dm.UnregisterTinFilename(s.ResultFileName);
                n = dm.NumTinFilenames;

                dm.DeleteUnusedTinFiles();

                RegisterTinFilenames(structure, scannedData);
            }
        }

        private void RegisterTinFilenames(structure.Structure structure, List<ScannedData> scannedData)
        {
            if (structure == null || scannedData == null)
                return;
            DataManager dm = structure.DataManager as structure.DataManager;
            // The registry is cleared first, so afterwards it lists exactly the result files of
            // the given scanned data.
            dm.ClearAllTinFilenames();
            int numBefore = dm.NumTinFilenames;
            foreach (ScannedData s in scannedData)
                dm.RegisterTinFilename(s.ResultFileName);
            int numAfter = dm.NumTinFilenames;
        }

        private string ReadfileConvertIfFail(string file)
        {
            System.Data.DataSet ds = new System.Data.DataSet();

            try
            {
                // If the DataSet cannot read the file, it is re-encoded in place and the same path
                // is returned.
                ds.ReadXml(file);
            }
            catch (Exception)
            {
                return ConvertToUTF16(file);
            }

            return file;
        }

        private string ConvertToUTF16(string file)
        {
            // The file is read as Latin-1 and written back as UTF-16 with the little-endian byte
            // order mark FF FE. Each byte becomes two, so a 10-byte file becomes 22 bytes and
            // overwrites all of the old content.
            FileStream fs = File.OpenRead(file);

            byte[] contents = new byte[fs.Length];
            fs.Read(contents, 0, (int)fs.Length);
            fs.Close();

            Encoding u8 = Encoding.GetEncoding("iso-8859-1");
            Encoding u16 = Encoding.GetEncoding("utf-16");
            byte[] u16buff = Encoding.Convert(u8, u16, contents, 0, contents.Length);

            FileStream fso = File.OpenWrite(file);

            byte[] bom = new byte[] { 0xff, 0xfe };
            fso.Write(bom, 0, bom.Length);
            fso.Write(u16buff, 0, u16buff.Length);

            fso.Close();

            return file;
        }
        #endregion

        #endregion

        #region Location refresh methods

        /// <summary>
        /// Numeric base kinds passed to CalculatePerimeterArea.
        /// </summary>
        private enum BaseType : int
        {
            ContractualBase = 1,
            DesignedBase = 2,
        }

        private void DisplayAreaAndRotation(RefLine refline)
        {
			double chainage = (double)m_stationNumberNumericUpDown.Value;
            double currArea = 0.0;
            double currRotation = 0.0;
            if (refline != null)
            {
		        // The designed base is used where one exists at this chainage; otherwise the area
		        // is taken from the contractual base.
		        if (refline.GetDesignedBase(chainage) == null)
			        currArea = refline.CalculatePerimeterArea(chainage, (int)BaseType.ContractualBase);
		        else if (refline.GetDesignedBase(chainage) != null)
			        currArea = refline.CalculatePerimeterArea(chainage, (int)BaseType.DesignedBase);

                IBaseInnerTunnelProfileWrapper Pointer = refline.GetInnerTunnelProfilePtr(chainage);
                if (Pointer != null)
                    currRotation = Pointer.RotAngle;
		    }

            #region Check if our area number has changed. If so display it
            try
            {
                // A NaN area leaves the previous area text; both values are rounded to three
                // decimals, so 12.34567 shows as 12.346.
                if (!double.IsNaN(currArea))
                    m_statusBarArea.Text = Properties.Resources.strPerimeterAreaIsLike + Decimal.Round(Convert.ToDecimal(currArea), 3);
                m_statusBarRotation.Text = Properties.Resources.strRotationIsLike + Decimal.Round(Convert.ToDecimal(currRotation), 3);
            }
            catch (Exception)
            {
            }
            #endregion
		}

        private void FillComboBoxWithSurfaceNumber(double fromProfile, double toProfile, double activeSurface, ComboBox comboBox)
        {
            if (Structure == null)
                return;

            RefLine refLine = Structure.GetRefLinePtr(CurrentRefLineNo);
            if (refLine == null)
                return;
            ArrayList surfNums = new ArrayList();

            // Surface numbers between the two profiles are listed rounded to two decimals, so 10.0
            // and 20.004 show as 10 and 20.
            refLine.GetSurfaceNosBetween(fromProfile, toProfile, surfNums);

            comboBox.Items.Clear();
            foreach (double d in surfNums)
            {
                comboBox.Items.Add(Convert.ToDouble(Decimal.Round(Convert.ToDecimal(d), 2)));
            }

			// display what profile we are showing
			int index = comboBox.Items.IndexOf(activeSurface);
			if (index == -1)
				comboBox.SelectedIndex = 1;
			else
				comboBox.SelectedIndex = index;
		}

        #region Error walkaround method for ErrorCodes in Debug and Release mode

        public static void ReportProfileCreationProblem(int eCode)
        {
            //orig NP code had lots of ifs!
            string[] s1 = new string[]
            {
                "Error opening the vips database  (Error code 1)",
                "Attempt to calculate profiles beyond any valid interval (Error code -1)",
                "Grid file was damaged or was not found  (Error code -2)",
                "Error opening the terrain data file  (Error code -4)",
                "Error testing terrain data  (Error code -5)",
                "Error opening the terrain model  (Error code -6)",
                "No intersection point is found between the perimeter and the road base (or perimeter does not exist). Turn on the road superstructure drawing attribute to see the road base. To solve this problem you should probably adjust the road base by using functionality in the Road Module. (Error code -7)",
                "Center line not present in terrain model  (Error code -8)",
                "Error reading road profile. Possible cause: Frozen groups in terrain model  (Error code -9)  ",
                "No intersection point is found between the perimeter and the road base. Turn on the road superstructure drawing attribute to see the road base. To solve this problem you should probably adjust the road base by using functionality in the Road Module. (Error code -10)",
                "Unknown error code "
            };
            string s;
            string s2 = "";

            // Maps eCode + 10 to a message index for codes -10 to 1. For -7, k[3] is 6 and the
            // "(Error code -7)" message is shown; for 1, k[11] is 0.
            int[] k = new int[]{9, 8, 7, 6, 5, 4, 3, 8, 2, 1, 8, 0};
            if (eCode == 0 ) return;

            int rawCode = eCode;
            // A code of -1000 or below carries a subcode in its thousands: -1005 gives subcode -1
            // and leaves -5, which picks the "(Error code -5)" message.
            if (eCode <= -1000)
            {
                int n = eCode / 1000;
                s2 = " Subcode = " + n.ToString();
                eCode %= 1000;
            }
            // Codes outside -10 to 1 use the "Unknown error code" text followed by the code, so 5
            // shows "Unknown error code 5".
            int m = (eCode >= -10 && eCode <= 1) ? k[eCode + 10] : 10;
            s = s1[m];
            if (m == 10)
                s += eCode.ToString();
            System.Windows.Forms.MessageBox.Show(s + s2 + " Raw code: " + rawCode.ToString(), "Error calculation profile", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }



        #endregion // Error walkaround method for ErrorCodes in Debug and Release mode

        #endregion       

        #region Debug code

        private void BtnDebugButton_Click(object sender, EventArgs e)
		{
            RefLine refLine;
            string OkStatus = Utilities.GetResourceString("strPerimeter");
			refLine = Structure.GetRefLinePtr(1);
			refLine.DebugAction();
		}
		#endregion
	}
}
