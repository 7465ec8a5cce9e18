/*
 * Hosts the tunnel geology and rock-support editor: a tab control of property pages above an
 * object-type tree on the left, and on the right either the plan drawing, scrolled with two
 * chainage spinners, or the shift-log editor. Load builds the drawing control, loads and merges
 * the shift-log diaries, sizes the chainage range from the reference line and wires the events,
 * then a 100 ms timer finishes the drawing setup after the form is shown. Most working data lives
 * in the shared GlobalData singleton (current reference line, structure, repositories), so
 * handlers read and write it rather than form fields. Saving writes the tunnel structure and the
 * diaries, may add a timestamped emergency backup, and stores window, splitter and chainage
 * settings through UserProjectPersistence. The MEBL_ methods keep that backup folder in the
 * current-user registry and return 0 for success, positive codes for "absent" or "skip" and a
 * distinct negative code for each failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;
using PriveLia.RockSupport.Forms;
using PriveLia.RockSupport.Properties;
using PriveLiaClassLibrary.Controls;
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Interfaces;
using PriveLiaClassLibrary.Source;
using structure;
using Novapoint.Environment.Wrapper;

namespace PriveLia.RockSupport;

public class GeologyEditingForm : Form
{
	/// <summary>
	/// Win32 system-command message and its maximize code; WndProc compares against the same two
	/// values written as literals.
	/// </summary>
	private const int WM_SYSCOMMAND = 274;

	private const int SC_MAXIMIZE = 61488;

	private const int SC_MINIMIZE = 61472;

	private string m_TunnelGeometryFile = string.Empty;

	private string m_ShiftLogName = string.Empty;

	private string m_TaskName = string.Empty;

	private string m_RoadModelFileName = string.Empty;

	private GlobalData m_GlobalData;

	private UserProjectPersistence m_UserProjectPersistence;

	private DrawingCtrl m_DrawControl;

	private ShiftLogControl m_ShiftLogControl;

	private ShiftLogReportControl m_ShiftLogReportControl;

	private Diary m_Diary;

	private Dictionary<string, Diary> m_allDiaries;

	private List<string> m_ShiftLogFileNames;

	private bool m_DrawingInitialised;

	private Timer m_RemainingInitialisation;

	/// <summary>
	/// Chainage view read back from persistence: Width holds the from-chainage and Height the
	/// interval. An empty size means nothing was stored, and initValues and initDrawing then fall
	/// back to defaults.
	/// </summary>
	private Size m_RefLineValuesFromRegistry;

	/// <summary>
	/// Splitter distances captured when a resize or maximize starts: Width is the left/right
	/// splitter, Height the top/bottom one. SizeChanged puts them back; ResizeEnd clears the value
	/// to empty.
	/// </summary>
	private Size m_PreviousPropGridSize;

	/// <summary>
	/// Raised while code itself writes the chainage spinners, so their ValueChanged handlers do not
	/// feed the same values back into the drawing and redraw twice.
	/// </summary>
	private bool m_StopChainageEvents;

	/// <summary>
	/// The from-spinner maximum is kept this far below the end of the range, and initDrawing uses
	/// it as the default chainage interval.
	/// </summary>
	private int m_iSpinIncrement = 5;

	/// <summary>
	/// True between ResizeBegin and ResizeEnd, so a splitter move during a resize does not turn
	/// drawing back on.
	/// </summary>
	private bool m_bIsSizing;

	private readonly string TunnelRegistryKey = NpEnviro.GetRegistryKey() + "\\Tunnel";

	private readonly string WindowSizeRegistryValue = "GeologyEditingFormWindowSize";

	private readonly string WindowStateRegistryValue = "GeologyEditingFormWindowState";

	private readonly string PropGridSizeRegistryValue = "GeologyEditingFormPropGridSize";

	private readonly string ReflineFromToRegistryValue = "GeologyEditingFormReflineFromTo";

	private readonly string DefaultSafetyBackupDirectory = "C:\\GeologyRockSupportBackup";

	private readonly string SafetyBackupDirectoryKey = "SafetyBackupDirectory";

	/// <summary>
	/// Sentinel stored in the registry value in place of a folder when the user turns backups off;
	/// CreateBackup, the dialog helper and MEBL_VerifyBackupDirectory all compare against it.
	/// </summary>
	public readonly string DoNotBackup = "<No backup directory specified>";

	/// <summary>
	/// CreateBackup keeps at most this many timestamped backup folders per structure and deletes
	/// the oldest beyond that.
	/// </summary>
	public readonly int Max_NumberOfBackups = 5;

	/// <summary>
	/// Together with IsAutoCad, decides whether closing deletes files the reference line has
	/// marked; m_CloseByOKButton selects argument 1 instead of 0 for that call.
	/// </summary>
	private bool m_RunDeleteOnExit;

	private bool m_CloseByOKButton;

	private string SafetyBackupDirectory;

	/// <summary>
	/// Set when SizeChanged sees the height drop below MinimumSize, so the first SizeChanged after
	/// restoring is skipped instead of re-applying splitter distances.
	/// </summary>
	private bool m_WazMiniMized;

	/// <summary>
	/// Raised during the deferred initialisation so check-mark events from the object-type tree
	/// update filters without redrawing the image for each node.
	/// </summary>
	private bool m_BatchMode;

	private string m_sCurrentRoadModel = "";

	private string m_sProjectFileName = "";

	private string m_sCurrentTunnelGeometryName = "";

	private bool m_ReadOnlyMode;

	private bool m_DiaryMode;

	private bool m_ReadOnlyDiaryMode;

	private DCMLoadProgressForm m_DLPF;

	private Diary.DCMDiaryProgressCallbackDelegate m_DiaryDelegate;

	private IReport m_CurrentExternalReport;

	/// <summary>
	/// True when the Close or Cancel button started the close; the Closing handler then skips the
	/// save prompt.
	/// </summary>
	private bool standardButton;

	public bool IsAutoCad;

	private Structure tunnel;

	/// <summary>
	/// Set by a successful save outside AutoCAD, together with SavedDiary and SavedRefLine, so the
	/// caller can read the saved state after the dialog closes.
	/// </summary>
	public bool DoSave;

	public RefLine SavedRefLine;

	public Diary SavedDiary;

	private IContainer components;

	private SplitContainer m_SplitContainerLeftRight;

	private SplitContainer m_SplitContainerTopBottom;

	private NumericUpDown m_NextChainageSpin;

	private NumericUpDown m_FromChainageSpin;

	private ToolTip m_ToolTip;

	private Button m_CloseButton;

	private Button m_CancelButton;

	private Button m_SaveButton;

	private Button m_HelpButton;

	private Button m_PrintGeologyButton;

	private Button m_PrintSupportButton;

	private StatusBar m_StatusBar;

	private Panel m_PanelRight;

	private TabCtrl m_TabCtrl;

	private ObjectTypeSelector m_ObjectTypeSelector;

	private Label m_TunnelProjectLabel;

	private Label m_FromChainageLabel;

	private Label m_NextChainageLabel;

	private Label label1;

	private Label label2;

	public GeologyEditingForm()
	{
		// Applies the host's UI culture only when its name differs from the culture's own TextInfo
		// name; an unknown name makes the CultureInfo constructor throw, and the thread then falls
		// back to its formatting culture.
		string uiCultureName = NpEnviro.GetUICultureName();
		if (uiCultureName != "")
		{
			try
			{
				CultureInfo cultureInfo = new CultureInfo(uiCultureName);
				if (uiCultureName != cultureInfo.TextInfo.CultureName)
				{
					System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
				}
			}
			catch (Exception)
			{
				System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			}
		}
		m_GlobalData = GlobalData.GetSingleton();
		m_GlobalData.ProjectFilename = "";
		m_StopChainageEvents = false;
		// The designer code must run first: every control field used below is created there.
		InitializeComponent();
		KeyPreview = true;
		// Starting positions only; TabCtrl_SelectedIndexChanged moves both print buttons next to
		// the Save button on each tab change.
		m_PrintSupportButton.Location = new Point(120, 654);
		m_PrintGeologyButton.Location = new Point(120, 689);
		// KeyPreview lets the form see Ctrl+Alt+F12 before the focused control consumes it.
		KeyDown += GeologyEditingDialog_KeyDown;
		m_DLPF = null;
		m_DiaryDelegate = null;
		// Filled while the user edits merged shift logs; UnMergeAndDeleteDaysInOtherDiaries
		// consumes and clears both collections.
		DiaryItemsToBeDeleted = new HashSet<int>();
		DiaryItemsToBeMovedToCorrectDiary = new Dictionary<string, ArrayList>();
	}

	private void GeologyEditingDialog_KeyDown(object sender, KeyEventArgs e)
	{
		// Ctrl+Alt+F12 switches the structure to application mode -1 and dumps its model XML to a
		// fixed path.
		if (e.Control && e.Alt && e.KeyCode == Keys.F12)
		{
			GetMyStructure().SetApplicationMode(-1);
			GetMyStructure().WriteXML("C:\\Trash\\CheckServer.xml");
			MessageBox.Show("Model XML written to C:\\Trash\\CheckServer.xml");
		}
	}

	public HashSet<int> DiaryItemsToBeDeleted { get; set; }

	public Dictionary<string, ArrayList> DiaryItemsToBeMovedToCorrectDiary { get; set; }

	/// <summary>
	/// RefLine and DrawAtt are views onto the GlobalData singleton, so setting them changes what
	/// every other user of the singleton sees.
	/// </summary>
	public RefLine RefLine
	{
		get
		{
			return m_GlobalData.CurrRefLine;
		}
		set
		{
			m_GlobalData.CurrRefLine = value;
		}
	}

	public BaseDrawAtt DrawAtt
	{
		get
		{
			return m_GlobalData.CurrDrawAtt;
		}
		set
		{
			m_GlobalData.CurrDrawAtt = value;
		}
	}

	public string ProjectFilename
	{
		set
		{
			m_GlobalData.ProjectFilename = value;
		}
	}

	public string TaskGUID
	{
		set
		{
			m_GlobalData.TaskGUID = value;
		}
	}

	public string TunnelGeometryFile
	{
		get
		{
			return m_TunnelGeometryFile;
		}
		set
		{
			m_TunnelGeometryFile = value;
		}
	}

	public string ShiftLogFileName
	{
		get
		{
			// Returns the first of the shift-log names, or an empty string when none are set; the
			// first name is the main diary.
			if (m_ShiftLogFileNames == null || m_ShiftLogFileNames.Count <= 0)
			{
				return "";
			}
			return m_ShiftLogFileNames[0];
		}
		set
		{
			// Replaces any earlier list with a single-entry list, or with an empty list when given
			// null, which ends multi-diary mode.
			m_ShiftLogFileNames = new List<string>();
			if (value != null)
			{
				m_ShiftLogFileNames.Add(value);
			}
		}
	}

	public List<string> ShiftLogFileNames
	{
		get
		{
			return m_ShiftLogFileNames;
		}
		set
		{
			m_ShiftLogFileNames = value;
		}
	}

	/// <summary>
	/// Filled by initShiftLog, keyed by diary name or GUID; two or more entries mean merged
	/// multi-diary editing.
	/// </summary>
	public Dictionary<string, Diary> AllDiaries => m_allDiaries;

	public string ShiftLogName
	{
		get
		{
			return m_ShiftLogName;
		}
		set
		{
			m_ShiftLogName = value;
		}
	}

	public string TaskName
	{
		get
		{
			return m_TaskName;
		}
		set
		{
			m_TaskName = value;
		}
	}

	public string RoadModelFileName
	{
		get
		{
			return m_RoadModelFileName;
		}
		set
		{
			m_RoadModelFileName = value;
		}
	}

	public Diary Diary
	{
		get
		{
			return m_Diary;
		}
		set
		{
			m_Diary = value;
		}
	}

	public string MyCurrentRoadModel
	{
		get
		{
			return m_sCurrentRoadModel;
		}
		set
		{
			m_sCurrentRoadModel = value;
		}
	}

	public string MyProjectFileName
	{
		get
		{
			return m_sProjectFileName;
		}
		set
		{
			m_sProjectFileName = value;
		}
	}

	public string MyTunnelGeometryFileName
	{
		get
		{
			return m_sCurrentTunnelGeometryName;
		}
		set
		{
			m_sCurrentTunnelGeometryName = value;
		}
	}

	public IReport MyCurrentExternalReport
	{
		get
		{
			return m_CurrentExternalReport;
		}
		set
		{
			m_CurrentExternalReport = value;
		}
	}

	public UserProjectPersistence MyUserProjectPersistence
	{
		get
		{
			return m_UserProjectPersistence;
		}
		set
		{
			m_UserProjectPersistence = value;
		}
	}

	public bool ReadOnly
	{
		get
		{
			return m_ReadOnlyMode;
		}
		set
		{
			m_ReadOnlyMode = value;
		}
	}

	public bool DiaryMode
	{
		get
		{
			return m_DiaryMode;
		}
		set
		{
			m_DiaryMode = value;
		}
	}

	public bool ReadOnlyDiaryMode
	{
		get
		{
			return m_ReadOnlyDiaryMode;
		}
		set
		{
			m_ReadOnlyDiaryMode = value;
		}
	}

	/// <summary>
	/// Progress form from the caller that Load updates and hides once loading finishes.
	/// </summary>
	public DCMLoadProgressForm FormToHide
	{
		set
		{
			m_DLPF = value;
		}
	}

	public Diary.DCMDiaryProgressCallbackDelegate DiaryDelegate
	{
		set
		{
			m_DiaryDelegate = value;
		}
	}

	public Structure Tunnel
	{
		get
		{
			return tunnel;
		}
		set
		{
			tunnel = value;
		}
	}

	/// <summary>
	/// Names of subfolders placed next to the tunnel geometry file for documents, background images
	/// and blasting files.
	/// </summary>
	public static string DocumentRepository => structure.DocumentRegistration.GetDocumentBaseDirectory();

	public static string BkGroundRepository => "Bakgrunnsbilder";

	public static string BlastingRepository => "Salvefiler";

	private void GeologyEditingForm_Load(object sender, EventArgs e)
	{
		// Wait shows a busy state for the whole load; the DCM progress form is hidden only after
		// it ends.
		using (new Wait(this))
		{
			m_DrawControl = new DrawingCtrl(this);
			// Without a geometry file the drawing control keeps its own default repository paths.
			if (TunnelGeometryFile != string.Empty)
			{
				m_DrawControl.Repository = Path.GetDirectoryName(TunnelGeometryFile) + "\\" + DocumentRepository;
				m_DrawControl.Backgrounditory = Path.GetDirectoryName(TunnelGeometryFile) + "\\" + BkGroundRepository;
				m_DrawControl.Blastitory = Path.GetDirectoryName(TunnelGeometryFile) + "\\" + BlastingRepository;
			}
			m_DrawControl.Dock = DockStyle.Fill;
			m_DrawControl.TabIndex = 1;
			// The shift log is loaded before the persistence object exists, because initShiftLog
			// only needs the diary data and GlobalData.
			bool shiftLogLoaded = initShiftLog();
			// A caller-supplied persistence object is kept; otherwise one is keyed by task GUID in
			// DCM mode or by project file name otherwise.
			if (m_UserProjectPersistence == null)
			{
				m_UserProjectPersistence = new UserProjectPersistence();
				if (GlobalData.GetSingleton().IsDCM)
				{
					m_UserProjectPersistence.CurrentProject = m_GlobalData.TaskGUID;
				}
				else
				{
					m_UserProjectPersistence.CurrentProject = m_GlobalData.ProjectFilename;
				}
			}
			// Needs m_UserProjectPersistence set above; it restores window and splitter sizes, the
			// stored chainage view and the backup folder choice.
			RestoreRegistryValues();
			// Nothing can be drawn without a reference line, so the dialog reports it and closes
			// before any event is wired.
			if (m_GlobalData.CurrRefLine == null)
			{
				RockSupportMessageBox.Show(Resource.strErrNoRefLineSelected);
				Close();
				return;
			}
			Text = Resource.strDialogName;
			m_PanelRight.Controls.Add(m_DrawControl);
			m_ObjectTypeSelector.RefLine = m_GlobalData.CurrRefLine;
			// initValues returns 1 on success and -1 when the reference line has no valid chainage
			// range; any other value is reported as an unknown error.
			int initResult = initValues();
			if (initResult != 1)
			{
				if (initResult == -1)
				{
					RockSupportMessageBox.Show(Resource.strNoValidChainageRange);
				}
				else
				{
					RockSupportMessageBox.Show(Resource.strUnknownInitError);
				}
				HideDCMProgressForm();
				Close();
				return;
			}
			if (m_DLPF != null)
			{
				m_DLPF.Update(0, 5);
			}
			initProjectInfo();
			// Lets the drawing control fetch the tunnel structure on demand through
			// GetMyStructure.
			if (Tunnel != null)
			{
				m_DrawControl.GetExternStruct = new TunnelCrossSection.GetExternalStruct(GetMyStructure);
			}
			m_ObjectTypeSelector.Init();
			m_DrawControl.PlanDrawingSelectionChanged += drawCtrl_PlanDrawingSelectionChanged;
			m_DrawControl.PlanDrawingDisplayChanged += drawCtrl_PlanDrawingDisplayChanged;
			m_DrawControl.PlanDrawingInsertingObjectOfType += m_DrawControl_PlanDrawingInsertingObjectOfType;
			m_DrawControl.PlanDrawingBlastSymbolEdit += m_DrawControl_PlanDrawingBlastSymbolEdit;
			m_DrawControl.PlanDrawingBlastSymbolDelete += m_DrawControl_PlanDrawingBlastSymbolDelete;
			m_DrawControl.RockSupportDialogClosed += m_DrawControl_RockSupportDialogClosed;
			m_TabCtrl.SupportPropertyChanged += tabCtrl_SupportPropertyChanged;
			m_TabCtrl.GeologyPropertyChanged += tabCtrl_GeologyPropertyChanged;
			m_TabCtrl.DocumentPropertyChanged += tabCtrl_DocumentPropertyChanged;
			m_TabCtrl.LeakagePropertyChanged += tabCtrl_LeakagePropertyChanged;
			m_TabCtrl.BackgImgPropertyChanged += m_TabCtrl_BackgImgPropertyChanged;
			m_TabCtrl.SelectedIndexChanged += TabCtrl_SelectedIndexChanged;
			m_TabCtrl.Selected += TabCtrl_Selected;
			// Selecting the first tab raises SelectedIndexChanged and TabCtrl_Selected, which lay
			// out the buttons and pick the drawing's button group.
			m_TabCtrl.SelectedIndex = 0;
			// Shift-log controls exist only when a diary was loaded; later code checks
			// m_ShiftLogControl for null to know whether the shift log is active.
			if (shiftLogLoaded)
			{
				m_ShiftLogControl = new ShiftLogControl();
				m_ShiftLogControl.SetBlastItory(m_DrawControl.Blastitory);
				m_ShiftLogControl.Dock = DockStyle.Fill;
				m_ShiftLogControl.ShiftRoundControl.CurrentRefLine = m_GlobalData.CurrRefLine;
				m_ShiftLogControl.ShiftRoundControl.AddRound += ShiftRoundControl_AddRound;
				m_ShiftLogControl.ShiftRoundControl.UpdateRound += ShiftRoundControl_UpdateRound;
				m_ShiftLogControl.ShiftRoundControl.RemovingRound += ShiftRoundControl_RemovingRound;
				// In DCM mode the report control is named after the shift log; otherwise it gets
				// the shift-log file path.
				if (m_GlobalData.IsDCM)
				{
					m_ShiftLogReportControl = new ShiftLogReportControl(Diary, ShiftLogName);
				}
				else
				{
					m_ShiftLogReportControl = new ShiftLogReportControl(Diary, ShiftLogFileName);
				}
				m_ShiftLogReportControl.MyProjectFileName = MyProjectFileName;
				m_ShiftLogReportControl.MyCurrentExternalReport = MyCurrentExternalReport;
				m_ShiftLogReportControl.MyCurrentRoadModel = MyCurrentRoadModel;
				m_ShiftLogReportControl.MyTunnelGeometryFileName = MyTunnelGeometryFileName;
				m_ShiftLogReportControl.CurrentRefLine = m_GlobalData.CurrRefLine;
				m_ShiftLogReportControl.CurrentStructure = m_GlobalData.CurrentStructure;
				m_ShiftLogReportControl.ReadOnly = m_ReadOnlyDiaryMode;
				m_ShiftLogReportControl.Dock = DockStyle.Fill;
				m_ShiftLogControl.ReadOnly = m_ReadOnlyDiaryMode;
				m_ShiftLogReportControl.FacesUpdated += m_ShiftLogReportControl_FacesUpdated;
				m_TabCtrl.ShiftLogPropertyChanged += TabCtrl_ShiftLogPropertyChanged;
				m_TabCtrl.ShiftLogSelectionChanged += TabCtrl_ShiftLogSelectionChanged;
				m_TabCtrl.PageShiftLog.ReadOnly = m_ReadOnlyDiaryMode;
				m_TabCtrl.Diary = Diary;
				InitFaces();
			}
			m_ObjectTypeSelector.NodeChecked += objectTypeSelector_NodeChecked;
			m_DrawControl.DrawQIntervalButton.Click += AddGeologicalRegistration;
			m_DrawControl.DrawRockTypeIntervalButton.Click += AddGeologicalRegistration;
			m_DrawControl.DrawRockBurstIntervalButton.Click += AddGeologicalRegistration;
			// Drawing setup is deferred to a 100 ms one-shot timer so the form can appear before
			// the plan polylines are built.
			m_RemainingInitialisation = new Timer();
			m_RemainingInitialisation.Tick += RemainingInitialisation_Tick;
			Text = GetFormTitle();
			m_RemainingInitialisation.Interval = 100;
			m_RemainingInitialisation.Start();
			m_GlobalData.Repository = m_DrawControl.Repository;
			m_GlobalData.Backgrounditory = m_DrawControl.Backgrounditory;
			// In DCM mode both repositories point at the structure's DCM file repository instead
			// of folders beside the geometry file.
			if (m_GlobalData.IsDCM && m_GlobalData.CurrentStructure != null)
			{
				m_GlobalData.Repository = m_GlobalData.CurrentStructure.GetDCMFileRepository();
			}
			if (m_GlobalData.IsDCM && m_GlobalData.CurrentStructure != null)
			{
				m_GlobalData.Backgrounditory = m_GlobalData.CurrentStructure.GetDCMFileRepository();
			}
		}
		// Also reached when Load returns early from inside the using block, so the caller's
		// progress form is hidden on those paths too.
		HideDCMProgressForm();
	}

	/// <summary>
	/// Round edits in the shift-log editor are forwarded to the drawing so its blast symbols follow
	/// the rounds.
	/// </summary>
	private void ShiftRoundControl_RemovingRound(object sender, RoundArgs e)
	{
		m_DrawControl.BlastWasDeleted(e.RoundNumber);
	}

	private void ShiftRoundControl_UpdateRound(object sender, RoundArgs e)
	{
		// The round control raises these events with itself as sender, so the cast gives access to
		// its active round.
		ShiftRound shiftRound = (ShiftRound)sender;
		m_DrawControl.BlastWasEdited(shiftRound.ActiveRound, e.RoundNumber, e.NewRoundNumber, e.FromChainage, e.ToChainage, e.IsBlastdirectionAscending, e.Update);
	}

	private void ShiftRoundControl_AddRound(object sender, RoundArgs e)
	{
		ShiftRound shiftRound = (ShiftRound)sender;
		m_DrawControl.BlastWasAdded(shiftRound.ActiveRound, e.RoundNumber, e.FromChainage, e.ToChainage, e.IsBlastdirectionAscending, e.Update);
	}

	private void m_DrawControl_PlanDrawingBlastSymbolDelete(object sender, EventArgs e)
	{
		// The drawing passes the blast symbol's text as sender; deleting is only possible when a
		// shift log is loaded.
		string text = (string)sender;
		if (m_ShiftLogControl != null)
		{
			m_TabCtrl.PageShiftLog.DateSelector.DeleteRound(text);
		}
	}

	private void m_DrawControl_PlanDrawingBlastSymbolEdit(object sender, EventArgs e)
	{
		string text = (string)sender;
		if (m_ShiftLogControl != null)
		{
			m_TabCtrl.SetShiftLogPageActive();
			// Both split containers are hidden while the shift-log page is activated and the round
			// opened, then shown again, so the layout updates once instead of per step.
			m_SplitContainerTopBottom.Visible = false;
			m_SplitContainerLeftRight.Visible = false;
			m_TabCtrl.PageShiftLog.DateSelector.EditBlastSymbol(text, true);
			m_ShiftLogControl.SetRoundAsActiveTab();
			m_SplitContainerTopBottom.Visible = true;
			m_SplitContainerLeftRight.Visible = true;
		}
	}

	private void m_ShiftLogReportControl_FacesUpdated(object sender, ShiftLogEventArgs e)
	{
		// Reloads the faces into the shift-log grid first; a non-null argument carries a round to
		// update, and the right-hand panel stays hidden while that runs.
		InitFaces();
		if (e != null)
		{
			m_SplitContainerLeftRight.Panel2.Visible = false;
			if (m_ShiftLogControl != null)
			{
				m_ShiftLogControl.ShiftRoundControl.UpdateRoundExternalInterface(e.Round, e.Update);
			}
		}
		else
		{
			m_SplitContainerLeftRight.Panel2.Visible = true;
		}
	}

	private void m_DrawControl_PlanDrawingInsertingObjectOfType(object sender, EventArgs e)
	{
		// The drawing passes the object-type name as sender, and the tree ticks the matching box
		// so the inserted object is visible.
		string objectSelectorName = (string)sender;
		m_ObjectTypeSelector.CheckButtonMappedBox(objectSelectorName);
	}

	private void RemoveShiftLogTab()
	{
		m_TabCtrl.RemoveShiftLogTab();
	}

	private void RemoveNonShiftLogTabs()
	{
		m_TabCtrl.RemoveNonShiftLogTabs();
	}

	private void m_DrawControl_RockSupportDialogClosed(object sender, EventArgs e)
	{
		// Check marks are saved before the support list is rebuilt and applied again afterwards,
		// so the user's choices survive the rebuild.
		m_ObjectTypeSelector.PersistCheckMarks();
		InitObjectTypeSelector();
		m_ObjectTypeSelector.SetupCheckMarks();
	}

	/// <summary>
	/// Stamps every shift of the diary with the task name that belongs to the diary's GUID, so
	/// merged shifts keep the name of the task they came from.
	/// </summary>
	private void UpdateParentNameOnShifts(Diary diary)
	{
		string taskName = Structure.GetTaskName(diary.GetDiaryGUID());
		ArrayList arrayList = new ArrayList();
		diary.GetDiaryItems(arrayList);
		foreach (DiaryItem item in arrayList)
		{
			ArrayList arrayList2 = new ArrayList();
			item.GetShifts(arrayList2);
			foreach (Shift item2 in arrayList2)
			{
				item2.SetParentTaskName(taskName);
			}
		}
	}

	/// <summary>
	/// Folds every other loaded diary into mainDiary, day by day; with fewer than two diaries there
	/// is nothing to merge.
	/// </summary>
	public void MergeMultipleShiftLogs(Diary mainDiary)
	{
		if (m_allDiaries == null || m_allDiaries.Count < 2)
		{
			return;
		}
		ArrayList arrayList = new ArrayList();
		mainDiary.GetDiaryItems(arrayList);
		// Main diary days are indexed by short date string, so at most one item per calendar day
		// (as the current culture prints it) receives foreign shifts.
		Dictionary<string, DiaryItem> dictionary = new Dictionary<string, DiaryItem>();
		foreach (DiaryItem item in arrayList)
		{
			if (!dictionary.ContainsKey(item.GetDateTime().ToShortDateString()))
			{
				dictionary.Add(item.GetDateTime().ToShortDateString(), item);
			}
		}
		UpdateParentNameOnShifts(mainDiary);
		foreach (KeyValuePair<string, Diary> allDiary in AllDiaries)
		{
			// The current diary's own entry and failed loads (null) are skipped.
			if (!(allDiary.Key == m_Diary.GetDiaryGUID()) && allDiary.Value != null)
			{
				UpdateParentNameOnShifts(allDiary.Value);
				ArrayList arrayList2 = new ArrayList();
				allDiary.Value.GetDiaryItems(arrayList2);
				foreach (DiaryItem item2 in arrayList2)
				{
					string shortDateString = item2.GetDateTime().ToShortDateString();
					ArrayList arrayList3 = new ArrayList();
					item2.GetShifts(arrayList3);
					foreach (Shift item3 in arrayList3)
					{
						// Merged shifts are flagged Foreign so UnMergeAndDeleteDaysInOtherDiaries
						// can strip them from the main diary again.
						item3.Foreign = true;
					}
					// A matching day gets the foreign shifts appended; a day only the other diary
					// has is added as a new item. Example: main has day A with 2 shifts, another
					// diary has day A with 1 and day B with 3; day A ends with 3 shifts and day B
					// is added with 3 foreign shifts.
					if (dictionary.ContainsKey(shortDateString))
					{
						ArrayList arrayList4 = new ArrayList();
						dictionary[shortDateString].GetShifts(arrayList4);
						arrayList4.AddRange(arrayList3);
						dictionary[shortDateString].SetShifts(arrayList4);
					}
					else
					{
						item2.SetShifts(arrayList3);
						arrayList.Add(item2);
						dictionary.Add(shortDateString, item2);
					}
				}
			}
		}
		mainDiary.SetDiaryItems(arrayList);
		RefreshShiftLogDateSelector();
	}

	/// <summary>
	/// Reverses MergeMultipleShiftLogs before saving: other diaries lose deleted days, gain items
	/// moved to them and are written, and the main diary loses moved days and all Foreign shifts.
	/// </summary>
	public void UnMergeAndDeleteDaysInOtherDiaries(Diary mainDiary)
	{
		if (m_allDiaries == null || m_allDiaries.Count < 2)
		{
			return;
		}
		foreach (KeyValuePair<string, Diary> allDiary in AllDiaries)
		{
			string key = allDiary.Key;
			if (!(key == m_Diary.GetDiaryGUID()) && allDiary.Value != null)
			{
				ArrayList arrayList = new ArrayList();
				allDiary.Value.GetDiaryItems(arrayList);
				// Iterates a copy so items can be removed from the list inside the loop.
				foreach (DiaryItem item2 in arrayList.ToArray())
				{
					DateTime dateTime = item2.GetDateTime();
					// Encodes the day as year*10000 + month*100 + day, the form used by
					// DiaryItemsToBeDeleted and DCMDeleteDiaryItem.
					int iDate = dateTime.Year * 10000 + dateTime.Month * 100 + dateTime.Day;
					if (DiaryItemsToBeDeleted.Contains(iDate))
					{
						allDiary.Value.DCMDeleteDiaryItem(iDate);
						arrayList.Remove(item2);
					}
				}
				if (DiaryItemsToBeMovedToCorrectDiary.ContainsKey(key))
				{
					arrayList.AddRange(DiaryItemsToBeMovedToCorrectDiary[key]);
				}
				allDiary.Value.SetDiaryItems(arrayList);
				allDiary.Value.WriteXML("");
				RefreshShiftLogDateSelector();
			}
		}
		ArrayList arrayList2 = new ArrayList();
		ArrayList arrayList3 = new ArrayList();
		if (mainDiary != null)
		{
			mainDiary.GetDiaryItems(arrayList2);
			foreach (KeyValuePair<string, ArrayList> diaryItemsToBeMovedToCorrectDiary in DiaryItemsToBeMovedToCorrectDiary)
			{
				foreach (DiaryItem item3 in diaryItemsToBeMovedToCorrectDiary.Value)
				{
					// Removes one main-diary item with exactly the same DateTime per moved item;
					// the break also ends the inner loop before the list changes under it.
					foreach (DiaryItem item4 in arrayList2)
					{
						if (item4.GetDateTime() == item3.GetDateTime())
						{
							arrayList2.Remove(item4);
							break;
						}
					}
				}
			}
			mainDiary.SetDiaryItems(arrayList2);
		}
		arrayList2.Clear();
		mainDiary.GetDiaryItems(arrayList2);
		foreach (DiaryItem item5 in arrayList2)
		{
			item5.GetShifts(arrayList3);
			bool flag2;
			// Removing from a list inside foreach is not allowed, so the scan restarts after each
			// removed Foreign shift until a pass finds none.
			do
			{
				flag2 = false;
				foreach (Shift item6 in arrayList3)
				{
					if (item6.Foreign)
					{
						arrayList3.Remove(item6);
						flag2 = true;
						break;
					}
				}
			}
			while (flag2);
			item5.SetShifts(arrayList3);
		}
		mainDiary.SetDiaryItems(arrayList2);
		RefreshShiftLogDateSelector();
		// Pending edits are cleared so the next save starts from an empty set.
		DiaryItemsToBeDeleted.Clear();
		DiaryItemsToBeMovedToCorrectDiary.Clear();
	}

	/// <summary>
	/// Loads the diary when none was passed in and a shift-log name or DiaryMode is set; returns
	/// true when a diary is available afterwards, false otherwise.
	/// </summary>
	private bool initShiftLog()
	{
		ArrayList arrayList = new ArrayList();
		int num = 0;
		if (Diary == null)
		{
			if (!string.IsNullOrEmpty(ShiftLogFileName) || DiaryMode)
			{
				Diary = new Diary();
				// DCM or non-diary mode loads the main diary plus every named diary; the other
				// branch loads a single file against the reference line.
				if (m_GlobalData.IsDCM || !DiaryMode)
				{
					Diary.Load(ShiftLogFileName, ref num, m_DiaryDelegate);
					m_allDiaries = new Dictionary<string, Diary>();
					foreach (string shiftLogFileName in m_ShiftLogFileNames)
					{
						// Each load starts from status 1, and only diaries whose load leaves it at
						// 1 are kept.
						num = 1;
						Diary diary;
						// The main diary is cloned instead of read again.
						if (shiftLogFileName == Diary.GetDiaryGUID())
						{
							diary = Diary.CloneElement();
						}
						else
						{
							diary = new Diary();
							diary.Load(shiftLogFileName, ref num, null);
						}
						if (1 == num)
						{
							m_allDiaries[shiftLogFileName] = diary;
						}
					}
					MergeMultipleShiftLogs(Diary);
					// num holds the status of the last diary handled (1 for the clone, or the main
					// load's status when the list is empty); any other value makes the shift log
					// read-only, as does ReadOnly.
					m_ReadOnlyDiaryMode = num != 1 || ReadOnly;
					RefLine currRefLine = GlobalData.GetSingleton().CurrRefLine;
					currRefLine.GetDesignTaskName();
					Diary.SetDesignTaskName(m_GlobalData.CurrRefLine.GetDesignTaskName());
					// Faces and rounds stored on the structure are copied into the diary before
					// the road model path is taken from its first face.
					m_GlobalData.CurrentStructure.TransferFacesToDiary(Diary, 1);
					m_GlobalData.CurrentStructure.TransferRoundsToDiary(Diary, 1);
					Diary.GetFaces(arrayList);
					if (arrayList.Count > 0)
					{
						RoadModelFileName = ((Face)arrayList[0]).GetRoadModelPath();
					}
					Diary.SetRefLine(m_GlobalData.CurrRefLine);
					if (m_GlobalData.IsDCM)
					{
						// Only rounds whose road path matches the road model get structure
						// elements; if that fails the diary is dropped and the shift log is not
						// shown.
						ArrayList roundIDs = RoundReport.GetRoundIdsFilterRoadPath(Diary, RoadModelFileName);
						if (!Diary.CreateStructureElements(m_GlobalData.CurrRefLine, roundIDs))
						{
							Diary = null;
						}
					}
				}
				else if (Diary.Load(ShiftLogFileName, m_GlobalData.CurrRefLine))
				{
					ArrayList roundIDs2 = RoundReport.GetRoundIdsFilterRoadPath(Diary, RoadModelFileName);
					if (!Diary.CreateStructureElements(m_GlobalData.CurrRefLine, roundIDs2))
					{
						Diary = null;
					}
				}
				else
				{
					RockSupportMessageBox.Show(Resource.strFailedToLoadShiftLog + Environment.NewLine + ShiftLogFileName);
					Diary = null;
				}
			}
		}
		if (Diary != null)
		{
			// A failed face check only warns; the diary is still used.
			if (!Diary.ValidateFaces())
			{
				MessageBox.Show(Resource.strWarningTubeRoadModel, Resource.strTubeFaceValidationFailed, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Pushes the diary's faces into the shift-log grid and refreshes it.
	/// </summary>
	private void InitFaces()
	{
		if (Diary != null)
		{
			ArrayList arrayList = new ArrayList();
			Diary.GetFaces(arrayList);
			m_ShiftLogControl.InitFaces(arrayList);
			m_ShiftLogControl.UpdateGrid();
		}
	}

	private void TabCtrl_ShiftLogSelectionChanged(object sender, ShiftLogEventArgs e)
	{
		// The right-hand panel is hidden while both shift-log controls take the new selection; the
		// second argument tells the editor whether diaries are merged.
		m_SplitContainerLeftRight.Panel2.Visible = false;
		m_ShiftLogReportControl.CurrentRefLine = RefLine;
		m_ShiftLogReportControl.CurrentStructure = GetMyStructure();
		if (m_ShiftLogControl != null)
		{
			m_ShiftLogControl.SetSelected(e, m_allDiaries != null && m_allDiaries.Count > 1);
			m_ShiftLogReportControl.SetSelected(e);
		}
		m_SplitContainerLeftRight.Panel2.Visible = true;
	}

	private void TabCtrl_SelectedIndexChanged(object sender, EventArgs e)
	{
		// The print buttons share the Save button's anchor and sit 20 px to its left, the geology
		// button 5 px above the support button.
		m_PrintSupportButton.Anchor = (m_PrintGeologyButton.Anchor = m_SaveButton.Anchor);
		m_PrintSupportButton.Top = m_SaveButton.Top;
		m_PrintSupportButton.Left = m_SaveButton.Left - m_PrintSupportButton.Width - 20;
		m_PrintGeologyButton.Left = m_PrintSupportButton.Left;
		m_PrintGeologyButton.Top = m_PrintSupportButton.Top - m_PrintGeologyButton.Height - 5;
		// No shift-log file and not in diary mode: selecting the shift-log tab (or a call with no
		// event) removes that tab, hides the chainage controls and puts a report control with its
		// shift-log buttons disabled under the tabs; an info message follows only for a real tab
		// change.
		if (ShiftLogFileName == string.Empty && !DiaryMode && (m_TabCtrl.SelectedTab.GetType() == typeof(ShiftLogTabPage) || e == null))
		{
			m_PrintSupportButton.Visible = false;
			m_PrintGeologyButton.Visible = false;
			m_FromChainageLabel.Visible = false;
			m_FromChainageSpin.Visible = false;
			m_NextChainageLabel.Visible = false;
			m_NextChainageSpin.Visible = false;
			label2.Visible = false;
			m_PanelRight.Controls.Clear();
			m_TabCtrl.RemoveShiftLogTab();
			m_TabCtrl.ShiftLogPropertyChanged += TabCtrl_ShiftLogPropertyChanged;
			m_TabCtrl.ShiftLogSelectionChanged += TabCtrl_ShiftLogSelectionChanged;
			m_SplitContainerTopBottom.Visible = true;
			m_SplitContainerTopBottom.Panel2.Enabled = true;
			m_TabCtrl.Diary = Diary;
			InitFaces();
			m_SplitContainerTopBottom.Panel2.Controls.Clear();
			CreateShiftLogReportControl();
			m_SplitContainerTopBottom.Panel2.Controls.Add(m_ShiftLogReportControl);
			if (GlobalData.GetSingleton().IsDCM && e != null)
			{
				MessageBox.Show(Resource.strNoShiftLogTaskName, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else if (e != null)
			{
				MessageBox.Show(Resource.strNoShiftLogFileName, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		else if (m_TabCtrl.SelectedTab.GetType() == typeof(ShiftLogTabPage))
		{
			m_PrintSupportButton.Visible = false;
			m_PrintGeologyButton.Visible = false;
			m_FromChainageLabel.Visible = false;
			m_FromChainageSpin.Visible = false;
			m_NextChainageLabel.Visible = false;
			m_NextChainageSpin.Visible = false;
			label2.Visible = false;
			m_PanelRight.Controls.Clear();
			m_PanelRight.Controls.Add(m_ShiftLogControl);
			m_SplitContainerTopBottom.Panel2.Controls.Clear();
			m_SplitContainerTopBottom.Panel2.Controls.Add(m_ShiftLogReportControl);
		}
		else
		{
			m_PrintSupportButton.Visible = true;
			m_PrintGeologyButton.Visible = true;
			m_FromChainageLabel.Visible = true;
			m_FromChainageSpin.Visible = true;
			m_NextChainageLabel.Visible = true;
			m_NextChainageSpin.Visible = true;
			label2.Visible = true;
			// Other tabs: the drawing and the object-type tree are put back only when the
			// shift-log editor was showing or the panel is empty, so switching between ordinary
			// tabs does not rebuild the layout.
			if (m_PanelRight.Controls.Contains(m_ShiftLogControl) || m_PanelRight.Controls.Count == 0)
			{
				m_PanelRight.Controls.Clear();
				m_PanelRight.Controls.Add(m_DrawControl);
				m_SplitContainerTopBottom.Panel2.Controls.Clear();
				m_SplitContainerTopBottom.Panel2.Controls.Add(label2);
				// The tree is sized 20 px smaller than the lower panel in each direction.
				Size clientSize = new Size(m_SplitContainerTopBottom.Panel2.ClientSize.Width - 20, m_SplitContainerTopBottom.Panel2.ClientSize.Height - 20);
				m_ObjectTypeSelector.ClientSize = clientSize;
				m_SplitContainerTopBottom.Panel2.Controls.Add(m_ObjectTypeSelector);
			}
		}
	}

	private void CreateShiftLogReportControl()
	{
		// Built with the file name rather than the task name, and with the buttons that need a
		// shift-log file disabled; CreateBackup also uses it when no report control exists yet.
		m_ShiftLogReportControl = new ShiftLogReportControl(Diary, ShiftLogFileName);
		m_ShiftLogReportControl.MyProjectFileName = MyProjectFileName;
		m_ShiftLogReportControl.MyCurrentExternalReport = MyCurrentExternalReport;
		m_ShiftLogReportControl.MyCurrentRoadModel = MyCurrentRoadModel;
		m_ShiftLogReportControl.MyTunnelGeometryFileName = MyTunnelGeometryFileName;
		m_ShiftLogReportControl.CurrentRefLine = m_GlobalData.CurrRefLine;
		m_ShiftLogReportControl.CurrentStructure = m_GlobalData.CurrentStructure;
		m_ShiftLogReportControl.SetButtonsRelatedToShifLogFileToDeactive();
		m_ShiftLogReportControl.Dock = DockStyle.Fill;
		m_ShiftLogReportControl.FacesUpdated += m_ShiftLogReportControl_FacesUpdated;
	}

	private void TabCtrl_Selected(object sender, TabControlEventArgs e)
	{
		// Selects the drawing's button group that matches the newly selected page and deselects
		// the groups of all other pages.
		string buttonGroupName = ((TabPage)e.TabPage).ButtonGroupName;
		for (int i = 0; i < m_TabCtrl.TabPages.Count; i++)
		{
			string buttonGroupName2 = ((TabPage)m_TabCtrl.TabPages[i]).ButtonGroupName;
			if (buttonGroupName2 == buttonGroupName)
			{
				m_DrawControl.UpdateGUI("Group", buttonGroupName2, TunnelCrossSection.GuiUpdateAction.eSelectGroup, "");
			}
			else
			{
				m_DrawControl.UpdateGUI("Group", buttonGroupName2, TunnelCrossSection.GuiUpdateAction.eDeselectGroup, "");
			}
		}
	}

	public void RefreshShiftLogDateSelector()
	{
		// Only the first shift-log page is refreshed; the round grid follows when the shift-log
		// editor exists.
		for (int i = 0; i < m_TabCtrl.TabPages.Count; i++)
		{
			if (m_TabCtrl.TabPages[i].GetType() == typeof(ShiftLogTabPage))
			{
				((ShiftLogTabPage)m_TabCtrl.TabPages[i]).RefreshDateSelector();
				if (m_ShiftLogControl != null)
				{
					m_ShiftLogControl.RefreshShiftRoundGrid();
				}
				break;
			}
		}
	}

	/// <summary>
	/// Delegate target for the drawing control and used by the report controls; returns whatever
	/// Tunnel was set to, possibly null.
	/// </summary>
	private Structure GetMyStructure()
	{
		return tunnel;
	}

	private void GeologyEditingForm_Closing(object sender, CancelEventArgs e)
	{
		// btnClose_Click sets Ignore when saving fails; the close button's own DialogResult then
		// starts a close that is cancelled here.
		if (base.DialogResult == DialogResult.Ignore)
		{
			e.Cancel = true;
			return;
		}
		DialogResult dialogResult = DialogResult.Yes;
		// After a successful save the drawing is detached, check marks are stored and marked files
		// deleted before settings are written.
		if (DoSave)
		{
			Cursor.Current = Cursors.WaitCursor;
			m_DrawControl.RefLine = null;
			m_ObjectTypeSelector.PersistCheckMarks();
			if (m_RunDeleteOnExit || IsAutoCad)
			{
				m_GlobalData.CurrRefLine.DeleteMarkedFiles(m_CloseByOKButton ? 1 : 0);
			}
			if (m_UserProjectPersistence != null)
			{
				SaveRegistryValues();
			}
			Cursor.Current = Cursors.Default;
		}
		// Closing by the window frame rather than Close or Cancel: only a Cancel result shows the
		// Yes/No/Cancel prompt. Without the prompt dialogResult stays Yes and the Yes branch
		// saves.
		if (!standardButton)
		{
			YesNoCancelForm yesNoCancelForm = new YesNoCancelForm();
			yesNoCancelForm.TopMost = true;
			((Control)yesNoCancelForm).Text = Resource.strHeadingSaveFile;
			yesNoCancelForm.Message = Resource.strQuestionSaveFile;
			if (base.DialogResult == DialogResult.Cancel && !standardButton)
			{
				dialogResult = yesNoCancelForm.ShowDialog(this);
			}
			// Cancel in the prompt keeps the form open; No closes without saving.
			if (DialogResult.Cancel == dialogResult)
			{
				e.Cancel = true;
			}
			else if (DialogResult.No != dialogResult && DialogResult.Yes == dialogResult)
			{
				SaveButtonClickMethod();
				SaveRegistryValues();
				m_DrawControl.RefLine = null;
				m_ObjectTypeSelector.PersistCheckMarks();
				if (m_RunDeleteOnExit || IsAutoCad)
				{
					m_GlobalData.CurrRefLine.DeleteMarkedFiles(m_CloseByOKButton ? 1 : 0);
				}
				Cursor.Current = Cursors.Default;
				WindowSizeRestorer.SaveWindowState(this, TunnelRegistryKey, WindowStateRegistryValue);
				if (m_ObjectTypeSelector.MyUserProjectPersistence != null)
				{
					m_ObjectTypeSelector.MyUserProjectPersistence.Set("Collaps", "notFirstTime");
				}
				SaveRegistryValues();
				if (IsAutoCad)
				{
					CleanUp();
				}
			}
		}
		// Any close other than Cancel stores window size, state, check marks and settings; in
		// AutoCAD the drawing control is also disposed.
		if (base.DialogResult != DialogResult.Cancel)
		{
			WindowSizeRestorer.SaveWindowSize(this, TunnelRegistryKey, WindowSizeRegistryValue);
			m_ObjectTypeSelector.PersistCheckMarks();
			WindowSizeRestorer.SaveWindowState(this, TunnelRegistryKey, WindowStateRegistryValue);
			if (m_ObjectTypeSelector.MyUserProjectPersistence != null)
			{
				m_ObjectTypeSelector.MyUserProjectPersistence.Set("Collaps", "notFirstTime");
			}
			SaveRegistryValues();
			if (IsAutoCad)
			{
				CleanUp();
			}
		}
	}

	/// <summary>
	/// Disposes the drawing control and clears the field, so later null checks in
	/// SaveRegistryValues and Dispose skip it.
	/// </summary>
	private void CleanUp()
	{
		if (m_DrawControl != null)
		{
			m_DrawControl.Dispose();
			m_DrawControl = null;
		}
	}

	private bool ValidateForm()
	{
		// The form is valid when no shift log is loaded or the shift-log editor validates.
		if (m_ShiftLogControl != null && !m_ShiftLogControl.Validate())
		{
			return false;
		}
		return true;
	}

	private void drawCtrl_PlanDrawingDisplayChanged(object sender, EventArgs e)
	{
		// Copies the drawing's visible chainage window into the spinners while ValueChanged
		// forwarding is suppressed, then repaints both at once.
		m_StopChainageEvents = true;
		GetChainageLimits(out var d, out var f);
		m_FromChainageSpin.Value = (decimal)d;
		m_NextChainageSpin.Value = (decimal)f;
		m_FromChainageSpin.Invalidate(invalidateChildren: true);
		m_FromChainageSpin.Update();
		m_NextChainageSpin.Invalidate(invalidateChildren: true);
		m_NextChainageSpin.Update();
		m_StopChainageEvents = false;
	}

	/// <summary>
	/// Clamps the drawing's from-chainage and interval into the spinner ranges, because setting
	/// NumericUpDown.Value outside Minimum..Maximum throws. Example: range 1000..1495 and drawing
	/// at 1600 gives 1495.
	/// </summary>
	private void GetChainageLimits(out double d, out double f)
	{
		d = 0.0;
		f = 0.0;
		try
		{
			d = m_DrawControl.PlanDrawingFromChainage;
			f = m_DrawControl.PlanDrawingChainageInterval;
			if ((decimal)d < m_FromChainageSpin.Minimum)
			{
				d = (double)m_FromChainageSpin.Minimum;
			}
			if ((decimal)d > m_FromChainageSpin.Maximum)
			{
				d = (double)m_FromChainageSpin.Maximum;
			}
			if ((decimal)f < m_NextChainageSpin.Minimum)
			{
				f = (double)m_NextChainageSpin.Minimum;
			}
			if ((decimal)f > m_NextChainageSpin.Maximum)
			{
				f = (double)m_NextChainageSpin.Maximum;
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(string.Format("Probably a decimal cast issue.. d is:{0}, f is:{1}", d, f) + Environment.NewLine + ex.ToString(), "Exception!");
		}
	}

	private void AddGeologicalRegistration(object sender, EventArgs e)
	{
		// Redraws, then shows the geology page for entering the new registration.
		m_DrawControl.UpdateImage();
		m_TabCtrl.SetGeolyPageActive();
	}

	private void RemainingInitialisation_Tick(object sender, EventArgs e)
	{
		// double.MinValue marks "no stored pan", so a stored pan of any real value is applied.
		double num = double.MinValue;
		// One-shot: the timer is stopped on its first tick.
		m_RemainingInitialisation.Stop();
		// Diary mode shows only the shift-log tabs and skips the drawing setup.
		if (DiaryMode)
		{
			RemoveNonShiftLogTabs();
		}
		// Batch mode stops NodeChecked from redrawing once per check mark while the tree is set
		// up; finally clears it even when setup throws.
		m_BatchMode = true;
		try
		{
			if (!DiaryMode)
			{
				initDrawing();
				InitObjectTypeSelector();
				m_ObjectTypeSelector.MyUserProjectPersistence = m_UserProjectPersistence;
				m_ObjectTypeSelector.SetupCheckMarks();
				m_UserProjectPersistence.Get("InternalFromChainage");
				m_UserProjectPersistence.Get("InternalChainageRange");
				m_DrawControl.PlanDrawingFromChainage = (double)m_FromChainageSpin.Value;
				if (m_UserProjectPersistence.Exists("XPan"))
				{
					// The stored pan may use '.' or ',' as decimal sign; both become the current
					// culture's separator before thousands separators are removed and the value is
					// parsed.
					num = double.Parse(CFormManager.RemoveThousandsSeparator(m_UserProjectPersistence.Get("XPan").Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
						.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
				}
				// The pan is set again after the interval, the persistence object and the redraw,
				// so the restored pan is the value left in place.
				if (num != double.MinValue)
				{
					m_DrawControl.XPan = num;
				}
				m_DrawControl.PlanDrawingChainageInterval = (double)m_NextChainageSpin.Value;
				m_DrawControl.MyUserProjectPersistence = m_UserProjectPersistence;
				if (num != double.MinValue)
				{
					m_DrawControl.XPan = num;
				}
				m_DrawControl.UpdateImage();
				if (num != double.MinValue)
				{
					m_DrawControl.XPan = num;
				}
				m_GlobalData.CurrDrawAtt = m_DrawControl.DrawAttributes;
				UseWaitCursor = false;
				m_DrawControl.CheckForInvalidAngles();
			}
			// Only the text FALSE (any case, trimmed) turns off relative-to-north; an empty or
			// other value keeps it on.
			if (m_UserProjectPersistence.Get("DefaultRelativeToNorth").ToUpper().Trim() == "FALSE")
			{
				StrikeDip.SetDefaultRelativeToNorth(false);
			}
			else
			{
				StrikeDip.SetDefaultRelativeToNorth(true);
			}
			// Static persistence holders are set so geology registrations and shift-log reports
			// read the same project settings.
			if (m_UserProjectPersistence.Exists("ExportLocation"))
			{
				m_GlobalData.ExportLocation = m_UserProjectPersistence.Get("ExportLocation");
			}
			GeologyRegistration.ProjectPersistence = m_UserProjectPersistence;
			ShiftLogReportControl.MyUserProjectPersistence = m_UserProjectPersistence;
		}
		catch (Exception)
		{
		}
		finally
		{
			m_BatchMode = false;
		}
	}

	private void objectTypeSelector_NodeChecked(object sender, EventArgs e)
	{
		// Only the exact NodeCheckedEventArgs type is handled; a derived type returns early.
		if (!e.GetType().Equals(typeof(NodeCheckedEventArgs)))
		{
			return;
		}
		NodeCheckedEventArgs nodeCheckedEventArgs = (NodeCheckedEventArgs)e;
		if (nodeCheckedEventArgs != null)
		{
			UpdateDrawControlFilter(nodeCheckedEventArgs);
			// Filters are always updated; the redraw waits until batch mode ends and runs only if
			// the tree asks for it.
			if (!m_BatchMode && m_ObjectTypeSelector.DoUpdateImage)
			{
				m_DrawControl.UpdateImage();
			}
		}
		// The tree is collapsed while the persistence has no Collaps entry; closing writes that
		// entry, so this lasts until the first saved close.
		if (!m_ObjectTypeSelector.MyUserProjectPersistence.Exists("Collaps"))
		{
			m_ObjectTypeSelector.CollapseAll();
		}
	}

	private void UpdateDrawControlFilter(NodeCheckedEventArgs e2)
	{
		try
		{
			// Group nodes switch every entity kind of their category at once; the later branches
			// handle a single leaf type.
			if (e2.IsGeologyNode)
			{
				m_GlobalData.CurrRefLine.SetPlanDrawingGeologyFilter(GeologyEntity.ePoint, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingGeologyFilter(GeologyEntity.eZone, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingGeologyFilter(GeologyEntity.eLiningPlan, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingGeologyFilter(GeologyEntity.eLiningCrossSection, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingGeologyFilter(GeologyEntity.eAdvance, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingGeologyFilter(GeologyEntity.eRoundLength, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingGeologyFilter(GeologyEntity.eDownVeinRand, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingGeologyFilter(GeologyEntity.eVerticalDistanceToRadarSurvey, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingGeologyFilter(GeologyEntity.eLengthToBottomOfExcavation, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingGeologyFilter(GeologyEntity.eNotation, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingGeologyFilter(GeologyEntity.eTextTag, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingGeologyFilter(GeologyEntity.eQInterval, e2.Checked);
			}
			else if (e2.IsSupportNode)
			{
				m_GlobalData.CurrRefLine.SetPlanDrawingRSFilter(RockSupportIndex.eShotcreteArea, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingRSFilter(RockSupportIndex.eWireMesHarea, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingRSFilter(RockSupportIndex.eInjectionUnit, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingRSFilter(RockSupportIndex.eRockSpilingBoltGroup, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingRSFilter(RockSupportIndex.eAnchorBoltGroup, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingRSFilter(RockSupportIndex.eSteelStrapArea, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingRSFilter(RockSupportIndex.eLiningBoard, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingRSFilter(RockSupportIndex.ePowderCharge, e2.Checked);
			}
			else if (e2.IsDocumentNode)
			{
				m_GlobalData.CurrRefLine.SetPlanDrawingDocumentationFilter(DocumentEntity.ePhotoCamera, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingDocumentationFilter(DocumentEntity.ePhotoDirection, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingDocumentationFilter(DocumentEntity.ePhotoRange, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingDocumentationFilter(DocumentEntity.ePhotoComment, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingDocumentationFilter(DocumentEntity.eSketch, e2.Checked);
			}
			else if (e2.IsBgndImageNode)
			{
				m_GlobalData.CurrRefLine.SetPlanDrawingBackgroundImageFilter(BackgroundImageEntity.eAreaBackground, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingBackgroundImageFilter(BackgroundImageEntity.eLinearBackground, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingBackgroundImageFilter(BackgroundImageEntity.ePointBackground, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingBackgroundImageFilter(BackgroundImageEntity.eBlastingSymbol, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingBackgroundImageFilter(BackgroundImageEntity.eMarkerLine, e2.Checked);
			}
			else if (e2.IsLeakageNode)
			{
				m_GlobalData.CurrRefLine.SetPlanDrawingLeakageFilter(RockSupportIndex.eWaterLeakageClassI, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingLeakageFilter(RockSupportIndex.eWaterLeakageClassII, e2.Checked);
				m_GlobalData.CurrRefLine.SetPlanDrawingLeakageFilter(RockSupportIndex.eWaterLeakageClassIII, e2.Checked);
			}
			else if (e2.IsWaterFrost)
			{
				m_GlobalData.CurrRefLine.SetPlanDrawingWaterFrostFilter(RockSupportIndex.eWaterFrost, e2.Checked);
			}
			else if (e2.IsBlastNode)
			{
				m_GlobalData.CurrRefLine.SetPlanDrawingBlastFilter(RockSupportIndex.eBlastingSupport, e2.Checked);
			}
			else if (e2.IsAnnotationNode)
			{
				m_GlobalData.CurrRefLine.SetPlanDrawingAnnotationFilter(DrawingAnnotationEntity.eAnnotation, e2.Checked);
			}
			else if (e2.IsSupport)
			{
				m_GlobalData.CurrRefLine.SetPlanDrawingRSFilter(e2.SupportType, e2.Checked);
			}
			else if (e2.IsGeology)
			{
				// A non-zero sub-entity narrows the filter to that sub-type of the geology entity.
				if (e2.GeologySubEntity != 0)
				{
					m_GlobalData.CurrRefLine.SetPlanDrawingSubGeologyFilter(e2.GeologyEntity, e2.GeologySubEntity, e2.Checked);
				}
				else
				{
					m_GlobalData.CurrRefLine.SetPlanDrawingGeologyFilter(e2.GeologyEntity, e2.Checked);
				}
			}
			else if (e2.IsDocument)
			{
				m_GlobalData.CurrRefLine.SetPlanDrawingDocumentationFilter(e2.DocumentEntity, e2.Checked);
			}
			else if (e2.IsBackgroundImage)
			{
				m_GlobalData.CurrRefLine.SetPlanDrawingBackgroundImageFilter(e2.BgndImageEntity, e2.Checked);
			}
			else if (e2.IsLeakage)
			{
				// Water frost sits under leakage in the tree but has its own filter.
				if (e2.LeakageEntity != RockSupportIndex.eWaterFrost)
				{
					m_GlobalData.CurrRefLine.SetPlanDrawingLeakageFilter(e2.LeakageEntity, e2.Checked);
				}
				else
				{
					m_GlobalData.CurrRefLine.SetPlanDrawingWaterFrostFilter(e2.LeakageEntity, e2.Checked);
				}
			}
			else if (e2.IsAnnotation)
			{
				m_GlobalData.CurrRefLine.SetPlanDrawingAnnotationFilter(e2.AnnotationEntity, e2.Checked);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Collects what is selected in the plan drawing by category, activates the page of each
	/// category that has a selection, and hands wrapped objects to the tab control; an empty
	/// category is cleared with null.
	/// </summary>
	private void drawCtrl_PlanDrawingSelectionChanged(object sender, EventArgs e)
	{
		List<Support> supportItems = GetSupportItems(true);
		if (supportItems.Count > 0)
		{
			m_TabCtrl.SetSupportPageActive();
		}
		GeologyRegistration geologyRegistration = null;
		List<GeologyRegistration> list = new List<GeologyRegistration>();
		foreach (structure.GeologyRegistration item in m_GlobalData.CurrRefLine.GetAllGeology(bSelected: true))
		{
			// Zone-like geology types are wrapped as GeologyZone; every other type uses the plain
			// wrapper.
			switch (item.GetType())
			{
			case GeologyEntity.eZone:
			case GeologyEntity.eLiningCrossSection:
			case GeologyEntity.eAdvance:
			case GeologyEntity.eRoundLength:
			case GeologyEntity.eDownVeinRand:
			case GeologyEntity.eVerticalDistanceToRadarSurvey:
				geologyRegistration = new GeologyZone((structure.GeologyZone)item);
				break;
			default:
				geologyRegistration = new GeologyRegistration(item);
				break;
			}
			list.Add(geologyRegistration);
		}
		if (list.Count > 0)
		{
			m_TabCtrl.SetGeolyPageActive();
		}
		List<QInterval> list2 = new List<QInterval>();
		foreach (structure.QInterval item2 in m_GlobalData.CurrRefLine.GetAllQIntervals(bSelected: true))
		{
			list2.Add(new QInterval(item2));
		}
		if (list2.Count > 0)
		{
			m_TabCtrl.SetGeolyPageActive();
		}
		DocumentRegistration documentRegistration = null;
		List<DocumentRegistration> list3 = new List<DocumentRegistration>();
		foreach (BaseSupportWrapper item3 in m_GlobalData.CurrRefLine.GetAllDocuments(bSelected: true))
		{
			documentRegistration = new DocumentRegistration((structure.DocumentRegistration)item3);
			list3.Add(documentRegistration);
		}
		if (list3.Count > 0)
		{
			m_TabCtrl.SetDocumentPageActive();
		}
		Leakage leakage = null;
		List<Leakage> list4 = new List<Leakage>();
		foreach (BaseSupportWrapper item4 in m_GlobalData.CurrRefLine.GetAllLeakage(bSelected: true))
		{
			leakage = null;
			if (((object)item4).GetType() == typeof(structure.LeakagePoint))
			{
				leakage = new LeakagePoint((structure.LeakagePoint)item4);
			}
			else if (((object)item4).GetType() == typeof(structure.LeakageArea))
			{
				leakage = new LeakageArea((structure.LeakageArea)item4);
			}
			else if (((object)item4).GetType() == typeof(structure.LeakageInterval))
			{
				leakage = new LeakageInterval((structure.LeakageInterval)item4);
			}
			if (leakage != null)
			{
				list4.Add(leakage);
			}
		}
		if (list4.Count > 0)
		{
			m_TabCtrl.SetLeakagePageActive();
		}
		WaterFrostInterval waterFrostInterval = null;
		// Water-frost intervals join the leakage list, so they appear on the leakage page.
		foreach (BaseSupportWrapper item5 in m_GlobalData.CurrRefLine.GetAllWaterFrostInterval(bSelected: true))
		{
			waterFrostInterval = null;
			if (((object)item5).GetType() == typeof(structure.WaterFrostInterval))
			{
				waterFrostInterval = new WaterFrostInterval((structure.WaterFrostInterval)item5);
			}
			if (waterFrostInterval != null)
			{
				list4.Add(waterFrostInterval);
			}
		}
		if (list4.Count > 0)
		{
			m_TabCtrl.SetLeakagePageActive();
		}
		BackgroundImage backgroundImage = null;
		List<BackgroundImage> list5 = new List<BackgroundImage>();
		foreach (BaseSupportWrapper item6 in m_GlobalData.CurrRefLine.GetAllBackgroundImages(bSelected: true))
		{
			backgroundImage = null;
			if (((object)item6).GetType() == typeof(structure.BackgroundImage))
			{
				backgroundImage = new BackgroundImage((structure.BackgroundImage)item6);
			}
			if (backgroundImage != null)
			{
				list5.Add(backgroundImage);
			}
		}
		if (list5.Count > 0)
		{
			m_TabCtrl.SetBackgroundImagePageActive();
		}
		// Bit 1 means geology is selected and bit 2 means Q intervals are. Example: only Q
		// intervals gives 2, so geology is cleared and the Q intervals are shown; both give 3, so
		// geology is shown and the Q-interval call is skipped.
		int num = ((list.Count != 0) ? 1 : 0) + ((list2.Count != 0) ? 2 : 0);
		if (supportItems.Count == 0)
		{
			m_TabCtrl.selectSupportObjects(null);
		}
		else
		{
			m_TabCtrl.selectSupportObjects(supportItems.ToArray());
		}
		if (num % 2 == 0)
		{
			m_TabCtrl.selectGeologyObjects(null);
		}
		else
		{
			m_TabCtrl.selectGeologyObjects(list.ToArray());
		}
		if (num == 2)
		{
			m_TabCtrl.selectQIntervalObjects(list2.ToArray());
		}
		if (list3.Count == 0)
		{
			m_TabCtrl.selectDocumentObjects(null);
		}
		else
		{
			m_TabCtrl.selectDocumentObjects(list3.ToArray());
		}
		if (list4.Count == 0)
		{
			m_TabCtrl.selectLeakageObjects(null);
		}
		else
		{
			m_TabCtrl.selectLeakageObjects(list4.ToArray());
		}
		if (list5.Count == 0)
		{
			m_TabCtrl.selectBackgroundImageObjects(null);
		}
		else
		{
			m_TabCtrl.selectBackgroundImageObjects(list5.ToArray());
		}
	}

	/// <summary>
	/// Any property edit on a page changes what the plan shows, so each of these handlers redraws.
	/// </summary>
	private void tabCtrl_SupportPropertyChanged(object sender, EventArgs e)
	{
		m_DrawControl.UpdateImage();
	}

	private void tabCtrl_GeologyPropertyChanged(object sender, EventArgs e)
	{
		m_DrawControl.UpdateImage();
	}

	private void tabCtrl_DocumentPropertyChanged(object sender, EventArgs e)
	{
		m_DrawControl.UpdateImage();
	}

	private void tabCtrl_LeakagePropertyChanged(object sender, EventArgs e)
	{
		m_DrawControl.UpdateImage();
	}

	private void m_TabCtrl_BackgImgPropertyChanged(object sender, EventArgs e)
	{
		m_DrawControl.UpdateImage();
	}

	private void TabCtrl_ShiftLogPropertyChanged(object sender, ShiftLogEventArgs e)
	{
		// The second argument tells the editor whether several diaries are merged.
		m_ShiftLogControl.SetSelected(e, m_allDiaries != null && m_allDiaries.Count > 1);
	}

	private void spinFromChainage_ValueChanged(object sender, EventArgs e)
	{
		// Ignored while code sets the spinner itself.
		if (m_StopChainageEvents)
		{
			return;
		}
		try
		{
			// The value is forwarded only after initDrawing has finished and a reference line is
			// attached; the redraw runs either way, and errors are swallowed.
			if (null != m_DrawControl.RefLine && m_DrawingInitialised)
			{
				m_DrawControl.PlanDrawingFromChainage = (double)m_FromChainageSpin.Value;
			}
			m_DrawControl.UpdateImage();
		}
		catch
		{
		}
	}

	private void spinToChainage_ValueChanged(object sender, EventArgs e)
	{
		if (m_StopChainageEvents)
		{
			return;
		}
		try
		{
			if (null != m_DrawControl.RefLine && m_DrawingInitialised)
			{
				m_DrawControl.PlanDrawingChainageInterval = (double)m_NextChainageSpin.Value;
			}
			m_DrawControl.UpdateImage();
		}
		catch
		{
		}
	}

	private void btnClose_Click(object sender, EventArgs e)
	{
		// OK is set before saving; on failure Ignore makes the Closing handler keep the form open.
		base.DialogResult = DialogResult.OK;
		standardButton = true;
		if (!SaveButtonClickMethod())
		{
			base.DialogResult = DialogResult.Ignore;
			return;
		}
		m_DrawControl.RefLine = null;
		m_CloseByOKButton = true;
		Close();
	}

	private void btnCancel_Click(object sender, EventArgs e)
	{
		// Cancel plus standardButton closes without the save prompt and skips the final settings
		// block in the Closing handler.
		base.DialogResult = DialogResult.Cancel;
		standardButton = true;
		Close();
	}

	private void m_SaveButton_Click(object sender, EventArgs e)
	{
		// Settings are written only when the save went through.
		if (SaveButtonClickMethod())
		{
			SaveRegistryValues();
		}
	}

	/// <summary>
	/// Saves structure and diary; returns false for read-only mode or failed validation and true
	/// otherwise, even when error messages were shown.
	/// </summary>
	public bool SaveButtonClickMethod()
	{
		int num = 0;
		if (ReadOnly)
		{
			MessageBox.Show(this, Resource.strReadOnlyNoSave, Resource.strReadOnly, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return false;
		}
		if (m_ShiftLogControl != null)
		{
			// Pending grid edits are merged into the data before validation sees it.
			m_ShiftLogControl.ConsolidateGrids();
		}
		if (!ValidateForm())
		{
			RockSupportMessageBox.Show(Resource.strTubeFaceValidationFailed);
			return false;
		}
		Cursor.Current = Cursors.WaitCursor;
		if (GlobalData.GetSingleton().CurrentStructure != null)
		{
			// num keeps the structure's previous DCM flags while the bit with value 2 is set for
			// the save; they are restored near the end. Example: 5 becomes 7 during the save and 5
			// again afterwards.
			GlobalData.GetSingleton().CurrentStructure.SetDCMFlags((num = GlobalData.GetSingleton().CurrentStructure.GetDCMFlags()) | 2);
		}
		if (tunnel != null)
		{
			ArrayList arrayList = new ArrayList();
			ArrayList arrayList2 = new ArrayList();
			if (m_ShiftLogControl != null)
			{
				m_ShiftLogControl.ShiftRoundControl.RevokeSelection();
			}
			if (!IsAutoCad)
			{
				// Outside AutoCAD the edited reference line is added to the tunnel before it is
				// written.
				tunnel.AddRefLine(m_GlobalData.CurrRefLine, 0);
			}
			// Faces and rounds go from diary to structure before writing, and rounds come back
			// afterwards so the grid shows the saved state.
			tunnel.TransferFacesFromDiary(Diary);
			tunnel.TransferRoundsFromDiary(Diary);
			tunnel.WriteXML(TunnelGeometryFile);
			tunnel.GetErrorMessages(arrayList, arrayList2);
			// With error messages, up to 10 that start with "Data loss" are listed; no backup is
			// made then. Without errors a backup is made.
			if (arrayList.Count > 0)
			{
				int num2 = 0;
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("*Warning * Geology Point entities without position data were detected during save to your local workset. Contact support personnel at Brimeto.\r\n\r\nDO NOT SHARE ANY DATA TO THE SERVER\r\n\r\n(Partial, max. 10) list of features with invalid Geology Points:\r\n");
				for (int i = 0; i < arrayList.Count && num2 < 10; i++)
				{
					if (((string)arrayList[i]).Substring(0, 9) == "Data loss")
					{
						stringBuilder.Append(arrayList[i]?.ToString() + "\r\n");
						num2++;
					}
				}
				MessageBox.Show(stringBuilder.ToString(), "Errors during save", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				CreateBackup();
			}
			tunnel.TransferRoundsToDiary(Diary, 1);
			if (m_ShiftLogControl != null)
			{
				m_ShiftLogControl.UpdateGrid();
			}
		}
		// With merged diaries the diary is not written here; single-diary saves go to DCM with an
		// empty name or to the shift-log file otherwise.
		if (Diary != null && (m_allDiaries == null || m_allDiaries.Count < 2))
		{
			if (GlobalData.GetSingleton().IsDCM)
			{
				Diary.WriteXML("");
			}
			else
			{
				Diary.WriteXML(ShiftLogFileName);
			}
		}
		m_GlobalData.CurrRefLine.DeleteMarkedFiles(1);
		if (!IsAutoCad)
		{
			// A copy of the reference line is kept, so later edits do not change what the caller
			// receives.
			SavedDiary = m_Diary;
			SavedRefLine = new RefLine(m_GlobalData.CurrRefLine);
			DoSave = true;
		}
		// Holding Shift during a save pauses with a message box before the verification read.
		if ((Control.ModifierKeys & Keys.Shift) != 0)
		{
			MessageBox.Show(this, "Click OK when you are ready to proceed", "Pause", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		List<string> list = new List<string>();
		if (tunnel != null)
		{
			// Reloads the structure for the task GUID and lists up to 12 problems found.
			tunnel.VerifyLoadStructure(m_GlobalData.TaskGUID, list);
		}
		if (list.Count > 0)
		{
			System.Text.StringBuilder stringBuilder2 = new System.Text.StringBuilder();
			stringBuilder2.Append("Error detected during verification read: One or more points have missing data. Partial, max. 12 erroneous Geology/RockSupport features are listed below.\r\n\r\n");
			for (int j = 0; j < Math.Min(list.Count, 12); j++)
			{
				stringBuilder2.Append(list[j] + "\r\n");
			}
			stringBuilder2.Append("\r\n\r\nIf you have Geology/Rocksupport backup enabled, your work has been saved to a local file which can be used to salvage the data. Contact support for more information.");
			MessageBox.Show(stringBuilder2.ToString(), "Error writing your data to Quadri", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
		Cursor.Current = Cursors.Default;
		if (GlobalData.GetSingleton().CurrentStructure != null)
		{
			GlobalData.GetSingleton().CurrentStructure.SetDCMFlags(num);
		}
		RefreshShiftLogDateSelector();
		return true;
	}

	/// <summary>
	/// Makes one backup: it checks the registry choice, makes sure the folder exists, creates
	/// &lt;folder&gt;\&lt;structure name&gt;\&lt;timestamp&gt;, exports the project there and trims
	/// old backups. Every failure shows a message and returns without a backup.
	/// </summary>
	private void CreateBackup()
	{
		string sBackupLocation;
		int num;
		string sMessage = "";
		num = MEBL_GetBackupDirectory(out sBackupLocation, out var sMessage2);
		if (num < 0)
		{
			NPTMessageBox.ShowNPTDialogBox(this, string.Format(Resource.MEBL_CannotLocateBackupFolder, num.ToString(), sMessage2), Resource.strErrorHead, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}
		// The user turned backups off.
		if (sBackupLocation == DoNotBackup)
		{
			return;
		}
		// 1 means the registry value does not exist yet, so nothing has been chosen and no backup
		// is made.
		if (num == 1)
		{
			return;
		}
		int num2 = MEBL_VerifyBackupDirectory(out sMessage);
		if (num2 < 0)
		{
			NPTMessageBox.ShowNPTDialogBox(this, string.Format(Resource.MEBL_CannotCreateBackup, sBackupLocation, num2.ToString(), sMessage) + Resource.MEBL_ContinueToWork, Resource.strWarningHead, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		num2 = MEBL_GenerateProjectBackupName(out sBackupLocation, out sMessage);
		if (num2 < 0)
		{
			NPTMessageBox.ShowNPTDialogBox(this, string.Format(Resource.MEBL_CannotCreateBackupFolder, sBackupLocation, num2.ToString(), sMessage) + Resource.MEBL_ContinueToWork, Resource.strWarningHead, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		// The timestamp folder is named yyyy-MM-dd_HH-mm-ss; colons are replaced because they are
		// not allowed in Windows folder names.
		sBackupLocation = sBackupLocation + "\\" + DateTime.Now.ToString("yyyy-MM-dd_HH:mm:ss").Replace(":", "-");
		num2 = MEBL_CreateDirectory(sBackupLocation, out sMessage);
		if (num2 < 0)
		{
			NPTMessageBox.ShowNPTDialogBox(this, string.Format(Resource.MEBL_CannotCreateTaskFolder, sBackupLocation, num2.ToString(), sMessage) + Resource.MEBL_ContinueToWork, Resource.strWarningHead, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		if (m_ShiftLogReportControl == null)
		{
			CreateShiftLogReportControl();
		}
		m_ShiftLogReportControl.ExportEntireProject(sBackupLocation + "\\Backup.xml", 1);
		num2 = MEBL_ListBackups(out var lBackups, out sMessage);
		if (num2 >= 0 && lBackups != null && lBackups.Count > Max_NumberOfBackups)
		{
			// Tuples sort by their first item, the rebuilt "yyyy-MM-dd HH:mm:ss" text, which
			// orders chronologically, so index 0 is the oldest. Example: 7 backups with a limit of
			// 5 deletes the two oldest.
			lBackups.Sort();
			while (lBackups.Count > Max_NumberOfBackups)
			{
				Directory.Delete(lBackups[0].Item2, recursive: true);
				lBackups.RemoveAt(0);
			}
		}
	}

	private void btnHelp_Click(object sender, EventArgs e)
	{
		NpEnviro.WikiHelp(150620);
	}

	private void GeologyEditingForm_SizeChanged(object sender, EventArgs e)
	{
		// A height below MinimumSize is taken as minimized; the next size change, the restore,
		// only clears the flag.
		if (base.MinimumSize.Height > Height)
		{
			m_WazMiniMized = true;
			return;
		}
		if (base.MinimumSize.Height <= Height && m_WazMiniMized)
		{
			m_WazMiniMized = false;
			return;
		}
		// Re-sends the spinner values so the drawing fits the new size.
		if (m_DrawControl != null && null != m_DrawControl.RefLine && m_DrawingInitialised)
		{
			m_DrawControl.PlanDrawingFromChainage = (double)m_FromChainageSpin.Value;
			m_DrawControl.PlanDrawingChainageInterval = (double)m_NextChainageSpin.Value;
		}
		// Restores the splitter distances captured at ResizeBegin or maximize, clamped between
		// Panel1MinSize and the width minus Panel2MinSize. Example: width 1000, Panel2MinSize 300
		// and saved 800 gives 700.
		if (!m_PreviousPropGridSize.IsEmpty)
		{
			int num = m_PreviousPropGridSize.Width;
			if (num < m_SplitContainerLeftRight.Panel1MinSize)
			{
				num = m_SplitContainerLeftRight.Panel1MinSize;
			}
			if (num > m_SplitContainerLeftRight.Width - m_SplitContainerLeftRight.Panel2MinSize)
			{
				num = m_SplitContainerLeftRight.Width - m_SplitContainerLeftRight.Panel2MinSize;
			}
			if (num > 0)
			{
				m_SplitContainerLeftRight.SplitterDistance = num;
			}
			m_SplitContainerTopBottom.SplitterDistance = m_PreviousPropGridSize.Height;
		}
		Text = GetFormTitle();
	}

	private void GeologyEditingForm_ResizeBegin(object sender, EventArgs e)
	{
		// Captures the splitter distances and suspends drawing until ResizeEnd.
		m_PreviousPropGridSize.Width = m_SplitContainerLeftRight.SplitterDistance;
		m_PreviousPropGridSize.Height = m_SplitContainerTopBottom.SplitterDistance;
		m_bIsSizing = true;
		m_DrawControl.DoNotDraw = true;
	}

	private void GeologyEditingForm_ResizeEnd(object sender, EventArgs e)
	{
		m_PreviousPropGridSize = Size.Empty;
		m_DrawControl.DoNotDraw = false;
		m_bIsSizing = false;
		// Redraws only when the picture box size no longer matches the drawn image.
		if (m_DrawControl.Image != null && m_DrawControl.Image.Size != m_DrawControl.m_picTunnelCrossSection.Size)
		{
			m_DrawControl.PlanDrawingFromChainage = (double)m_FromChainageSpin.Value;
			m_DrawControl.PlanDrawingChainageInterval = (double)m_NextChainageSpin.Value;
			m_DrawControl.UpdateImage();
		}
	}

	protected override void WndProc(ref Message m)
	{
		// Maximizing through the system command does not raise ResizeBegin, so the splitter
		// distances are captured here; the message still goes on to the base handler.
		if (m.Msg == 274 && (int)m.WParam == 61488)
		{
			m_PreviousPropGridSize.Width = m_SplitContainerLeftRight.SplitterDistance;
			m_PreviousPropGridSize.Height = m_SplitContainerTopBottom.SplitterDistance;
			m.Result = new IntPtr(0);
		}
		base.WndProc(ref m);
	}

	private void btnPrintGeology_Click(object sender, EventArgs e)
	{
		double num = (double)m_FromChainageSpin.Value;
		// Prints a 25-unit window from the from-chainage, backwards when the blast direction is
		// inverted. Example: 1200 gives 1200..1225, or 1200..1175 when inverted.
		double tochainage = num + (double)(25 * (m_GlobalData.IsBlastDirectionInverted ? (-1) : 1));
		RegistrationSchema registrationSchema = new RegistrationSchema
		{
			IsBlastDirectionInverted = m_GlobalData.IsBlastDirectionInverted,
			ObjectTypeSelectorInstance = m_ObjectTypeSelector
		};
		registrationSchema.go(RegistrationSchema.RegistrationSchemaType.eGeology, num, tochainage);
	}

	private void btnPrintSupport_Click(object sender, EventArgs e)
	{
		double num = (double)m_FromChainageSpin.Value;
		double tochainage = num + (double)(25 * (m_GlobalData.IsBlastDirectionInverted ? (-1) : 1));
		RegistrationSchema registrationSchema = new RegistrationSchema
		{
			IsBlastDirectionInverted = m_GlobalData.IsBlastDirectionInverted,
			ObjectTypeSelectorInstance = m_ObjectTypeSelector
		};
		registrationSchema.go(RegistrationSchema.RegistrationSchemaType.eSupport, num, tochainage);
	}

	private void HideDCMProgressForm()
	{
		if (m_DLPF != null)
		{
			((Control)m_DLPF).Hide();
		}
	}

	/// <summary>
	/// Shortens a path to fit maxWidth pixels by blanking its middle segment and then removing
	/// segments around it, falling back to the file name. Example: C:\a\b\c\d\f.txt first becomes
	/// C:\a\\c\d\f.txt, the doubled separator marking the gap.
	/// </summary>
	private string CompactPath(string path, Font font, int maxWidth)
	{
		int width = TextRenderer.MeasureText(path, font).Width;
		if (width <= maxWidth)
		{
			return path;
		}
		List<string> list = new List<string>(path.Split(Path.DirectorySeparatorChar));
		// With a root and a single name there is nothing to elide.
		if (list.Count <= 2)
		{
			return Path.GetFileName(path);
		}
		list[(list.Count - 1) / 2] = "";
		while (list.Count > 2 && width > maxWidth)
		{
			path = string.Join(Path.DirectorySeparatorChar.ToString(), list.ToArray());
			if (TextRenderer.MeasureText(path, font).Width <= maxWidth)
			{
				break;
			}
			// Removes the segment at Count/2 for an even count or (Count-2)/2 for an odd one,
			// working outwards around the gap.
			list.RemoveAt((list.Count + ((list.Count % 2 == 0) ? 0 : (-2))) / 2);
		}
		// Down to two segments: only the file name is returned.
		if (list.Count == 2)
		{
			return Path.GetFileName(path);
		}
		return path;
	}

	private string GetFormTitle()
	{
		string text = "";
		string text2 = Resource.strDialogName + " - ";
		if (GlobalData.GetSingleton().IsDCM)
		{
			text = m_TaskName;
		}
		else
		{
			text = m_GlobalData.ProjectFilename;
		}
		// Room for the path is the window width minus the prefix and a 100 px margin; with no room
		// the title is the dialog name alone.
		int maxWidth = Width - TextRenderer.MeasureText(text2, SystemFonts.CaptionFont).Width - 100;
		if (maxWidth <= 0)
		{
			return Resource.strDialogName;
		}
		return text2 + CompactPath(text, SystemFonts.CaptionFont, maxWidth);
	}

	private void initProjectInfo()
	{
		Text = GetFormTitle();
	}

	/// <summary>
	/// Sets the chainage spinners from the reference line's perimeter range and the stored view;
	/// returns -1 when the line has no valid chainage range and 1 on success.
	/// </summary>
	private int initValues()
	{
		double d = 0.0;
		double d2 = 0.0;
		m_GlobalData.CurrRefLine.GetTotalPerimetersRange(ref d, ref d2);
		m_GlobalData.FromChainage = d;
		m_GlobalData.ToChainage = d2;
		List<CDoublePair> rangeVector = new List<CDoublePair>();
		List<CDoublePair> list = new List<CDoublePair>();
		RockSupportValidator.GetValidChainageRanges(rangeVector, list, m_GlobalData.CurrRefLine);
		if (rangeVector.Count < 1)
		{
			return -1;
		}
		m_GlobalData.ValidChainages = rangeVector;
		// Example: range 1000..1500 gives from-spinner 1000..1495 and an interval maximum of 500;
		// with nothing stored the view opens at 1000 with interval min(500, 20) = 20.
		m_FromChainageSpin.Minimum = (decimal)d;
		m_FromChainageSpin.Maximum = (decimal)d2 - (decimal)m_iSpinIncrement;
		m_NextChainageSpin.Maximum = (decimal)(d2 - d);
		if (DiaryMode)
		{
			d2 = 0.0;
		}
		else if (m_RefLineValuesFromRegistry.IsEmpty)
		{
			m_FromChainageSpin.Value = (decimal)d;
			m_NextChainageSpin.Value = Math.Min(m_NextChainageSpin.Maximum, 20m);
		}
		else
		{
			// A stored from-chainage outside the spinner range is clamped to the nearer end; an
			// interval above the maximum falls back to the maximum.
			if ((decimal)m_RefLineValuesFromRegistry.Width < m_FromChainageSpin.Minimum)
			{
				m_FromChainageSpin.Value = m_FromChainageSpin.Minimum;
			}
			else if ((decimal)m_RefLineValuesFromRegistry.Width > m_FromChainageSpin.Maximum)
			{
				m_FromChainageSpin.Value = m_FromChainageSpin.Maximum;
			}
			else
			{
				if ((decimal)m_RefLineValuesFromRegistry.Width < m_FromChainageSpin.Minimum)
				{
					m_FromChainageSpin.Value = m_FromChainageSpin.Minimum;
				}
				else if ((decimal)m_RefLineValuesFromRegistry.Width > m_FromChainageSpin.Maximum)
				{
					m_FromChainageSpin.Value = m_FromChainageSpin.Maximum;
				}
				else
				{
					m_FromChainageSpin.Value = (decimal)m_RefLineValuesFromRegistry.Width;
				}
				if ((decimal)m_RefLineValuesFromRegistry.Height < m_NextChainageSpin.Minimum)
				{
					m_NextChainageSpin.Value = m_NextChainageSpin.Minimum;
				}
				else if (m_NextChainageSpin.Maximum > (decimal)m_RefLineValuesFromRegistry.Height)
				{
					m_NextChainageSpin.Value = (decimal)m_RefLineValuesFromRegistry.Height;
				}
				else
				{
					m_NextChainageSpin.Value = m_NextChainageSpin.Maximum;
				}
				if ((decimal)m_RefLineValuesFromRegistry.Height <= m_NextChainageSpin.Maximum)
				{
					m_NextChainageSpin.Value = (decimal)m_RefLineValuesFromRegistry.Height;
				}
			}
			if ((decimal)m_RefLineValuesFromRegistry.Height <= m_NextChainageSpin.Maximum)
			{
				m_NextChainageSpin.Value = (decimal)m_RefLineValuesFromRegistry.Height;
			}
		}
		// Registers the process code of every rock-support item on the line, selected or not, in
		// GlobalData.
		foreach (BaseSupportWrapper item in m_GlobalData.CurrRefLine.GetAllRockSupport(bSelected: false))
		{
			m_GlobalData.AddProcessCode(item.GetProcessCode());
		}
		return 1;
	}

	/// <summary>
	/// Attaches the reference line to the drawing and builds the plan polylines for the whole range
	/// while drawing is suspended and a progress form is shown; errors are swallowed.
	/// </summary>
	private void initDrawing()
	{
		int lowerBound = 0;
		m_DrawControl.RefLine = m_GlobalData.CurrRefLine;
		m_DrawControl.DrawingMode = 1;
		m_DrawControl.CurrentChainageNo = m_GlobalData.FromChainage;
		try
		{
			m_DrawControl.DoNotDraw = true;
			m_DrawControl.MyDrawingStrategy = CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(m_DrawControl, m_GlobalData.CurrRefLine, m_GlobalData.FromChainage, 0, ref lowerBound);
			DCMLoadProgressForm dCMLoadProgressForm = new DCMLoadProgressForm();
			((Form)dCMLoadProgressForm).Show(this);
			dCMLoadProgressForm.Update(0, 5);
			m_DrawControl.CreatePlanDrawingPolyLines(m_GlobalData.FromChainage, m_GlobalData.ToChainage, ref lowerBound);
			((Form)dCMLoadProgressForm).Close();
			((Component)(object)dCMLoadProgressForm).Dispose();
			Activate();
			// Set before the spinners are written, so their ValueChanged handlers now forward the
			// values to the drawing.
			m_DrawingInitialised = true;
			// With nothing stored the plan opens at the start of the range with an interval of
			// m_iSpinIncrement; otherwise the stored values are clamped into the spinner ranges.
			if (m_RefLineValuesFromRegistry.IsEmpty)
			{
				m_DrawControl.PlanDrawingFromChainage = m_GlobalData.FromChainage;
				m_DrawControl.PlanDrawingChainageInterval = m_iSpinIncrement;
			}
			else
			{
				if ((decimal)m_RefLineValuesFromRegistry.Width < m_FromChainageSpin.Minimum)
				{
					m_FromChainageSpin.Value = m_FromChainageSpin.Minimum;
				}
				else if ((decimal)m_RefLineValuesFromRegistry.Width > m_FromChainageSpin.Maximum)
				{
					m_FromChainageSpin.Value = m_FromChainageSpin.Maximum;
				}
				else
				{
					m_FromChainageSpin.Value = (decimal)m_RefLineValuesFromRegistry.Width;
				}
				if ((decimal)m_RefLineValuesFromRegistry.Height < m_NextChainageSpin.Minimum)
				{
					m_NextChainageSpin.Value = m_NextChainageSpin.Minimum;
				}
				else
				{
					m_NextChainageSpin.Value = Math.Min(m_NextChainageSpin.Maximum, Math.Max(m_NextChainageSpin.Minimum, m_RefLineValuesFromRegistry.Height));
				}
			}
			m_DrawControl.DoNotDraw = false;
		}
		catch
		{
		}
	}

	/// <summary>
	/// Wraps rock-support items from the reference line (only selected ones when selected is true)
	/// in the page's editing classes; types without a case are skipped.
	/// </summary>
	private List<Support> GetSupportItems(bool selected)
	{
		List<Support> list = new List<Support>();
		Support support = null;
		foreach (BaseSupportWrapper item in m_GlobalData.CurrRefLine.GetAllRockSupport(selected))
		{
			support = null;
			switch (((object)item).GetType())
			{
			case Type t when t == typeof(BaseSprayedRibs):
				support = new SprayedRibs((BaseSprayedRibs)item);
				break;
			case Type t when t == typeof(BaseCastedConcreteLining):
				support = new CastedConcreteLining((BaseCastedConcreteLining)item);
				break;
			case Type t when t == typeof(structure.RockSupportBoltGroup):
				{
					structure.RockSupportBoltGroup rockSupportBoltGroup = (structure.RockSupportBoltGroup)item;
					// Bolt groups whose plan type is spiling get the spiling wrapper; other bolt
					// groups built inside the tunnel are labelled as bolts behind the face.
					if (RockSupportIndex.eRockSpilingBoltGroup == rockSupportBoltGroup.PlanDrawingTypeIndex())
					{
						support = new RockSpilingBoltGroup((structure.RockSupportBoltGroup)item);
					}
					else
					{
						support = new RockSupportBoltGroup((structure.RockSupportBoltGroup)item);
						if (item.GetConstructionLocation() == ConstructionLocation.InsideTunnel)
						{
							support.SupportType = Resource.strTypeBoltsBehindFace;
						}
					}
					break;
				}
			case Type t when t == typeof(BaseShotCrete):
				support = new ShotCrete((BaseShotCrete)item);
				break;
			case Type t when t == typeof(BaseWireMesh):
				support = new WireMesh((BaseWireMesh)item);
				break;
			case Type t when t == typeof(BaseSteelStrap):
				support = new SteelStrap((BaseSteelStrap)item);
				break;
			case Type t when t == typeof(BaseInjection):
				support = new Injection((BaseInjection)item);
				break;
			}
			if (support != null)
			{
				list.Add(support);
			}
		}
		return list;
	}

	private void InitObjectTypeSelector()
	{
		// Rebuilds the tree's support list from all items, selected or not.
		m_ObjectTypeSelector.RockSupportItems = GetSupportItems(false);
	}

	private void SaveRegistryValues()
	{
		// Sizes are stored as "WxH" text; nothing is written once the drawing control has been
		// disposed.
		if (m_UserProjectPersistence != null && m_DrawControl != null)
		{
			m_UserProjectPersistence.Set(WindowSizeRegistryValue, ToString(base.Size));
			m_UserProjectPersistence.Set(PropGridSizeRegistryValue, ToString(m_SplitContainerLeftRight.SplitterDistance, m_SplitContainerTopBottom.SplitterDistance));
			decimal num = m_FromChainageSpin.Value;
			// With the tunnel turned, the interval is subtracted before storing. Example: from
			// 1234.7 and interval 20 store "1214x20", the decimal cast dropping the fraction.
			if (m_DrawControl.TurnTunnel.Checked)
			{
				num -= m_NextChainageSpin.Value;
			}
			m_UserProjectPersistence.Set(ReflineFromToRegistryValue, ToString(num, m_NextChainageSpin.Value));
			m_UserProjectPersistence.Set("XPan", m_DrawControl.XPan.ToString());
			m_UserProjectPersistence.Save();
		}
	}

	public void WriteDiaryData(Diary d)
	{
		// Writes only when a shift-log file name is set.
		if (d != null && ShiftLogFileName != string.Empty)
		{
			d.WriteXML(ShiftLogFileName);
		}
	}

	private void RestoreRegistryValues()
	{
		string text = m_UserProjectPersistence.Get(WindowSizeRegistryValue);
		Size size;
		if (text != "")
		{
			size = FromString(text);
			// A stored window size is used only if it fits on the primary screen; stored splitter
			// distances only if they fit inside the current form.
			if (size.Width > 0 && size.Width <= Screen.PrimaryScreen.Bounds.Width && size.Height > 0 && size.Height <= Screen.PrimaryScreen.Bounds.Height)
			{
				Size = size;
			}
		}
		WindowSizeRestorer.RestoreWindowState(this, TunnelRegistryKey, WindowStateRegistryValue);
		text = m_UserProjectPersistence.Get(PropGridSizeRegistryValue);
		if (text != "")
		{
			size = FromString(text);
			if (size.Width > 0 && size.Width <= base.Width && size.Height > 0 && size.Height <= base.Height)
			{
				m_SplitContainerLeftRight.SplitterDistance = size.Width;
				m_SplitContainerTopBottom.SplitterDistance = size.Height;
				m_PreviousPropGridSize = size;
			}
		}
		text = m_UserProjectPersistence.Get(ReflineFromToRegistryValue);
		if (text != "")
		{
			m_RefLineValuesFromRegistry = FromString(text);
		}
		// Checks the backup folder choice at start-up without forcing the dialog.
		MEBL_ManageEmergencyBackupLocation(false);
	}

	/// <summary>
	/// Makes sure the registry holds a backup folder choice, asking the user when none is stored or
	/// when bForceDialog is set. Returns 0 when a choice exists or the forced dialog is cancelled,
	/// -4 when a first-time dialog is cancelled, and other negative codes for registry failures.
	/// </summary>
	public int MEBL_ManageEmergencyBackupLocation(bool bForceDialog)
	{
		int num = 0;
		bool bUse = false;
		// Read before the key is held open below: under Mono, closing another writable handle of
		// the key (as MEBL_GetBackupDirectory does) makes the one held unusable.
		if (MEBL_GetBackupDirectory(out var sLocation, out var sMessage) == 0)
		{
			SafetyBackupDirectory = sLocation;
		}
		num = MEBL_OpenSubKey(out var rKey, out sMessage);
		if (num < 0 || rKey == null)
		{
			int num2 = MEBL_CreateSubKey(out rKey, out var sMessage2);
			if (num2 < 0 || rKey == null)
			{
				NPTMessageBox.ShowNPTDialogBox(this, string.Format(Resource.MEBL_CannotRegisterSubKey, TunnelRegistryKey, num.ToString(), sMessage, num2.ToString(), sMessage2), Resource.strErrorHead, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return -2;
			}
		}
		// After a choice is written the loop reads the value back, which then gives 0 and returns;
		// bForceDialog is cleared so the dialog is not forced again.
		while (true)
		{
			num = MEBL_GetRegistryFolderLocation(rKey, out sLocation, out sMessage);
			if (num < 0)
			{
				NPTMessageBox.ShowNPTDialogBox(this, string.Format(Resource.MEBL_IntractableValue, SafetyBackupDirectoryKey, TunnelRegistryKey) + num + "; " + sMessage, Resource.strErrorHead, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return -3;
			}
			if (bForceDialog)
			{
				num = 3;
			}
			switch (num)
			{
			case 0:
				rKey.Close();
				return 0;
			// 1 means the value is missing, so a blank placeholder is created first; 2 means it is
			// blank or not a string. Both ask the user, starting from the default folder.
			case 1:
			case 2:
				if (num == 1)
				{
					num = MEBL_CreateRegistryFolderLocation(rKey, out sMessage);
					if (num < 0)
					{
						NPTMessageBox.ShowNPTDialogBox(this, string.Format(Resource.MEBL_CreateValueError, SafetyBackupDirectoryKey, TunnelRegistryKey), Resource.strErrorHead, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return -3;
					}
				}
				num = MEBL_AskUserForDirectory(DefaultSafetyBackupDirectory, ref sLocation, ref bUse);
				if (num != 0)
				{
					NPTMessageBox.ShowNPTDialogBox(this, Resource.MEBL_SelectOption, Resource.strWarningHead, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return -4;
				}
				break;
			// A forced dialog starts from the folder read at the top, or the "no backup" sentinel
			// when none was read.
			case 3:
				bForceDialog = false;
				sLocation = SafetyBackupDirectory ?? DoNotBackup;
				if (sLocation == DoNotBackup)
				{
					bUse = false;
				}
				num = MEBL_AskUserForDirectory(DefaultSafetyBackupDirectory, ref sLocation, ref bUse);
				if (num != 0)
				{
					if (num == 1)
					{
						return 0;
					}
					return -5;
				}
				break;
			}
			// Turning backups off stores the sentinel instead of a folder.
			if (!bUse)
			{
				sLocation = DoNotBackup;
			}
			num = MEBL_SetRegistryFolderLocation(rKey, sLocation, out sMessage);
			if (num < 0)
			{
				break;
			}
		}
		NPTMessageBox.ShowNPTDialogBox(this, Resource.MEBL_ErrorLocToRegistry + num + " " + sMessage, Resource.strErrorHead, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		return -5;
	}

	/// <summary>
	/// Opens the tunnel key writable; returns -9 when the key does not exist (OpenSubKey returns
	/// null) and -1 to -3 for exceptions.
	/// </summary>
	private int MEBL_OpenSubKey(out RegistryKey rKey, out string sMessage)
	{
		int num = 0;
		sMessage = "";
		rKey = null;
		try
		{
			rKey = Registry.CurrentUser.OpenSubKey(TunnelRegistryKey, writable: true);
		}
		catch (ArgumentNullException ex)
		{
			num = -1;
			sMessage = ex.Message;
		}
		catch (ObjectDisposedException ex2)
		{
			num = -2;
			sMessage = ex2.Message;
		}
		catch (System.Security.SecurityException ex3)
		{
			num = -3;
			sMessage = ex3.Message;
		}
		if (num == 0 && rKey == null)
		{
			num = -9;
		}
		return num;
	}

	/// <summary>
	/// Creates or opens the tunnel key writable; -10 to -13 map the exceptions.
	/// </summary>
	private int MEBL_CreateSubKey(out RegistryKey rKey, out string sMessage)
	{
		int num = 0;
		sMessage = "";
		rKey = null;
		try
		{
			rKey = Registry.CurrentUser.CreateSubKey(TunnelRegistryKey, writable: true);
		}
		catch (ArgumentNullException ex)
		{
			num = -10;
			sMessage = ex.Message;
		}
		catch (System.Security.SecurityException ex2)
		{
			num = -11;
			sMessage = ex2.Message;
		}
		catch (UnauthorizedAccessException ex3)
		{
			num = -12;
			sMessage = ex3.Message;
		}
		catch (IOException ex4)
		{
			num = -13;
			sMessage = ex4.Message;
		}
		return num;
	}

	/// <summary>
	/// Reads the backup folder value: 0 with the folder, 1 when the value is missing (the default
	/// argument is returned), 2 when it is blank or not a string, -20 to -23 on exceptions.
	/// </summary>
	private int MEBL_GetRegistryFolderLocation(RegistryKey rKey, out string sFolderLocation, out string sMessage)
	{
		int result = 0;
		sMessage = "";
		sFolderLocation = "";
		object value = null;
		try
		{
			value = rKey.GetValue(SafetyBackupDirectoryKey, "¤¤¤¤¤¤¤¤");
		}
		catch (ArgumentNullException ex)
		{
			result = -20;
			sMessage = ex.Message;
		}
		catch (System.Security.SecurityException ex2)
		{
			result = -21;
			sMessage = ex2.Message;
		}
		catch (UnauthorizedAccessException ex3)
		{
			result = -22;
			sMessage = ex3.Message;
		}
		catch (IOException ex4)
		{
			result = -23;
			sMessage = ex4.Message;
		}
		if (result < 0)
		{
			return result;
		}
		if (value.GetType().ToString() != "System.String" || ((string)value).Trim() == "")
		{
			result = 2;
		}
		else if ((string)value == "¤¤¤¤¤¤¤¤")
		{
			result = 1;
		}
		else
		{
			sFolderLocation = (string)value;
		}
		return result;
	}

	/// <summary>
	/// Writes a single space, which the reader reports as 2 (blank) until a real folder is stored.
	/// </summary>
	private int MEBL_CreateRegistryFolderLocation(RegistryKey rKey, out string sMessage)
	{
		int num = 0;
		sMessage = "";
		try
		{
			rKey.SetValue(SafetyBackupDirectoryKey, " ");
		}
		catch (ArgumentNullException ex)
		{
			num = -40;
			sMessage = ex.Message;
		}
		catch (ArgumentException ex2)
		{
			num = -41;
			sMessage = ex2.Message;
		}
		catch (ObjectDisposedException ex3)
		{
			num = -42;
			sMessage = ex3.Message;
		}
		catch (System.Security.SecurityException ex4)
		{
			num = -43;
			sMessage = ex4.Message;
		}
		catch (UnauthorizedAccessException ex5)
		{
			num = -44;
			sMessage = ex5.Message;
		}
		catch (IOException ex6)
		{
			num = -45;
			sMessage = ex6.Message;
		}
		return num;
	}

	/// <summary>
	/// Probes a candidate backup directory. It creates the directory if needed, writes and deletes
	/// a test file when sFileName is given, and removes the directory again if it created it. The
	/// root must be a drive letter (under Mono the file system's root) and the drive must have at least 1,000,000,000 bytes free.
	/// </summary>
	public int MEBL_CheckDirectoryCandidate(string sDirName, string sFileName, out string sMessage)
	{
		// Each failure step returns at once with its own code and the exception text in sMessage.
		int num = 0;
		DirectoryInfo directoryInfo = null;
		sMessage = "";
		DriveInfo driveInfo;
		StreamWriter streamWriter = null;
		bool exists = false;
		try
		{
			directoryInfo = new DirectoryInfo(sDirName);
		}
		catch (ArgumentNullException ex)
		{
			num = -300;
			sMessage = ex.Message;
		}
		catch (System.Security.SecurityException ex2)
		{
			num = -301;
			sMessage = ex2.Message;
		}
		catch (ArgumentException ex3)
		{
			num = -302;
			sMessage = ex3.Message;
		}
		catch (PathTooLongException ex4)
		{
			num = -303;
			sMessage = ex4.Message;
		}
		if (num < 0)
		{
			return num;
		}
		// Example of the codes: -14 and -15 mean the directory could not be created, -3xx codes
		// name the failing step.
		if (directoryInfo == null)
		{
			return -34;
		}
		if (!directoryInfo.Exists)
		{
			try
			{
				directoryInfo.Create();
			}
			catch (IOException ex5)
			{
				num = -14;
				sMessage = ex5.Message;
			}
			if (num < 0)
			{
				return num;
			}
			try
			{
				// DirectoryInfo caches Exists, so Refresh is needed before checking that the
				// create took effect.
				directoryInfo.Refresh();
			}
			catch (IOException ex6)
			{
				num = -304;
				sMessage = ex6.Message;
			}
			if (num < 0)
			{
				return num;
			}
			if (!directoryInfo.Exists)
			{
				return -15;
			}
		}
		else
		{
			// Remembers that the directory was already there, so it is not removed at the end.
			exists = true;
		}
		// The optional test file is created, written, closed and deleted again to prove write
		// access.
		if (sFileName != null && sFileName != "")
		{
			string text = sDirName + "\\" + sFileName;
			try
			{
				streamWriter = File.CreateText(text);
			}
			catch (UnauthorizedAccessException ex7)
			{
				num = -311;
				sMessage = ex7.Message;
			}
			catch (ArgumentNullException ex8)
			{
				num = -312;
				sMessage = ex8.Message;
			}
			catch (ArgumentException ex9)
			{
				num = -313;
				sMessage = ex9.Message;
			}
			catch (PathTooLongException ex10)
			{
				num = -314;
				sMessage = ex10.Message;
			}
			catch (DirectoryNotFoundException ex11)
			{
				num = -315;
				sMessage = ex11.Message;
			}
			catch (NotSupportedException ex12)
			{
				num = -316;
				sMessage = ex12.Message;
			}
			if (num < 0)
			{
				return num;
			}
			try
			{
				streamWriter.WriteLine("Test Write");
			}
			catch (IOException ex13)
			{
				num = -320;
				sMessage = ex13.Message;
			}
			catch (ObjectDisposedException ex14)
			{
				num = -321;
				sMessage = ex14.Message;
			}
			if (num < 0)
			{
				return num;
			}
			try
			{
				streamWriter.Close();
			}
			catch (System.Text.EncoderFallbackException ex15)
			{
				num = -330;
				sMessage = ex15.Message;
			}
			if (num < 0)
			{
				return num;
			}
			try
			{
				File.Delete(text);
			}
			catch (UnauthorizedAccessException ex16)
			{
				num = -341;
				sMessage = ex16.Message;
			}
			catch (ArgumentNullException ex17)
			{
				num = -342;
				sMessage = ex17.Message;
			}
			catch (ArgumentException ex18)
			{
				num = -343;
				sMessage = ex18.Message;
			}
			catch (PathTooLongException ex19)
			{
				num = -344;
				sMessage = ex19.Message;
			}
			catch (DirectoryNotFoundException ex20)
			{
				num = -345;
				sMessage = ex20.Message;
			}
			catch (NotSupportedException ex21)
			{
				num = -346;
				sMessage = ex21.Message;
			}
			catch (IOException ex22)
			{
				num = -347;
				sMessage = ex22.Message;
			}
			if (num < 0)
			{
				return num;
			}
		}
		// A directory created only for the probe is removed again.
		if (!exists)
		{
			try
			{
				directoryInfo.Delete();
			}
			catch (UnauthorizedAccessException ex23)
			{
				num = -351;
				sMessage = ex23.Message;
			}
			catch (DirectoryNotFoundException ex24)
			{
				num = -352;
				sMessage = ex24.Message;
			}
			catch (IOException ex25)
			{
				num = -353;
				sMessage = ex25.Message;
			}
			catch (System.Security.SecurityException ex26)
			{
				num = -354;
				sMessage = ex26.Message;
			}
			if (num < 0)
			{
				return num;
			}
		}
		// Requires a root of the form "X:\" (under Mono the file system's root "/", the drive a
		// rooted path lies on). A UNC path or a relative path gives -360.
		string pathRoot = Path.GetPathRoot(sDirName);
		bool fileSystemRoot = pathRoot == Path.DirectorySeparatorChar.ToString() && Path.DirectorySeparatorChar == '/';
		if (!fileSystemRoot && (pathRoot.Length != 3 || ((pathRoot[0] < 'a' || pathRoot[0] > 'z') && (pathRoot[0] < 'A' || pathRoot[0] > 'Z') || pathRoot.Substring(1) != ":\\")))
		{
			num = -360;
			sMessage = Resource.MEBL_BackupPathSyntax;
			return num;
		}
		driveInfo = new DriveInfo(fileSystemRoot ? pathRoot : pathRoot.Substring(0, 1));
		// Asks for at least 1,000,000,000 bytes free; the message gives megabytes. Example:
		// 750,000,000 free is reported as 750 against 1000.
		if (driveInfo.AvailableFreeSpace < 1000000000)
		{
			num = -361;
			sMessage = string.Format(Resource.MEBL_DiskAlmostFull, pathRoot, (driveInfo.AvailableFreeSpace / 1000000).ToString(), 1000L.ToString());
		}
		return num;
	}

	/// <summary>
	/// Shows the folder dialog preset to sActual, or sDefault when sActual is empty; returns 1 on
	/// Cancel with sActual unchanged and bUse false, else 0 with the chosen folder or the sentinel.
	/// </summary>
	private int MEBL_AskUserForDirectory(string sDefault, ref string sActual, ref bool bUse)
	{
		BackupFileLocation backupFileLocation = new BackupFileLocation();
		bUse = false;
		if (sActual == "")
		{
			sActual = sDefault;
		}
		backupFileLocation.GeoOwner = this;
		backupFileLocation.UseBackupDirectory = sActual != DoNotBackup;
		backupFileLocation.BackupDirectory = sActual;
		backupFileLocation.StartPosition = FormStartPosition.CenterParent;
		if (((Form)backupFileLocation).ShowDialog(this) == DialogResult.Cancel)
		{
			return 1;
		}
		bUse = backupFileLocation.UseBackupDirectory;
		if (bUse)
		{
			sActual = backupFileLocation.BackupDirectory;
		}
		else
		{
			sActual = DoNotBackup;
		}
		return 0;
	}

	/// <summary>
	/// Stores the folder or sentinel; -50 to -55 map the exceptions.
	/// </summary>
	private int MEBL_SetRegistryFolderLocation(RegistryKey rKey, string sLocation, out string sMessage)
	{
		int num = 0;
		sMessage = "";
		try
		{
			rKey.SetValue(SafetyBackupDirectoryKey, sLocation);
		}
		catch (ArgumentNullException ex)
		{
			num = -50;
			sMessage = ex.Message;
		}
		catch (ArgumentException ex2)
		{
			num = -51;
			sMessage = ex2.Message;
		}
		catch (ObjectDisposedException ex3)
		{
			num = -52;
			sMessage = ex3.Message;
		}
		catch (System.Security.SecurityException ex4)
		{
			num = -53;
			sMessage = ex4.Message;
		}
		catch (UnauthorizedAccessException ex5)
		{
			num = -54;
			sMessage = ex5.Message;
		}
		catch (IOException ex6)
		{
			num = -55;
			sMessage = ex6.Message;
		}
		return num;
	}

	/// <summary>
	/// Makes sure the backup folder exists: starts from the default, uses the registry value when
	/// it is non-empty, returns 1 for the "no backup" sentinel, creates the folder if missing and
	/// writes the folder back to the registry.
	/// </summary>
	public int MEBL_VerifyBackupDirectory(out string sMessage)
	{
		sMessage = "";
		RegistryKey registryKey = null;
		int num = 0;
		SafetyBackupDirectory = DefaultSafetyBackupDirectory;
		try
		{
			registryKey = Registry.CurrentUser.CreateSubKey(TunnelRegistryKey, writable: true);
		}
		catch (ArgumentNullException ex)
		{
			num = -104;
			sMessage = ex.Message;
		}
		catch (System.Security.SecurityException ex2)
		{
			num = -105;
			sMessage = ex2.Message;
		}
		catch (UnauthorizedAccessException ex3)
		{
			num = -106;
			sMessage = ex3.Message;
		}
		catch (IOException ex4)
		{
			num = -107;
			sMessage = ex4.Message;
		}
		if (num < 0)
		{
			return num;
		}
		if (registryKey == null)
		{
			return num;
		}
		string text = registryKey.GetValue(SafetyBackupDirectoryKey, "") as string;
		if (text != null && text != "")
		{
			SafetyBackupDirectory = text;
			if (SafetyBackupDirectory == DoNotBackup)
			{
				return 1;
			}
		}
		if (!Directory.Exists(SafetyBackupDirectory))
		{
			num = MEBL_CreateDirectory(SafetyBackupDirectory, out sMessage);
		}
		registryKey.SetValue(SafetyBackupDirectoryKey, SafetyBackupDirectory);
		return num;
	}

	/// <summary>
	/// Builds &lt;backup folder&gt;\&lt;structure name with spaces as underscores&gt;; a negative
	/// code from reading the folder is passed on.
	/// </summary>
	public int MEBL_GenerateProjectBackupName(out string sBackupName, out string sMessage)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		int num = 0;
		sMessage = (sBackupName = "");
		num = MEBL_GetBackupDirectory(out var sLocation, out sMessage);
		if (num < 0)
		{
			return num;
		}
		stringBuilder.Append(sLocation + "\\");
		sBackupName = m_GlobalData.CurrentStructure.GetName().Replace(" ", "_");
		stringBuilder.Append(sBackupName);
		sBackupName = stringBuilder.ToString();
		return num;
	}

	/// <summary>
	/// Opens the key, reads the value and closes the key again; codes are those of MEBL_OpenSubKey
	/// and MEBL_GetRegistryFolderLocation.
	/// </summary>
	public int MEBL_GetBackupDirectory(out string sLocation, out string sMessage)
	{
		RegistryKey rKey = null;
		sLocation = "";
		int num = MEBL_OpenSubKey(out rKey, out sMessage);
		if (num < 0)
		{
			return num;
		}
		num = MEBL_GetRegistryFolderLocation(rKey, out sLocation, out sMessage);
		rKey.Close();
		return num;
	}

	/// <summary>
	/// Creates the directory and any missing parents; -1 to -7 map the exceptions.
	/// </summary>
	public int MEBL_CreateDirectory(string sDirectory, out string sMessage)
	{
		int num = 0;
		sMessage = "";
		try
		{
			Directory.CreateDirectory(sDirectory);
		}
		catch (UnauthorizedAccessException ex)
		{
			num = -1;
			sMessage = ex.Message;
		}
		catch (ArgumentNullException ex2)
		{
			num = -2;
			sMessage = ex2.Message;
		}
		catch (ArgumentException ex3)
		{
			num = -3;
			sMessage = ex3.Message;
		}
		catch (PathTooLongException ex4)
		{
			num = -4;
			sMessage = ex4.Message;
		}
		catch (DirectoryNotFoundException ex5)
		{
			num = -5;
			sMessage = ex5.Message;
		}
		catch (NotSupportedException ex6)
		{
			num = -6;
			sMessage = ex6.Message;
		}
		catch (IOException ex7)
		{
			num = -7;
			sMessage = ex7.Message;
		}
		return num;
	}

	/// <summary>
	/// Lists the timestamp folders of the current structure's backup folder; returns 1 when that
	/// folder does not exist yet.
	/// </summary>
	public int MEBL_ListBackups(out List<Tuple<string, string>> lBackups, out string sMessage)
	{
		string text = "";
		string text2 = "";
		int num = 0;
		lBackups = null;
		sMessage = "";
		num = MEBL_GenerateProjectBackupName(out var sBackupName, out sMessage);
		if (num < 0)
		{
			return num;
		}
		DirectoryInfo directoryInfo = new DirectoryInfo(sBackupName);
		if (!directoryInfo.Exists)
		{
			return 1;
		}
		DirectoryInfo[] array = null;
		try
		{
			array = directoryInfo.GetDirectories();
		}
		catch (DirectoryNotFoundException ex)
		{
			num = -500;
			sMessage = ex.Message;
		}
		catch (System.Security.SecurityException ex2)
		{
			num = -501;
			sMessage = ex2.Message;
		}
		catch (UnauthorizedAccessException ex3)
		{
			num = -502;
			sMessage = ex3.Message;
		}
		if (num < 0)
		{
			sMessage = string.Format(Resource.MEBL_DirectoryListingError, directoryInfo.FullName, num.ToString(), sMessage);
			return num;
		}
		lBackups = new List<Tuple<string, string>>();
		for (int i = 0; i < array.Length; i++)
		{
			text = array[i].FullName;
			text2 = array[i].Name;
			// Only 19-character names (yyyy-MM-dd_HH-mm-ss) count; each is rebuilt as "yyyy-MM-dd
			// HH:mm:ss" and paired with the folder's full path.
			if (text2.Length == 19)
			{
				text2 = text2.Substring(0, 10) + " " + text2.Substring(11, 2) + ":" + text2.Substring(14, 2) + ":" + text2.Substring(17);
				lBackups.Add(new Tuple<string, string>(text2, text));
			}
		}
		return num;
	}

	/// <summary>
	/// Returns the built-in default folder, without looking at the registry.
	/// </summary>
	public int MEBL_GetDefaultDirectory(out string sValue, out string sMessage)
	{
		sMessage = "";
		sValue = DefaultSafetyBackupDirectory;
		return 0;
	}

	/// <summary>
	/// Formats values as "WxH", the form FromString reads back.
	/// </summary>
	private static string ToString(Size size)
	{
		return $"{size.Width}x{size.Height}";
	}

	private static string ToString(int width, int height)
	{
		return $"{width}x{height}";
	}

	/// <summary>
	/// The casts drop any fraction, so chainages are stored as whole numbers.
	/// </summary>
	private static string ToString(decimal width, decimal height)
	{
		return $"{(int)width}x{(int)height}";
	}

	/// <summary>
	/// Accepts "WxH" with x or X and two integers; anything else gives an empty Size, which callers
	/// treat as "not stored".
	/// </summary>
	private static Size FromString(string sizeText)
	{
		string[] array = sizeText.Split('x', 'X');
		if (array.GetLength(0) == 2 && int.TryParse(array[0], out var result) && int.TryParse(array[1], out var result2))
		{
			return new Size(result, result2);
		}
		return default(Size);
	}

	/// <summary>
	/// The shift-log controls, drawing control, label2 and the tree may be out of the control tree
	/// after tab switches, so they are disposed here explicitly.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		if (m_ShiftLogControl != null)
		{
			if (m_ShiftLogControl != null)
			{
				m_ShiftLogControl.Dispose();
			}
			m_ShiftLogControl = null;
			if (m_ShiftLogReportControl != null)
			{
				m_ShiftLogReportControl.Dispose();
			}
			m_ShiftLogReportControl = null;
		}
		if (m_DrawControl != null)
		{
			((Component)m_DrawControl).Dispose();
		}
		label2.Dispose();
		m_ObjectTypeSelector.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer-style setup: builds the split containers, buttons, spinners, tab control and tree,
	/// and wires the form's Load, resize, size and closing events plus the spinner and button
	/// handlers.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PriveLia.RockSupport.GeologyEditingForm));
		this.m_SplitContainerLeftRight = new System.Windows.Forms.SplitContainer();
		this.m_SplitContainerTopBottom = new System.Windows.Forms.SplitContainer();
		this.m_TunnelProjectLabel = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.m_PrintSupportButton = new System.Windows.Forms.Button();
		this.m_PrintGeologyButton = new System.Windows.Forms.Button();
		this.m_CloseButton = new System.Windows.Forms.Button();
		this.m_CancelButton = new System.Windows.Forms.Button();
		this.m_SaveButton = new System.Windows.Forms.Button();
		this.m_HelpButton = new System.Windows.Forms.Button();
		this.m_PanelRight = new System.Windows.Forms.Panel();
		this.m_FromChainageSpin = new System.Windows.Forms.NumericUpDown();
		this.m_NextChainageSpin = new System.Windows.Forms.NumericUpDown();
		this.m_NextChainageLabel = new System.Windows.Forms.Label();
		this.m_FromChainageLabel = new System.Windows.Forms.Label();
		this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
		this.m_StatusBar = new System.Windows.Forms.StatusBar();
		this.m_SplitContainerLeftRight.Panel1.SuspendLayout();
		this.m_SplitContainerLeftRight.Panel2.SuspendLayout();
		this.m_SplitContainerLeftRight.SuspendLayout();
		this.m_SplitContainerTopBottom.Panel1.SuspendLayout();
		this.m_SplitContainerTopBottom.Panel2.SuspendLayout();
		this.m_SplitContainerTopBottom.SuspendLayout();
		this.MinimumSize = new System.Drawing.Size(100, 100);
		((System.ComponentModel.ISupportInitialize)(this.m_FromChainageSpin)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.m_NextChainageSpin)).BeginInit();
		this.m_TabCtrl = new PriveLia.RockSupport.TabCtrl(this);
		this.m_TabCtrl.Multiline = true;
		this.m_ObjectTypeSelector = new PriveLia.RockSupport.ObjectTypeSelector();
		this.SuspendLayout();
		resources.ApplyResources(this.label1, "label1");
		this.label1.Name = "label1";
		this.label1.Location = new System.Drawing.Point(12, 4);
		this.label1.Height = 13;
		resources.ApplyResources(this.label2, "label2");
		this.label2.Name = "label2";
		this.label2.Location = new System.Drawing.Point(12, 4);
		this.label2.Height = 13;
		resources.ApplyResources(this.m_TabCtrl, "tabCtrl");
		this.m_TabCtrl.Name = "tabCtrl";
		this.m_TabCtrl.SelectedIndex = 0;
		this.m_TabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
		resources.ApplyResources(this.m_ObjectTypeSelector, "objectTypeSelector");
		this.m_ObjectTypeSelector.Name = "objectTypeSelector";
		this.m_ObjectTypeSelector.RefLine = null;
		this.m_ObjectTypeSelector.Location = new System.Drawing.Point(this.m_ObjectTypeSelector.Location.X, label2.Location.Y + label2.Height + 4);
		this.m_SplitContainerLeftRight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.m_SplitContainerLeftRight.TabStop = false;
		resources.ApplyResources(this.m_SplitContainerLeftRight, "splitContainer1");
		this.m_SplitContainerLeftRight.Name = "splitContainer1";
		this.m_SplitContainerLeftRight.Panel1.Controls.Add(this.m_SplitContainerTopBottom);
		this.m_SplitContainerLeftRight.Panel2.Controls.Add(this.m_PrintSupportButton);
		this.m_SplitContainerLeftRight.Panel2.Controls.Add(this.m_PrintGeologyButton);
		this.m_SplitContainerLeftRight.Panel2.Controls.Add(this.m_CloseButton);
		this.m_SplitContainerLeftRight.Panel2.Controls.Add(this.m_CancelButton);
		this.m_SplitContainerLeftRight.Panel2.Controls.Add(this.m_SaveButton);
		this.m_SplitContainerLeftRight.Panel2.Controls.Add(this.m_HelpButton);
		this.m_SplitContainerLeftRight.Panel2.Controls.Add(this.m_PanelRight);
		this.m_SplitContainerLeftRight.Panel2.Controls.Add(this.m_FromChainageSpin);
		this.m_SplitContainerLeftRight.Panel2.Controls.Add(this.m_NextChainageSpin);
		this.m_SplitContainerLeftRight.Panel2.Controls.Add(this.m_NextChainageLabel);
		this.m_SplitContainerLeftRight.Panel2.Controls.Add(this.m_FromChainageLabel);
		this.m_SplitContainerLeftRight.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
		this.m_SplitContainerTopBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.m_SplitContainerTopBottom.TabStop = false;
		resources.ApplyResources(this.m_SplitContainerTopBottom, "splitContainer2");
		this.m_SplitContainerTopBottom.Name = "splitContainer2";
		this.m_SplitContainerTopBottom.Panel1.Controls.Add(this.m_TabCtrl);
		this.m_SplitContainerTopBottom.Panel2.Controls.Add(this.label2);
		this.m_SplitContainerTopBottom.Panel2.Controls.Add(this.m_ObjectTypeSelector);
		resources.ApplyResources(this.m_TunnelProjectLabel, "lblTunnelProject");
		this.m_TunnelProjectLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.m_TunnelProjectLabel.Name = "lblTunnelProject";
		resources.ApplyResources(this.m_PrintSupportButton, "btnPrintSupport");
		this.m_PrintSupportButton.Name = "btnPrintSupport";
		this.m_PrintSupportButton.UseVisualStyleBackColor = true;
		this.m_PrintSupportButton.Click += new System.EventHandler(this.btnPrintSupport_Click);
		resources.ApplyResources(this.m_PrintGeologyButton, "btnPrintGeology");
		this.m_PrintGeologyButton.Name = "btnPrintGeology";
		this.m_PrintGeologyButton.UseVisualStyleBackColor = true;
		this.m_PrintGeologyButton.Click += new System.EventHandler(this.btnPrintGeology_Click);
		resources.ApplyResources(this.m_CloseButton, "btnClose");
		this.m_CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.m_CloseButton.Name = "btnClose";
		this.m_CloseButton.UseVisualStyleBackColor = true;
		this.m_CloseButton.Click += new System.EventHandler(this.btnClose_Click);
		resources.ApplyResources(this.m_CancelButton, "btnCancel");
		this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.m_CancelButton.Name = "btnCancel";
		this.m_CancelButton.UseVisualStyleBackColor = true;
		this.m_CancelButton.Click += new System.EventHandler(this.btnCancel_Click);
		resources.ApplyResources(this.m_SaveButton, "btnSave");
		this.m_SaveButton.Name = "btnSave";
		this.m_SaveButton.UseVisualStyleBackColor = true;
		this.m_SaveButton.Click += new System.EventHandler(this.m_SaveButton_Click);
		resources.ApplyResources(this.m_HelpButton, "btnHelp");
		this.m_HelpButton.Name = "btnHelp";
		this.m_HelpButton.UseVisualStyleBackColor = true;
		this.m_HelpButton.Click += new System.EventHandler(this.btnHelp_Click);
		resources.ApplyResources(this.m_PanelRight, "panelRight1");
		this.m_PanelRight.Name = "panelRight1";
		this.m_PanelRight.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		resources.ApplyResources(this.m_FromChainageSpin, "spinFromChainage");
		this.m_FromChainageSpin.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
		this.m_FromChainageSpin.Name = "spinFromChainage";
		this.m_FromChainageSpin.ValueChanged += new System.EventHandler(this.spinFromChainage_ValueChanged);
		resources.ApplyResources(this.m_NextChainageSpin, "spinNextChainage");
		this.m_NextChainageSpin.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
		this.m_NextChainageSpin.Name = "spinNextChainage";
		this.m_NextChainageSpin.ValueChanged += new System.EventHandler(this.spinToChainage_ValueChanged);
		resources.ApplyResources(this.m_NextChainageLabel, "lblNextChainage");
		this.m_NextChainageLabel.Name = "lblNextChainage";
		resources.ApplyResources(this.m_FromChainageLabel, "lblFromChainage");
		this.m_FromChainageLabel.Name = "lblFromChainage";
		resources.ApplyResources(this.m_StatusBar, "statusStrip1");
		this.m_StatusBar.Name = "statusStrip1";
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.m_SplitContainerLeftRight);
		this.Controls.Add(this.m_StatusBar);
		this.Name = "GeologyEditingForm";
		this.ShowInTaskbar = true;
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		this.Load += new System.EventHandler(this.GeologyEditingForm_Load);
		this.ResizeBegin += new System.EventHandler(this.GeologyEditingForm_ResizeBegin);
		this.SizeChanged += new System.EventHandler(this.GeologyEditingForm_SizeChanged);
		this.Closing += new System.ComponentModel.CancelEventHandler(this.GeologyEditingForm_Closing);
		this.ResizeEnd += new System.EventHandler(this.GeologyEditingForm_ResizeEnd);
		this.m_SplitContainerLeftRight.Panel1.ResumeLayout(false);
		this.m_SplitContainerLeftRight.Panel2.ResumeLayout(false);
		this.m_SplitContainerLeftRight.Panel2.PerformLayout();
		this.m_SplitContainerLeftRight.ResumeLayout(false);
		this.m_SplitContainerTopBottom.Panel1.ResumeLayout(false);
		this.m_SplitContainerTopBottom.Panel1.PerformLayout();
		this.m_SplitContainerTopBottom.Panel2.ResumeLayout(false);
		this.m_SplitContainerTopBottom.Panel2.PerformLayout();
		this.m_SplitContainerTopBottom.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.m_FromChainageSpin)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.m_NextChainageSpin)).EndInit();
		this.ResumeLayout(false);
	}

	private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
	{
		// Moving the splitter outside a resize turns drawing back on.
		if (!m_bIsSizing)
		{
			m_DrawControl.DoNotDraw = false;
		}
	}
}
