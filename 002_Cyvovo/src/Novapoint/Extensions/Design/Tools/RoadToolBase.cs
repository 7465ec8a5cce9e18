/*
 * Base class for road-type design tools built on an alignment. Its actions run an external
 * design-model executable in a numbered mode, and subclasses decide how each mode is started
 * through StartProcess. Enter begins a tool transaction through ToolTransactionHelper and may run
 * an upgrade; Confirm commits it, QueryCancel asks it before a cancel, and Exit ends it and resets
 * the chainage and reference options. Most public action methods are paired with a guard method
 * named in their ActionMethod attribute, and m_UpgradeFailed blocks nearly all of them.
 * GetArguments builds the command line from the tool id, the task GUID and the mode, and the
 * import/export dialogs leave m_ImExFileName behind for it to read. The class also builds quantity
 * reports from the model and opens a 3D preview window.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Action = System.Action;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Controls;
using Cyvovo.Novapoint.Extensions.Design.Controls;
using Cyvovo.Novapoint.Extensions.Design.Handlers;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Extensions.Design.TaskPerformers;

using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Task = System.Threading.Tasks.Task;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Core.Log;
using Cyvovo.Beldalio.Extensions.Design.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// Base class for all road design tools
    /// </summary>
    public abstract partial class RoadToolBase : AlignmentBasedToolBase
    {
        #region Nested tpes

        protected enum ExitCode
        {
            CWinAppReturn_NoAction,
            CWinAppReturn_PropertiesChanged,
            CWinAppReturn_DataChanged
        };

        /// <summary>
        /// Selects how GetAttributesFromFile reads attributes back; the current value in
        /// m_roadDesignToolMode also decides whether CallForUpgrade reloads attributes after the
        /// upgrade process exits.
        /// </summary>
        protected enum RoadDesignToolMode
        {
            RoadDesignToolMode_NotDefined,
            RoadDesignToolMode_TemplateFromExisting,
            RoadDesignToolMode_TemplateDefaultRoad,
            RoadDesignToolMode_EditPre1930,
            RoadDesignToolMode_EditPost1930,
            RoadDesignToolMode_TemplateDefaultRoadReadIND
        }

        /// <summary>
        /// Mode numbers passed to the design-model executable as the "-mode" argument, written as
        /// (int)mode, so these values are part of the command-line contract and must not be
        /// renumbered. GetModeFromArgument reads exactly four characters back, which is why every
        /// value except DesignModel_NotDefined has four digits.
        /// </summary>
        public enum AuthorityLevel
        {
            DesignModel_NotDefined = 0,
            DesignModel_View_CrossSections = 1001,
            DesignModel_View_SubgradeTypes = 1002,
            DesignModel_View_IllustrationSymbols = 1003,
            DesignModel_DesignStandard = 2001,
            DesignModel_TypicalCrossSection = 2002,
            DesignModel_Superelevation_Widening = 2003,
            DesignModel_TypicalCS_Silent = 2004,
            DesignModel_RoadDesignStandards = 2101,
            DesignModel_RoadDesignDefault = 2102,
            DesignModel_RoadDesignClassifications = 2103,
            DesignModel_Parameter_Label = 2201,
            DesignModel_Parameter_SightDistancesAndFoersligt = 2202,
            DesignModel_Data_SurfaceDescription = 3001,
            DesignModel_Data_DitchDepth = 3002,
            DesignModel_Data_RoundingEtc = 3003,
            DesignModel_Data_PropertyBoundaries = 3004,
            DesignModel_Data_Sodding = 3005,
            DesignModel_Data_Landscaping = 3006,
            DesignModel_Data_Pavement = 3007,
            DesignModel_Data_AdvancedPavement = 3008,
            DesignModel_Data_Subgrade = 3009,
            DesignModel_Data_ClosedDrainages = 3010,
            DesignModel_Data_DesignObjects = 3011,
            DesignModel_Data_BottowMaterials = 3012,
            DesignModel_Data_ExternalModels = 3013,
            DesignModel_Data_Vertical_Override = 3014,
            DesignModel_Build = 4001,
            DesignModel_Build_Settings = 4002,
            DesignModel_Build_With_TypicalCS = 4003,
            DesignModel_ClearResult = 4010,
            DesignModel_Tools_SightDistanceAnalysis = 5001,
            DesignModel_Tools_RelocateChaiange = 5002,
            DesignModel_Tools_JunctionWizard = 5003,
            DesignModel_Tools_SensitivityAnalysis = 5004,
            DesignModel_Help = 6001,
            DesignModel_IO_ReadIND = 7001,
            DesignModel_IO_WriteIND = 7002,
            DesignModel_IO_QuantitiesXLS = 7003,
            DesignModel_IO_SaveModelCopy = 7004,
            DesignModel_IO_RoughCrossSectionDWG = 7005,
            DesignModel_IO_StakeoutExport = 7006,
            DesignModel_IO_ImportParam = 7007,
            DesignModel_IO_ExportParam = 7008,
            DesignModel_IO_ReadDMI = 7009,
            DesignModel_Railway_Speedprofile = 8001,
            DesignModel_Railway_TypicalCrossSection = 8002,
            DesignModel_Railway_KM_Calculator = 8003,
            DesignModel_Railway_KM_Format = 8004,
            DesignModel_Railway_KM_Template = 8005,
            DesignModel_General_Properties = 9900,
            DesignModel_General_VersionUpgrade = 9901
        }
        #endregion

        #region FIELDS

        /// <summary>
        /// Logger named after the declaring type RoadToolBase; it is shared by all instances and
        /// subclasses, and the Log property at the end of the class returns it.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // to check for changes when starting exe
        protected bool m_TaskVersionChanged = false;
        protected bool m_PhaseChanged = false;
        protected bool m_GenericAttributesChanged = false;
        protected bool m_CalcBasisChanged = false;
        protected bool m_IllustrationObjectsChanged = false;
        protected bool m_optionsChangedFromExe = false;
        protected bool m_referenceAlignmentChangedFromAcad = false;
        protected bool m_hasDeserialized = false;
        protected bool m_lastBuildLimitedChainage = false;
        protected bool m_UpgradeFailed = false;
        /// <summary>
        /// Any entry here makes IsDesignModelStartupProcessRunning true, which blocks both
        /// CanConfirm and QueryCancel until the list is empty again.
        /// </summary>
        protected List<int> m_startedProcesses = new List<int>();
        /// <summary>
        /// Starts as NotDefined; CallForUpgrade queues an attribute reload only when this holds
        /// RoadDesignToolMode_EditPre1930.
        /// </summary>
        protected RoadDesignToolMode m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_NotDefined;
        protected bool m_SuccessiveBuild = false;

        // Constants
        protected const string RoadDesignToolId = "2";
        protected const string RailwayToolId = "4";
        protected const string WaterwayToolId = "32";

        #endregion

        /// <summary>
        /// Held for the tool's whole lifetime because the constructor registers it with the task
        /// performer registry and never removes it.
        /// </summary>
        private readonly VipsOpenerBase m_VipsOpener;

        /// <summary>
        /// Last preview window opened by ShowPreview; it is reused while the window manager still
        /// lists it, and a new window is opened otherwise.
        /// </summary>
        protected UiWindowBase m_wb;
        // Country code for initialization from exe
        protected string m_countryCode;

        // File name for import/export
        protected string m_ImExFileName;

        /// <summary>
        /// Created once in the constructor, then driven by the lifecycle: Begin in Enter, Confirm
        /// in Confirm, QueryCancel in QueryCancel, and End in Exit.
        /// </summary>
        private readonly ToolTransactionHelper m_ToolTransactionHelper;


        /// <summary>
        /// Initializes a new instance of the <see cref="RoadToolBase" /> class.
        /// </summary>
        protected RoadToolBase(VipsOpenerBase vipsOpener, RoadToolOptionsBase roadToolOptions) : base(roadToolOptions)
        {
            // A null opener is rejected before anything is registered, so a failed construction
            // leaves nothing in the registry.
            if (vipsOpener == null) throw new ArgumentNullException("vipsOpener");

            m_VipsOpener = vipsOpener;
            // Register the opener, will not be unregistered!
            Novapoint.TaskPerformerRegistry.Register(m_VipsOpener);

            // Built from the same Helper that the rest of the tool uses, so the transaction covers
            // the same task and model.
            m_ToolTransactionHelper = new ToolTransactionHelper(Helper);
        }

        /// <summary>
        /// Casts the serializer to DesignTaskSerializerBase, so this throws InvalidCastException if
        /// the helper's serializer is of any other type.
        /// </summary>
        protected void StoreOptions()
        {
            StoreOptions((DesignTaskSerializerBase)Helper.TaskSerializer);
        }

        /// <summary>
        /// Exit tool.
        /// </summary>
        protected override void Exit()
        {
            // Puts the chainage range back to its unbounded defaults (NaN numbers, empty text, not
            // km, not limited), so the next Enter starts from a clean range rather than the last
            // task's values.
            Options.DoBuild = true;
            Options.IsChainageLimited = false;
            Options.StartChainage = double.NaN;
            Options.EndChainage = double.NaN;
            Options.StartChainageTextual = string.Empty;
            Options.EndChainageTextual = string.Empty;
            Options.IsKm = false;

            // Clearing the reference alignment and the current model keeps a later task from
            // picking up the previous one's alignment.
            Options.ReferenceAlignmentTaskId = 0;
            Options.ReferenceAlignmentTaskGuid = Guid.Empty;
            Options.CurrentModel = null;
            // The transaction is ended and the per-session flags are cleared before base.Exit
            // runs, so the base class never sees a tool that still has an open transaction.
            m_ToolTransactionHelper.End();
            m_lastBuildLimitedChainage = false;
            m_SuccessiveBuild = false;
            m_UpgradeFailed = false;
            base.Exit();
        }

        /// <summary>
        /// Enter tool.
        /// </summary>
        protected override void Enter()
        {
            // The base class enters first; everything after relies on Helper already pointing at
            // the task being entered.
            base.Enter();

            m_UpgradeFailed = false;
            Options.DoBuild = true;

            // Only NaN limited bounds are filled in. Example: StartChainage 120 with
            // StartChainageLimited NaN gives a limited start of 120, while an earlier limited
            // start of 150 is kept.
            if (double.IsNaN(Options.StartChainageLimited))
                Options.StartChainageLimited = Options.StartChainage;
            if (double.IsNaN(Options.EndChainageLimited))
                Options.EndChainageLimited = Options.EndChainage;

            // Ensures a model exists before the transaction begins, because the transaction and
            // the upgrade step both work against the current model.
            Options.CurrentModel = Helper.EnsureCurrentModel();
            // The transaction is begun before UpgradeIfRequired runs, so the upgrade step runs
            // only after Begin has been called.
            m_ToolTransactionHelper.Begin();

            UpgradeIfRequired();

            // Editing controls follow the tool's read-only state as it stands after the upgrade
            // step.
            Options.EnableControls = !ReadOnly;
        }

        protected override void Confirm(ref bool doConfirm)
        {
            // The transaction helper confirms before the base confirmation runs, whatever the base
            // class then does with doConfirm.
            m_ToolTransactionHelper.Confirm();
            base.Confirm(ref doConfirm);
        }

        // ===============================================
        protected void ConnectPhaseAndGenericAttributeToResultFeature(string phase, GenericAttributeOptions genericAttributeOptions)
        {
            // The update bracket opens before the null checks, so the early returns below still
            // reach EndUpdate through the finally block.
            Helper.EnsureCurrentModel().BeginUpdate();
            try
            {
                // With no result query there is nothing to tag, so the call is a no-op apart from
                // the empty update bracket.
                if (Helper.CurrentTaskResultQuery == null)
                    return;

                // Each call to EnsureCurrentModel goes through the helper again rather than
                // caching the model.
                var features = Helper.EnsureCurrentModel().Project.GetFeatures(Helper.CurrentTaskResultQuery, true);
                if (features == null)
                    return;

                // The phase is applied before the generic attributes, both to the same feature
                // collection returned by the query.
                SetPhaseToFeaturesWrapper.SetPhase(features, phase);
                GenericPropertiesCreator.CreateGenericProperties(features, genericAttributeOptions);
            }
            finally
            {
                // Always closes the update opened above, even when tagging throws.
                Helper.EnsureCurrentModel().EndUpdate();
            }
        }

        /// <summary>
        /// Compares the tool's current options with those stored on the task and returns true if
        /// any watched field differs. Every difference is logged separately rather than stopping at
        /// the first one, so the log lists all changes. The numeric comparisons use !=, so a NaN on
        /// either side counts as a change, including NaN against NaN.
        /// </summary>
        protected bool HasToolOptionsChanged(RoadToolOptionsBase currentOptions, RoadToolOptionsBase taskOptions)
        {
            var hasChanged = false;
            if (currentOptions.ReferenceAlignmentTaskGuid !=  taskOptions.ReferenceAlignmentTaskGuid)
                hasChanged = SetToolChangesTrue("ReferenceAlignmentTaskGuid");
            if (currentOptions.StartChainage != taskOptions.StartChainage)
                hasChanged = SetToolChangesTrue("StartChainage");
            if (currentOptions.EndChainage != taskOptions.EndChainage)
                hasChanged = SetToolChangesTrue("EndChainage");
            if (currentOptions.FullExtension != taskOptions.FullExtension)
                hasChanged = SetToolChangesTrue("FullExtension");
            if (currentOptions.IsNewRoadTool != taskOptions.IsNewRoadTool)
                hasChanged = SetToolChangesTrue("IsNewRoadTool");
            if (currentOptions.ReferenceAlignmentLastModified != taskOptions.ReferenceAlignmentLastModified)
                hasChanged = SetToolChangesTrue("ReferenceAlignmentLastModified");
            // Switching DoBuild on counts as a change; switching it off does not.
            if (currentOptions.DoBuild != taskOptions.DoBuild  && currentOptions.DoBuild == true)
                hasChanged = SetToolChangesTrue("DoBuild checkBox");
            if (currentOptions.IsChainageLimited != taskOptions.IsChainageLimited)
                hasChanged = SetToolChangesTrue("Limited chainage");
            // The limited start and end bounds are compared only while the current options use a
            // limited range, so stale limited values are ignored when the range is full.
            if (currentOptions.IsChainageLimited && currentOptions.StartChainageLimited != taskOptions.StartChainageLimited)
                hasChanged = SetToolChangesTrue("Limited chainage start");
            if (currentOptions.IsChainageLimited && currentOptions.EndChainageLimited != taskOptions.EndChainageLimited)
                hasChanged = SetToolChangesTrue("Limited chainage end");
            if (currentOptions.AcceptBuildErrors != taskOptions.AcceptBuildErrors)
                hasChanged = SetToolChangesTrue("Accept Build Errors");
            return hasChanged;
        }

        /// <summary>
        /// Compares the two lists position by position by the GUID of each CurrentTask, so only a
        /// reordering or a substitution counts. priorityOrderBefore must hold at least as many
        /// entries as priorityOrderAfter; entries beyond the length of the after list are not
        /// compared.
        /// </summary>
        protected bool IsPriorityChanged(List<TaskDependency> priorityOrderBefore, List<TaskDependency> priorityOrderAfter)
        {
            for (var i = 0; i < priorityOrderAfter.Count; i++)
            {
                if (priorityOrderAfter[i].CurrentTask.GUID != priorityOrderBefore[i].CurrentTask.GUID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Order-sensitive comparison: a different count is a change at once, and otherwise each
        /// position is compared on Name, Type, Description and Value. The same items in a different
        /// order therefore count as changed.
        /// </summary>
        protected bool IsGenericAttributesChanged(List<GenericPropertyItem> genericAttributesBefore, List<GenericPropertyItem> genericAttributesAfter)
        {
            if (genericAttributesBefore.Count != genericAttributesAfter.Count)
                    return true;
            for (var i = 0; i < genericAttributesBefore.Count; i++)
            {
                if (genericAttributesBefore[i].Name != genericAttributesAfter[i].Name || 
                    genericAttributesBefore[i].Type != genericAttributesAfter[i].Type ||
                    genericAttributesBefore[i].Description != genericAttributesAfter[i].Description ||
                    genericAttributesBefore[i].Value != genericAttributesAfter[i].Value)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Logs the reason and returns true, so each check in HasToolOptionsChanged can log and
        /// mark the change in one assignment.
        /// </summary>
        protected bool SetToolChangesTrue(string message)
        {
            Log.Info("ToolOptionsChanged - " + message);
            return true;
        }

        /// <summary>
        /// Hides the base Options with a cast, so it throws if the base options object is not a
        /// RoadToolOptionsBase.
        /// </summary>
        public new RoadToolOptionsBase Options => (RoadToolOptionsBase)base.Options;

        /// <summary>
        /// True only in Create mode when the main project file and the result conversion file sit
        /// in different folders and the required options are set. The folder comparison ignores
        /// case, so folder A against folder a counts as the same, while folder A against A\Sub
        /// counts as different.
        /// </summary>
        private bool GetNeedToRequestExistingResult()
        {
            if (Mode != ToolMode.Create)
                return false;

            var projectFolder = Path.GetDirectoryName(Options.MainProjectFileName);
            var taskFolder = Path.GetDirectoryName(Options.ConversionFiles.ConversionFileToMakeResult);

            return !string.Equals(projectFolder, taskFolder, StringComparison.InvariantCultureIgnoreCase) && AreRequiredOptionsSet();
        }

        /// <summary>
        /// Runs the support executable in a wireframe mode for the current task while the task's
        /// model is held in a batch update, and waits for it to exit. Throws if there is no current
        /// task. A missing executable or a nonzero exit code is reported through the user log and
        /// the diagnostic log, not as an exception.
        /// </summary>
        protected void RequestExistingResult()
        {
            var roadTaskDef = Helper.CurrentTaskDefinition;
            if (roadTaskDef == null)
                throw new InvalidOperationException("No task available");

            // The executable is expected under a fixed subfolder of the application startup path,
            // so it is checked for before any cursor or batch state is changed.
            var roadDCMSupportExe = Path.Combine(Application.StartupPath, @"NP_Acad\Binaries\NPRoadDCMSupport.exe");
            if (!File.Exists(roadDCMSupportExe))
            {
                UserLog.Warn(UserCodeMessage(
                    string.Format(ConfigurationResources.RoadToolBase_RequestExistingResult_MissingExe, roadTaskDef.Name),
                    14209));

                Log.WarnFormat("Not able to request existing result for task '{0}' ({1} - {2}) from VIPS-project. NPRoadDCMSupport.exe not installed.",
                    roadTaskDef.Name, roadTaskDef.TaskTypeID, roadTaskDef.GUID);
                return;
            }
          
            // Here the GUID goes in its default string form, not the Base64 form that GetArguments
            // uses.
            var arguments = string.Format(@"/WIREFRAME {0}", roadTaskDef.GUID);

            // The wait cursor and the batch update are both undone in the finally block, even if
            // starting the process or the progress call throws.
            var oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            roadTaskDef.Model.BeginBatchUpdate();
            try
            {
                // The work runs inside the progress manager. The process is started without the
                // shell and without a window, and WaitForExit blocks until it finishes.
                ApplicationBase.Instance.ProgressManager.StartProgress(
                    ProgressFlags.Cancelable | ProgressFlags.ShowInTaskList,
                    progressItem =>
                    {
                        progressItem.SetMessage(ConfigurationResources.RoadToolBase_RequestExistingResult_ProgressMsg);

                        var roadDCMSupportProcess = new Process
                        {
                            StartInfo =
                            {
                                FileName = roadDCMSupportExe,
                                WorkingDirectory = Path.GetDirectoryName(roadDCMSupportExe) ?? string.Empty,
                                Arguments = arguments,
                                UseShellExecute = false,
                                CreateNoWindow = true,
                            }
                        };

                        Log.InfoFormat("Starting EXE '{0} {1}'", roadDCMSupportExe, arguments);
                        var stopwatch = Stopwatch.StartNew();
                        roadDCMSupportProcess.Start();
                        roadDCMSupportProcess.WaitForExit();
                        Log.InfoFormat("EXE exited after {0}ms with exit code: {1}", stopwatch.ElapsedMilliseconds, roadDCMSupportProcess.ExitCode);

                        // A nonzero exit code only adds a user-log error naming the project file;
                        // the progress callback still returns true.
                        if (roadDCMSupportProcess.ExitCode != 0)
                        {
                            UserLog.Error(UserCodeMessage(
                                string.Format(ConfigurationResources.RoadToolBase_RequestExistingResult_UserLogExeFailed, Path.GetFileName(Options.MainProjectFileName), roadDCMSupportProcess.ExitCode),
                                14204));
                        }

                        return true;
                    });
            }
            finally
            {
                roadTaskDef.Model.EndBatchUpdate();
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Runs the design-model executable in the version-upgrade mode and returns whether it
        /// exited with code 0. It returns false without starting anything when the executable is
        /// missing from the working directory.
        /// </summary>
        private bool CallForUpgrade()
        {
            var oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The existence check uses the full path under GetWorkingDirectory, while the
                // process is started with the bare file name plus that working directory.
                var exeFile = Options.DesignModelExeFile;
                var workingDirectory = GetWorkingDirectory();
                var fullPath = Path.Combine(workingDirectory, exeFile);
                var arguments = GetArguments(ExternalToolId, AuthorityLevel.DesignModel_General_VersionUpgrade);

                Log.Debug("CallForUpgrade() [ExeFile:" + Options.DesignModelExeFile + ", WorkingDirectory:" +
                          GetWorkingDirectory() + ", args:'" + arguments + "']");

                if (!File.Exists(fullPath))
                {
                    Log.Debug("Exe-file '" + fullPath + "' not found. Aborting Upgrade!");
                    return false;
                }
                // A reference alignment that cannot be found is only logged; the upgrade still
                // goes ahead with the previous ReferenceAlignmentTaskId.
                var refTask = Model.TaskTree.TaskIndex.FindTaskDefinition(Options.ReferenceAlignmentTaskGuid);
                if (refTask != null)
                    Options.ReferenceAlignmentTaskId = refTask.TaskTypeID;
                else
                    m_Log.ErrorFormat("Fail to find the center line Task with guid {0}", Options.ReferenceAlignmentTaskGuid);

                // A temporary task execution is required before the upgrade; this throws
                // InvalidOperationException if the tool is read-only.
                EnsureTemporaryTaskExecution();

                // Options are stored after the reference alignment id is resolved, so the stored
                // options carry the updated id when the process starts.
                StoreOptions();
                var process = new Process
                {
                    StartInfo =
                    {
                        FileName = exeFile,
                        WorkingDirectory = workingDirectory,
                        Arguments = arguments,
                        CreateNoWindow = true
                    }
                };

                // The progress callback's return value, true only for exit code 0, becomes the
                // result of the method.
                var result = ApplicationBase.Instance.ProgressManager.StartProgress(
                    ProgressFlags.Cancelable | ProgressFlags.ShowInTaskList | ProgressFlags.Indeterminate, progressItem =>
                    {
                        progressItem.SetMessage(@"Upgrading design model...");
                        Log.Debug("Starting process " + process.StartInfo.FileName + " " + process.StartInfo.Arguments + " ...");
                        process.Start();
                        Log.Debug("Process " + process.StartInfo.FileName + " started");
                        process.WaitForExit();
                        var exitCode = process.ExitCode;
                        Log.Debug(string.Format("Process {0} exited with code {1}", process.StartInfo.FileName, exitCode));
                        // In pre-1930 edit mode the attribute reload is queued on the main form's
                        // UI thread with BeginInvoke and is not waited for, so it can still be
                        // pending when this method returns.
                        if (m_roadDesignToolMode == RoadDesignToolMode.RoadDesignToolMode_EditPre1930)
                            ApplicationBase.Instance.MainForm.BeginInvoke(new Action(GetInitAttributesFromFile));
                        return exitCode == 0;
                    }
                );

                return result;
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Confirmation also needs no design-model or road executable process running and, in km
        /// mode, acceptable chainage input at both ends.
        /// </summary>
        protected override bool CanConfirm()
        {
            if (!base.CanConfirm())
                return false;

            if (IsDesignModelStartupProcessRunning() || IsRoadExeProcessRunning())
                return false;

            if (Options.IsKm)
            {
                // An end counts as acceptable if its text is in a legal km format, or if its
                // numeric chainage is not the open-ended infinity for that side. Example: illegal
                // start text with StartChainage 0 is accepted, but illegal start text with
                // StartChainage negative infinity blocks confirmation.
                var isStartKmLegal = RailwayTool.IsLegalKmFormat(Options.StartChainageTextual) || !double.IsNegativeInfinity(Options.StartChainage);
                var isEndKmLegal = RailwayTool.IsLegalKmFormat(Options.EndChainageTextual) || !double.IsPositiveInfinity(Options.EndChainage);
                if (!isStartKmLegal || !isEndKmLegal)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Only the count matters here; any entry in m_startedProcesses counts as a running
        /// process.
        /// </summary>
        private bool IsDesignModelStartupProcessRunning()
        {
            return m_startedProcesses.Count > 0;
        }

        /// <summary>
        /// Looks for any running process with the configured road executable name, from any session
        /// of the tool.
        /// </summary>
        private bool IsRoadExeProcessRunning()
        {
            var isRunning = false;
            foreach (Process p in Process.GetProcessesByName(Options.RoadExeProcessName))
            {
                if (p != null)
                    isRunning = true;
            }
            return isRunning;
        }

        /// <summary>
        /// A cancel is refused outright while a design-model process is running; otherwise the
        /// transaction helper is asked first, and ConfirmCancel is reached only if the helper
        /// allows the cancel.
        /// </summary>
        protected override bool QueryCancel()
        {
            if (!base.QueryCancel())
                return false;

            if (IsDesignModelStartupProcessRunning())
            {
                UserLog.Fatal(UserCodeMessage(Resources.RoadDesignTool_FailedToCancelTool, 14212));
                return false;
            }

            return m_ToolTransactionHelper.QueryCancel(UserLog) && ConfirmCancel();
        }

        // wrapper over log of error
        public static UserLogItem UserCodeMessage(string message, int errorCode, string detailedText = null)
        {
            // DetailedText is set only when detailedText is not null, empty or whitespace.
            var logItem = new UserLogItem(errorCode, message);
            if (!string.IsNullOrWhiteSpace(detailedText))
                logItem.DetailedText = detailedText;
            return logItem;
        }

        /// <summary>
        /// Reads the mode number back out of a command line of the form that GetArguments produces.
        /// arg must start with the target text, because the four mode characters are read at offset
        /// target.Length in arg, not where the target was found. Example: toolId "2" and arg "2 -t
        /// &lt;guid&gt; -mode 4001" give DesignModel_Build.
        /// </summary>
        protected AuthorityLevel GetModeFromArgument(string toolId, string arg)
        {
            var taskDef = Helper.CurrentTaskDefinition;
            if (taskDef == null)
                throw new InvalidOperationException("No task available");

            // The task GUID is Base64-encoded here, matching the encoding used by GetArguments.
            var target =
              toolId + " -t " +
              Convert.ToBase64String(taskDef.GUID.ToByteArray()) + " -mode ";

            if (arg.Contains(target))
            {
                var modeInHex = arg.Substring(target.Length, 4);
                // Enum.Parse accepts a decimal number string, so "2002" maps to
                // DesignModel_TypicalCrossSection. A number that is not in the enum still parses
                // to an unnamed value, and a non-numeric text throws.
                var exitCode = (AuthorityLevel)Enum.Parse(typeof(AuthorityLevel), modeInHex);

                return exitCode;
            }

            // An argument that does not contain the expected tool and task prefix throws rather
            // than defaulting to NotDefined.
            throw new Exception("Invalid argument");
        }

        /// <summary>
        /// Tool id placed at the start of the command lines built for upgrade calls and parsed by
        /// GetModeFromArgument.
        /// </summary>
        protected abstract string ExternalToolId { get; }

        public abstract bool CanPreview();

        protected abstract bool ConfirmCancel();

        protected abstract bool AreRequiredOptionsSet();

        #region Preview 3D

        /// <summary>
        /// Opens a 3D window showing all features of the current task, or reuses the one already
        /// opened. In edit mode nothing is opened if any 3D window exists at all. Failures are
        /// logged and reported to the user rather than thrown.
        /// </summary>
        protected void ShowPreview()
        {
            try
            {
                // Create a query for the preview road feature
                var selection = new QuadriSelection(Helper.EnsureCurrentModel().ModelId) { FeatureQuery = { SelectAll = true } };
                // Limits the selection to the current task's type; this needs a current task
                // definition, and a missing one lands in the catch block below.
                selection.ChoosenTaskDefinitionIds.Add(Helper.CurrentTaskDefinition.TaskTypeID);

                var wId = "Cyvovo.Novapoint.Core.UI.OSG.Window3D";
                    var windows = ApplicationBase.Instance.UI.WindowManager.FindAllWindowsByType(wId); 

                // In edit mode any open 3D window, including one not opened by this tool, stops a
                // new preview from opening.
                if (Options.IsEditMode && windows.Count > 0)
                   return;

                // m_wb is reused only while the window manager still lists it; a window closed by
                // the user leads to a new one being opened.
                if (!isExistingWindow(m_wb))
                    m_wb = OpenNewWindowForQuery(selection, wId, "Preview");
            }
            catch (Exception exc)
            {
                    m_Log.DebugFormat("Failed to open 3D window: " + exc.Message);
                UserLog.Error(UserCodeMessage(Resources.RoadDesignTool_FailedToOpen3dWindow, 14205));
            }
        }

        /// <summary>
        /// A null window or one no longer in the window manager's list counts as not existing.
        /// </summary>
        protected bool isExistingWindow(UiWindowBase window)
        {
            if (window == null)
                return false;

            return ApplicationBase.Instance.UI.WindowManager.Windows.Contains(window);
        }

        /// <summary>
        /// Looks up the window definition for the type and opens a new window bound to the query
        /// with the given title; a null query throws ArgumentNullException.
        /// </summary>
        private UiWindowBase OpenNewWindowForQuery(IQuery query, string windowType, string text)
        {
            if (query == null) throw new ArgumentNullException("query");

            UiWindowManager windowManager = ApplicationBase.Instance.UI.WindowManager;
            UiWindowDefinition windowDefinition = windowManager.FindWindowDefinitionByType(windowType);

            return NovapointCreator.Instance.OpenNewWindow(windowDefinition, query, text);
        }

        #endregion
        /// <summary>
        /// Makes sure a temporary task execution exists, creating one at most once. It throws when
        /// the tool is read-only.
        /// </summary>
        protected void EnsureTemporaryTaskExecution()
        {
            if (ReadOnly)
                throw new InvalidOperationException("Can not create temporary task when " + GetType().Name + " is in read-only mode.");

            if (Helper.IsTemporaryTaskPresent)
                return;

            // The new temporary execution takes over the current result query, so result lookups
            // keep finding the existing result after the switch.
            var resultQueryOld = Helper.CurrentTaskResultQuery;
            var temporaryTaskExecution = Helper.CreateTemporaryTask();
            temporaryTaskExecution.ResultQuery = resultQueryOld;
        }

        #region Actions

        /// <summary>
        /// The attribute names the guard method by string, so renaming a guard also needs this
        /// string updated.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanRoadDesignBuildRoadAction")]
        public void RoadDesignBuildRoadAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Build);
        }

        /// <summary>
        /// Building needs a writable tool, no failed upgrade, an active tool and all required
        /// options set.
        /// </summary>
        public bool CanRoadDesignBuildRoadAction()
        {
            if (ReadOnly || m_UpgradeFailed)
                return false;
            return IsActive && AreRequiredOptionsSet();
        }

        /// <summary>
        /// Each action below starts the design-model executable in one AuthorityLevel mode through
        /// the subclass's StartProcess.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartShowCrossSectionAction")]

        public void ShowCrossSectionAction()
        {
            StartProcess(AuthorityLevel.DesignModel_View_CrossSections);
        }

        /// <summary>
        /// Guard pattern shared by most view, data and export actions. A failed upgrade blocks the
        /// action. With no task definition, the action needs an active tool and the required
        /// options. A read-only task only needs an active tool, so it can still be viewed or
        /// exported without its options complete. Any other task needs both.
        /// </summary>
        public bool CanStartShowCrossSectionAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartDesignStandardAction")]

        public void DesignStandardAction()
        {
            StartProcess(AuthorityLevel.DesignModel_DesignStandard);
        }

        /// <summary>
        /// Like the build guard: a read-only tool or a failed upgrade disables the action.
        /// </summary>
        public bool CanStartDesignStandardAction()
        {
            if (ReadOnly || m_UpgradeFailed)
                return false;
            return IsActive && AreRequiredOptionsSet();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartPavementAction")]

        public void PavementAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_Pavement);
        }

        /// <summary>
        /// Same guard pattern as CanStartShowCrossSectionAction.
        /// </summary>
        public bool CanStartPavementAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartAdvancedPavementAction")]

        public void AdvancedPavementAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_AdvancedPavement);
        }

        public bool CanStartAdvancedPavementAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartLandscapingAction")]

        public void LandscapingAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_Landscaping);
        }

        public bool CanStartLandscapingAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }


        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartSightAnalysisAction")]
        public void SightAnalysisAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Tools_SightDistanceAnalysis);
        }

        public bool CanStartSightAnalysisAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartJunctionAction")]

        public void JunctionAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Tools_JunctionWizard);
        }

        /// <summary>
        /// The junction wizard also requires CanConfirm, so a running design-model or road process,
        /// or unacceptable km input, disables it.
        /// </summary>
        public bool CanStartJunctionAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (ReadOnly)
                return false;

            return IsActive && AreRequiredOptionsSet() && CanConfirm();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartSensivityAnalysisAction")]

        public void SensivityAnalysisAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Tools_SensitivityAnalysis);
        }

        /// <summary>
        /// Returns false in every case, so SensivityAnalysisAction is never enabled through its
        /// guard.
        /// </summary>
        public bool CanStartSensivityAnalysisAction()
        {
            return false;
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartRelocateChainageAction")]

        public void RelocateChainageAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Tools_RelocateChaiange);
        }

        /// <summary>
        /// A read-only tool or a failed upgrade disables chainage relocation.
        /// </summary>
        public bool CanStartRelocateChainageAction()
        {
            if (ReadOnly || m_UpgradeFailed)
                return false;

            return IsActive && AreRequiredOptionsSet();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartIllustrationSymbolsAction")]

        public void IllustrationSymbolsAction()
        {
            StartProcess(AuthorityLevel.DesignModel_View_IllustrationSymbols);
        }

        public bool CanStartIllustrationSymbolsAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartClosedDrainagesAction")]

        public void ClosedDrainagesAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_ClosedDrainages);
        }

        public bool CanStartClosedDrainagesAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartCrossSectionObjectsAction")]

        public void CrossSectionObjectsAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_DesignObjects);
        }

        public bool CanStartCrossSectionObjectsAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartPropertyBoundariesAction")]

        public void PropertyBoundariesAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_PropertyBoundaries);
        }

        public bool CanStartPropertyBoundariesAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartVerticalOverrideAction")]

        public void VerticalOverrideAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_Vertical_Override);
        }

        public bool CanStartVerticalOverrideAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartDitchDepthAction")]
        public void DitchDepthAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_DitchDepth);
        }

        public bool CanStartDitchDepthAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartRoundingAction")]

        public void RoundingAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_RoundingEtc);
        }

        public bool CanStartRoundingAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartSoddingAction")]

        public void SoddingAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_Sodding);
        }

        public bool CanStartSoddingAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartSubstructureAction")]

        public void SubstructureAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_Subgrade);
        }

        public bool CanStartSubstructureAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        /// <summary>
        /// Export needs the required options set and a current task definition, whose name becomes
        /// the proposed file name.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartParamExportAction")]

        public void ParamExportAction()
        {
            if (!AreRequiredOptionsSet())
            {
                UserLog.Error(UserCodeMessage(Resources.RoadDesignTool_CanNotExport, 14213));
                return;
            }

            var selected = AuthorityLevel.DesignModel_NotDefined;
            // The filter index is 1-based: index 1 (.dmi) selects SaveModelCopy and index 2 (.xml)
            // selects ExportParam.
            var saveFile = new SaveFileDialog();
            saveFile.Filter = @"Model files |*.dmi|" + @"Model indata XML |*.xml";
            saveFile.FileName = Helper.CurrentTaskDefinition.Name;
            saveFile.OverwritePrompt = true;

            if (saveFile.ShowDialog() == DialogResult.OK)
            {
                // The chosen path is stored before StartProcess, because GetArguments reads
                // m_ImExFileName to add the quoted -imexfile argument for these modes.
                m_ImExFileName = saveFile.FileName;

                if (1 == saveFile.FilterIndex)
                {
                    selected = AuthorityLevel.DesignModel_IO_SaveModelCopy;
                }
                else if (2 == saveFile.FilterIndex)
                {
                    selected = AuthorityLevel.DesignModel_IO_ExportParam;
                }

                // Nothing starts if the dialog is cancelled or no known filter index is returned.
                if (selected != AuthorityLevel.DesignModel_NotDefined)
                    StartProcess(selected);
            }
        }

        /// <summary>
        /// Without a task definition, export is enabled when the calculation basis query has at
        /// least one feature, rather than requiring the full option set.
        /// </summary>
        public bool CanStartParamExportAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && CalculationBasisHandler.CalcBasisQueryTool.Options.FeatureCount > 0;
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }


        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartParamImportAction")]

        public void ParamImportAction()
        {
            var selected = AuthorityLevel.DesignModel_NotDefined;
            var openFile = new OpenFileDialog();
            // Three filters map by 1-based index: 1 to ReadDMI, 2 to ReadIND and 3 to ImportParam.
            openFile.Filter = @"Model files|*.dmi|" + @"Model indata IND|*.ind|" + @"Model indata XML|*.xml";

            if (openFile.ShowDialog() == DialogResult.OK)
            {
                // m_ImExFileName is set as soon as a file is picked, even if the import is later
                // refused for a read-only task.
                m_ImExFileName = openFile.FileName;

                if (1 == openFile.FilterIndex)
                {
                    selected = AuthorityLevel.DesignModel_IO_ReadDMI;
                }
                else if (2 == openFile.FilterIndex)
                {
                    selected = AuthorityLevel.DesignModel_IO_ReadIND;
                }
                else if (3 == openFile.FilterIndex)
                {
                    selected = AuthorityLevel.DesignModel_IO_ImportParam;
                }
            }

            // Import starts when there is no task yet or when the task is writable; a read-only
            // task gets a user-log error instead.
            if (selected != AuthorityLevel.DesignModel_NotDefined)
            {
                if (null == Helper.CurrentTaskDefinition)
                    StartProcess(selected);
                else if (null != Helper.CurrentTaskDefinition && false == Helper.CurrentTaskDefinition.ReadOnly)
                    StartProcess(selected);
                else
                {
                    UserLog.Error(UserCodeMessage(Resources.RoadDesignTool_IndImport_TaskIsReadOnly, 14210));
                }
            }
        }

        /// <summary>
        /// After the upgrade check every branch returns IsActive, so import needs neither the
        /// required options nor a writable task at this stage; the read-only check happens in
        /// ParamImportAction.
        /// </summary>
        public bool CanStartParamImportAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive;
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive;
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartBuildSettingsAction")]

        public void BuildSettingsAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Build_Settings);
        }

        /// <summary>
        /// Same guard pattern as CanStartShowCrossSectionAction.
        /// </summary>
        public bool CanStartBuildSettingsAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartXlsExportAction")]

        public void XlsExportAction()
        {
            StartProcess(AuthorityLevel.DesignModel_IO_QuantitiesXLS);
        }

        /// <summary>
        /// Same guard pattern as CanStartShowCrossSectionAction.
        /// </summary>
        public bool CanStartXlsExportAction()
        {
            if (m_UpgradeFailed)
                return false;

            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();

            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        /// <summary>
        /// Shows the report dialog for the current task's station range and builds the quantity
        /// report from what the user chose. An alignment without locational attributes still allows
        /// a report but turns off manual sections and tells the user.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartQuantityReportAction")]
        public void QuantityReportAction()
        {
            var segment = GetSegment();

            var alignmentFeatureItem = GetCurrentAlignment();
            var allowManualSection = true;
            if (!IsValidAlignment(alignmentFeatureItem))
            {
                allowManualSection = false;
                UserLog.Info(Resources.QuantityReportInvalidAlignmentText);
            }

            var options = ExecuteReport(segment, allowManualSection);

            // A null result from ExecuteReport means no report is built.
            if (options != null)
            {
                var taskName = Helper.CurrentTaskDefinition.Name;
                // Get masse resulat from DM
                var userReport = BuildQuantityReportInfo(options, alignmentFeatureItem, options.Mode);
                QuantityServiceWrapper.BuildQuantityReport(options.Template, taskName, userReport);
            }
        }

        /// <summary>
        /// Passed to the report handler as its QA callback; it builds the report for exactly the
        /// range given in options, using the QA section mode.
        /// </summary>
        public void RunQuantityReportQAMode(GenerateReportOptions options)
        {
            var taskName = Helper.CurrentTaskDefinition.Name;

            var alignmentFeatureItem = GetCurrentAlignment();
            var userReport = BuildQuantityReportInfo(options, alignmentFeatureItem, GenerateReportOptions.SectionMode.QAMode);
            QuantityServiceWrapper.RunQuantityReportQAMode(options.Template, taskName, userReport);
        }
        
        /// <summary>
        /// Collects the task's road and calculation basis features, the reference alignment, its
        /// start station and length, and a list of segments. It packs them into a single
        /// QuantityReportInfo and returns that as a one-item list.
        /// </summary>
        private List<QuantityReportInfo> BuildQuantityReportInfo(GenerateReportOptions options, QuadriFeatureItem alignment, GenerateReportOptions.SectionMode sectionMode)
        {
            var taskGUID = Helper.CurrentTaskDefinition.GUID.ToString();
            var quadriModel = Helper.GetCurrentModel();
            var roadQuantityHelper = new RoadQuantityHelper();

            var interestingFeatures = roadQuantityHelper.QueryRoadAndCalculationBasis(taskGUID, quadriModel);
            var quantityReport = new QuantityReportInfo();

            quantityReport.InterestingFeatures = interestingFeatures;
            quantityReport.AlignmentFeature = alignment;
            quantityReport.TaskGUID = taskGUID;
            quantityReport.StartStationOfAlign = roadQuantityHelper.GetStationStartFromAlignment(taskGUID, quadriModel);
            quantityReport.AlignmentLength = roadQuantityHelper.GetAlignmentLength(taskGUID, quadriModel);
            quantityReport.FullLength = options.FullLength;
            roadQuantityHelper.ValidateStation(taskGUID, quadriModel);

            // CalculateInterval builds segments from absolute stations between the start and the
            // end. FixedInterval cuts the range into steps of options.FixedInterval. Any other
            // mode, QA included, gets one segment.
            List<Segment> sections = null;
            if (sectionMode == GenerateReportOptions.SectionMode.CalculateInterval)
                sections = roadQuantityHelper.GenerateSegments(taskGUID, quadriModel, RoadQuantityHelper.StationType.Absolute, options.SectionStart, options.SectionEnd);
            else if (sectionMode == GenerateReportOptions.SectionMode.FixedInterval)
                sections = roadQuantityHelper.GenerateSegments(taskGUID, quadriModel, options.SectionStart, options.SectionEnd, options.FixedInterval);
            else
            {
                // If QA mode, sections should only contain the given from & to station
                sections = new List<Segment>();
                // Example: start 100 and end 250 give one segment with station 100, from 100 and
                // to 250.
                sections.Add(new Segment { station = options.SectionStart, from = options.SectionStart, to = options.SectionEnd});
            }

            // Segments are converted first and their station texts are filled in afterwards, since
            // FillStationFormat only edits the converted list.
            quantityReport.SegmentationList = CreateSegmentData(sections);
            FillStationFormat(quantityReport.SegmentationList);

            var result = new List<QuantityReportInfo>();
            result.Add(quantityReport);
            return result;
        }

        /// <summary>
        /// Each call creates a new RoadQuantityHelper and looks the reference alignment up from the
        /// current task GUID; this needs a current task definition.
        /// </summary>
        private QuadriFeatureItem GetCurrentAlignment()
        {
            var taskGuid = Helper.CurrentTaskDefinition.GUID.ToString();
            var quadriModel = Helper.GetCurrentModel();
            var roadQuantityHelper = new RoadQuantityHelper();

            var alignment = roadQuantityHelper.GetReferenceAlignment(taskGuid, quadriModel);

            return alignment;
        }

        /// <summary>
        /// Returns the current task's station range as a Segment, which QuantityReportAction uses
        /// as the dialog's default from and to values.
        /// </summary>
        private Segment GetSegment()
        {
            var taskGuid = Helper.CurrentTaskDefinition.GUID.ToString();
            var quadriModel = Helper.GetCurrentModel();
            var roadQuantityHelper = new RoadQuantityHelper();

            return roadQuantityHelper.GetStationFromTo(taskGuid, quadriModel);
        }

        /// <summary>
        /// An alignment counts as valid only if it exists and has at least one locational
        /// attribute; null or empty attributes make it invalid.
        /// </summary>
        private bool IsValidAlignment(QuadriFeatureItem alignment)
        {
            if (alignment == null)
                return false;
            if (alignment.LocationalAttributes == null)
                return false;
            return alignment.LocationalAttributes.Count != 0;
        }

        /// <summary>
        /// Opens the report control with the segment bounds, the road configuration and a station
        /// equation helper, and returns its options; the handler gets RunQuantityReportQAMode as
        /// its QA callback.
        /// </summary>
        protected virtual GenerateReportOptions ExecuteReport(Segment segment, bool isValidSection)
        {
            var handler = new GenerateReportHandler
            {
                RunQAMode = RunQuantityReportQAMode
            };
            var stationEquationHelper = CreateStaEqationHelper();
            var options = handler.ExecuteReportControl(segment.from, segment.to, GenerateReportHandler.RoadConfig, isValidSection, stationEquationHelper);

            return options;
        }

        /// <summary>
        /// Copies the from, to and station values one to one and leaves every format text empty;
        /// FillStationFormat may fill them in later.
        /// </summary>
        protected virtual List<BuildQuanitySegmentData> CreateSegmentData(List<Segment> segments)
        {
            var quantitySegments = new List<BuildQuanitySegmentData>();
            foreach (var item in segments)
            {
                var qt = new BuildQuanitySegmentData();
                qt.From = item.from; qt.FromFormat = "";
                qt.To = item.to; qt.ToFormat = "";
                qt.Station = item.station; qt.StationFormat = "";

                quantitySegments.Add(qt);
            }
            return quantitySegments;
        }

        /// <summary>
        /// Format texts are filled only when the reference alignment has a station equation;
        /// otherwise they stay empty strings.
        /// </summary>
        protected virtual void FillStationFormat(List<BuildQuanitySegmentData> quantitySegments)
        {
            var staEquationHelper = CreateStaEqationHelper();
            if (staEquationHelper.HasStationEquation())
            {
                foreach (var segment in quantitySegments)
                {
                    segment.FromFormat = staEquationHelper.GetStaEquation(segment.From).ToString();
                    segment.StationFormat = staEquationHelper.GetStaEquation(segment.Station).ToString();
                    segment.ToFormat = staEquationHelper.GetStaEquation(segment.To).ToString();
                }
            }
        }

        
        /// <summary>
        /// Builds a fresh helper bound to the current task's reference alignment on each call, so
        /// it reflects the alignment as it is now.
        /// </summary>
        protected StationEquationHelper CreateStaEqationHelper()
        {
            var taskGuid = Helper.CurrentTaskDefinition.GUID.ToString();
            var quadriModel = Helper.GetCurrentModel();
            var roadQuantityHelper = new RoadQuantityHelper();

            var alignment = roadQuantityHelper.GetReferenceAlignment(taskGuid, quadriModel);
            var staEquationHelper = new StationEquationHelper();
            staEquationHelper.SetAlignment(alignment);

            return staEquationHelper;
        }

        /// <summary>
        /// Same guard pattern as CanStartShowCrossSectionAction.
        /// </summary>
        public bool CanStartQuantityReportAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartCrossSectionDraftExportAction")]

        public void CrossSectionDraftExportAction()
        {
            StartProcess(AuthorityLevel.DesignModel_IO_RoughCrossSectionDWG);
        }

        /// <summary>
        /// Same guard pattern as CanStartShowCrossSectionAction.
        /// </summary>
        public bool CanStartCrossSectionDraftExportAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }

        /// <summary>
        /// This action starts the stakeout export mode.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartRoadToolSettingsAction")]

        public void RoadToolSettingsAction()
        {
            StartProcess(AuthorityLevel.DesignModel_IO_StakeoutExport);
        }

        /// <summary>
        /// Same guard pattern as CanStartShowCrossSectionAction.
        /// </summary>
        public bool CanStartRoadToolSettingsAction()
        {
            if (m_UpgradeFailed)
                return false;
            if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;

            return IsActive && AreRequiredOptionsSet();
        }
        #endregion

        /// <summary>
        /// Fixed subfolder of the application startup path; both the upgrade and StartAppSync run
        /// the executable with this folder as the working directory.
        /// </summary>
        public static string GetWorkingDirectory()
        {
            return Path.Combine(Application.StartupPath, @"NP_Acad\Binaries");
        }

        /// <summary>
        /// Runs the design-model executable with the given arguments and blocks inside the progress
        /// manager until it exits. The exit code is not checked, and exceptions are logged rather
        /// than rethrown, so a caller cannot tell a failed run from a successful one.
        /// </summary>
        protected void StartAppSync(AuthorityLevel mode, string arguments)
        {
            try
            {
                string progressItemText;
                ProgressFlags progressFlags;
                // The two km modes show an indeterminate progress only, without cancel or a
                // task-list entry. ClearResult and every other mode are cancelable and shown in
                // the task list; they differ only in the message text.
                switch (mode)
                {
                    case AuthorityLevel.DesignModel_Railway_KM_Calculator:
                        progressFlags = ProgressFlags.Indeterminate;
                        progressItemText = Resources.RailwayKmCalculatorProgressText;
                        break;
                    case AuthorityLevel.DesignModel_Railway_KM_Format:
                        progressFlags = ProgressFlags.Indeterminate;
                        progressItemText = Resources.RailwayKmConversionProgressText;
                        break;
                    case AuthorityLevel.DesignModel_ClearResult:
                        progressFlags = ProgressFlags.Cancelable | ProgressFlags.ShowInTaskList | ProgressFlags.Indeterminate;
                        progressItemText = Resources.ClearResultProgressText;
                        break;
                    default:
                        progressFlags = ProgressFlags.Cancelable | ProgressFlags.ShowInTaskList | ProgressFlags.Indeterminate;
                        progressItemText = Resources.BuildingTaskProgressText;
                        break;
                }

                var process = new Process
                {
                    EnableRaisingEvents = true,
                    StartInfo =
                    {
                        FileName = Options.DesignModelExeFile,
                        WorkingDirectory = GetWorkingDirectory(),
                        Arguments = arguments
                    }
                };

                Log.DebugFormat("Starting design module '{0} {1}'", GetWorkingDirectory(), arguments);
                // The stopwatch starts before the progress call, so the build time it logs
                // includes the progress startup as well as the process run.
                var sw = Stopwatch.StartNew();
                ApplicationBase.Instance.ProgressManager.StartProgress(
                    progressFlags,
                    progressItem =>
                    {
                        progressItem.SetMessage(progressItemText);
                        process.Start();
                        process.WaitForExit();
                        m_Log.DebugFormat("DesignModelStartup.exe has exited from mode: " + mode + " (" + ((int)mode) + ")");
                        if (mode == AuthorityLevel.DesignModel_Build)
                        {
                            Log.InfoFormat("DesignModel_Build exited after {0}ms ", sw.ElapsedMilliseconds);
                        }

                        return true;
                    }
                );

            }
            catch (Exception exc)
            {
                // Only the message is logged; the stack trace and the exception type are dropped.
                Log.Error("RoadDesignTool: " + exc.Message);
            }
        }

        /// <summary>
        /// Builds the command line "toolId -t &lt;task&gt; -mode &lt;number&gt;". Example: toolId
        /// "2" with DesignModel_Build gives "2 -t &lt;Base64 GUID&gt; -mode 4001". It throws when a
        /// task is needed and there is no current task definition.
        /// </summary>
        protected string GetArguments(string toolId, AuthorityLevel mode)
        {
            switch (mode)
            {
                // The three road-design standard modes do not need a task and send "-t 0". They
                // add " -param" with the country code when it is not empty. Example: country "ab"
                // with RoadDesignDefault gives "2 -t 0 -mode 2102 -param ab".
                case AuthorityLevel.DesignModel_RoadDesignStandards:
                case AuthorityLevel.DesignModel_RoadDesignDefault:
                case AuthorityLevel.DesignModel_RoadDesignClassifications:
                    // Side effect: the country code read here is kept in m_countryCode.
                    m_countryCode = Novapoint.Instance.Environment.CountryCode;
                    var paramArg = m_countryCode.Length > 0 ? " -param " + m_countryCode : string.Empty;
                    var arguments = string.Format("{0} -t 0 -mode {1}", toolId, (int)mode) + paramArg;
                    return arguments;
                // The km template mode also uses "-t 0" but never adds a country parameter.
                case AuthorityLevel.DesignModel_Railway_KM_Template:
                    return string.Format("{0} -t 0 -mode {1}", toolId, (int)mode);
            }

            var taskDef = Helper.CurrentTaskDefinition;
            if (taskDef == null)
                throw new InvalidOperationException("No task available");

            // The executable receives the task GUID as its 16 bytes in Base64, which is the form
            // GetModeFromArgument expects to find.
            var guid = Convert.ToBase64String(taskDef.GUID.ToByteArray());

            switch (mode)
            {
                // The import and export modes add the path left in m_ImExFileName by the file
                // dialogs, in quotes so paths with spaces stay one argument.
                case AuthorityLevel.DesignModel_IO_ReadIND:
                case AuthorityLevel.DesignModel_IO_ReadDMI:
                case AuthorityLevel.DesignModel_IO_SaveModelCopy:
                case AuthorityLevel.DesignModel_IO_ImportParam:
                case AuthorityLevel.DesignModel_IO_ExportParam:
                    return string.Format("{0} -t {1} -mode {2} -imexfile \"{3}\"", toolId, guid, (int)mode, m_ImExFileName);
                default:
                    return string.Format("{0} -t {1} -mode {2}", toolId, guid, (int)mode);
            }
        }

        /// <summary>
        /// Used for the initial read and queued by CallForUpgrade after a pre-1930 upgrade; it
        /// passes NotDefined, the same mode as GetChangedAttributesFromFile.
        /// </summary>
        protected void GetInitAttributesFromFile()
        {
            GetAttributesFromFile(RoadDesignToolMode.RoadDesignToolMode_NotDefined);
        }

        protected void GetChangedAttributesFromFile()
        {
            GetAttributesFromFile(RoadDesignToolMode.RoadDesignToolMode_NotDefined);
        }

        /// <summary>
        /// The only wrapper that passes a specific mode, used after an IND file has been read.
        /// </summary>
        protected void GetChangedAttributesFromFileForReadIND()
        {
            GetAttributesFromFile(RoadDesignToolMode.RoadDesignToolMode_TemplateDefaultRoadReadIND);
        }
        /// <summary>
        /// Implemented by each subclass to read the executable's results back into the tool; the
        /// mode tells it which reading case applies.
        /// </summary>
        protected abstract void GetAttributesFromFile(RoadDesignToolMode roadDesignMode);

        /// <summary>
        /// Every action that starts an AuthorityLevel goes through this, so the subclass decides
        /// how the mode runs, for example by building arguments with GetArguments and calling
        /// StartAppSync.
        /// </summary>
        protected abstract void StartProcess(AuthorityLevel mode);

        /// <summary>
        /// Forwards to the static m_Log, so every logging call in the class goes to the same
        /// RoadToolBase logger.
        /// </summary>
        private static log4net.ILog Log => m_Log;

        private static IUserLog m_UserLog;
        /// <summary>
        /// Created on first use and then shared by all instances. Inside this getter
        /// GetCurrentMethod returns the property accessor, so the logger is always keyed to
        /// RoadToolBase, even for subclasses.
        /// </summary>
        private static IUserLog UserLog => m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType));
    }
}
