/*
 * Drives a railway design task by keeping a set of railway options in step with a task serializer.
 * The building, km conversion and wizard work is handed to an external executable, started with
 * arguments for each mode. InitializeOptions fills the options from the serializer and picks a
 * tool mode. Enter refreshes chainages and the reference alignment timestamp. Preview and Confirm
 * decide whether to rebuild using change flags, a comparison with freshly deserialized options,
 * and a snapshot of ribbon values. Synchronous starts block behind a progress item, while
 * asynchronous starts hand the exit to ExeExited. Km stationing is converted through a _KmData.xml
 * file stored under the model path for the current task.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Action = System.Action;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.Extensions.Design.Handlers;
using Cyvovo.Beldalio.Extensions.Design.Properties;
using Resources = Cyvovo.Novapoint.Extensions.Design.Properties.Resources;
using Cyvovo.Novapoint.Extensions.Design.TaskPerformers;
using Cyvovo.Beldalio.Extensions.Design.Tools.UI;
using Cyvovo.Beldalio.Core.IO;
using log4net;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools.Controls;
using RibbonResources = Cyvovo.Novapoint.Extensions.Design.Properties.RibbonResources;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
    using Core = Cyvovo.Novapoint.Core;

    /// <summary>
    /// Railway design tool.
    /// </summary>
    public class RailwayTool : RoadToolBase
    {
        /// <summary>
        /// The log.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Possible modes of processing of stationing values
        /// </summary>
        public enum StationingConversionMode
        {
            Continous2KM,
            KM2Continous
        };

        #region Private fields

        // Init data - used by ribbon and other widgets to be able to determine if any data is changed since last build
        private int m_initTracksValue;
        private int m_initDoubleTrackTaskId;
        private int m_initSideValue;
        private double m_initOffset;
        private bool m_initVerticalAlignRefTrackOnly;

        /// <summary>
        /// Decimal separator of the current culture, set in Enter from the text of 1.1, for example
        /// ',' in a culture that writes "1,1". StartAppSync puts it in place of '.' in km strings
        /// read from the calculator temp file.
        /// </summary>
        private char m_decimalChar;

        #endregion Private fields

        #region Private properties

        /// <summary>
        /// Gets the Log instance.
        /// </summary>
        private static ILog Log
        {
            get { return m_Log; }
        }

        private static IUserLog s_UserLog;
        /// <summary>
        /// Created on first use through ApplicationBase and kept in the static field, so all
        /// instances of this tool share one user logger.
        /// </summary>
        private static IUserLog UserLog
        {
            get { return s_UserLog ?? (s_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }
        #endregion Private properties

        #region Tool override methods and properties

        /// <summary>
        /// Initializes a new instance of the RailwayTool class.
        /// </summary>
        public RailwayTool()
            : base(new RailwayOpener(), new RailwayToolOptions())
        {
            // These subscriptions let edits made in the shared calculation basis and illustration
            // object query tools set the change flags that HasToolOptionsChanged and Confirm read.
            CalculationBasisHandler.CalcBasisQueryTool.Options.Changed += CalcBasisOptions_Changed;
            CalculationBasisHandler.IllustrationObjectsQueryTool.Options.Changed += IllustrationObjects_Changed;
        }

        /// <summary>
        /// ExternalToolId to be used in command line argument
        /// </summary>
        protected override string ExternalToolId
        {
            // Passed to GetArguments on every external start and to GetModeFromArgument when an
            // asynchronous process exits, so the same value is used in both directions.
            get { return "4"; }
        }

        /// <summary>
        /// Gets Options
        /// </summary>
        public new RailwayToolOptions Options
        {
            get
            {
                // The constructor hands the base a RailwayToolOptions instance, which is what
                // makes this cast hold.
                return (RailwayToolOptions)base.Options;
            }
        }

        /// <summary>
        /// Creates task serializer, either new or from file.
        /// </summary>
        /// <returns>The .NET TaskSerializerBase object.</returns>
        protected override Core.TaskSerializerBase CreateTaskSerializer()
        {
            // InitializeOptions, HasToolOptionsChanged and StoreOptions all cast the serializer to
            // RailwayTaskSerializer, so this factory must return that type.
            return new Core.IO.RailwayTaskSerializer();
        }

        /// <summary>
        /// Initializes options.
        /// </summary>
        /// <param name="taskSerializer">Task serializer.</param>
        protected override void InitializeOptions(Core.TaskSerializerBase taskSerializer)
        {
            RailwayToolOptions railwayOptions = Options;
            railwayOptions.EnableControls = true;
            railwayOptions.IsEditMode = false;

            var serializer = (Core.IO.RailwayTaskSerializer)taskSerializer;

            // Paired with EndUpdate in the finally block, so the options leave update mode even
            // when the read-only branch returns early or an exception escapes.
            railwayOptions.BeginUpdate();
            try
            {
                var priorityControlHelper = new PriorityControlHelper();
                // The repriority task list is copied from the serializer before base
                // initialization runs.
                Options.PriorityControlOptions.RepriotizeFeatureListTask = serializer.RepriotizeFeatureListTaskBasis;
                base.InitializeOptions(taskSerializer);
                // Reads chainages, tracks, side, offset, km and build flags into the live options.
                // DoBuild is then set to true, whatever value was stored.
                DeserializeRailwayOptions(serializer, railwayOptions);
                m_hasDeserialized = true;
                railwayOptions.DoBuild = true;

                // A read-only task disables the controls and returns at once. The finally block
                // still ends the update, clears the flags and takes the ribbon snapshot, but
                // prioritisation, phase and generic attributes are not loaded in that case.
                if (ReadOnly)
                {
                    railwayOptions.EnableControls = false;
                    return;
                }
                else if (Helper.InEditMode)
                {
                    // Edit mode picks between the two edit modes. A task marked IsNewRoadTool
                    // (Confirm sets it) or one with a reference alignment GUID gets
                    // RoadDesignToolMode_EditPost1930; any other gets
                    // RoadDesignToolMode_EditPre1930.
                    railwayOptions.IsEditMode = true;
                    if (railwayOptions.IsNewRoadTool || railwayOptions.ReferenceAlignmentTaskGuid != Guid.Empty)
                        m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_EditPost1930;
                    else
                        m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_EditPre1930;
                }
                else
                {
                    // IsFromTemplate is true only while the template branch runs and is set back
                    // to false at its end, before prioritisation is set up.
                    Options.IsFromTemplate = true;
                    if (railwayOptions.MainProjectFileName != null)
                    {
                        if ((railwayOptions.MiscProjectFiles.Length > 0))
                        {
                            // A template built from an existing model starts the
                            // general-properties process behind a progress item, stores the
                            // options and requests the existing result. Other templates just take
                            // the default road mode.
                            if (railwayOptions.IsFromExisting)
                            {
                                // Initialize From Existing model
                                InitializeGeneralProperties_Sync();
                                StoreOptions();
                                railwayOptions.EnableControls = true;
                                m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_TemplateFromExisting;
                                RequestExistingResult();
                            }
                            else
                            {
                                m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_TemplateDefaultRoad;
                            }

                            // A template whose attachments include a _KmData.xml file is treated
                            // as km-stationed even if the stored flag was off.
                            if (!railwayOptions.IsKm)
                            {
                                if (HasKMFile(railwayOptions.MiscProjectFiles))
                                    railwayOptions.IsKm = true;
                            }

                            // Km mode is used only when the reference alignment GUID is found
                            // somewhere under the model's task root. Start and end chainage then
                            // get paired km strings: each value is formatted with three decimals
                            // and looked up in the km table. If km mode is off or the alignment is
                            // missing, the km file is dropped from the attachments instead.
                            if (railwayOptions.IsKm && AlignmentIsInModel(railwayOptions.ReferenceAlignmentTaskGuid, false, Helper.EnsureCurrentModel().TaskRoot))
                            {
                                var kmPlusM = StationingContinous2Km(Options.StartChainage);
                                Options.StartChainagePair = new StationingPair(Options.StartChainage, kmPlusM);
                                
                                var endKmPlusM = StationingContinous2Km(Options.EndChainage);
                                Options.EndChainagePair = new StationingPair(Options.EndChainage, endKmPlusM);
                            }
                            else
                            {
                                railwayOptions.MiscProjectFiles = RemoveKMFile(railwayOptions.MiscProjectFiles);
                            }
                        }
                    }

                    Options.IsFromTemplate = false;
                }

                // Runs for both edit and template paths once the mode is chosen. It seeds
                // prioritisation from the calculation basis query and the stored overlap order,
                // limited to alignments.
                priorityControlHelper.InitializePrioritation(CalculationBasisHandler.CalcBasisQueryTool.Options.SelectionQuery, serializer.RepriotizeFeatureListTaskBasis,
                                serializer.UserDefinedOrderForOverlappingTaskBasis, "", this.Options.PriorityControlOptions, Helper.EnsureCurrentModel(), PriorityFilter.Alignment);

                // Phase and generic attributes are taken from the serializer only after
                // prioritisation, so a read-only task, which has already returned, keeps its
                // defaults.
                this.Options.Phase = serializer.Phase;
                this.Options.GenericAttributeOption.Deserialize(serializer.GenericProperties);

                if (Log.IsDebugEnabled)
                    Log.DebugFormat("InitializeOptions - MainProjectFile: {0}", railwayOptions.MainProjectFileName);
            }
            finally
            {
                // All change flags are cleared and the ribbon snapshot is taken from the values
                // just loaded. The flags and ribbonDataChanged therefore report only edits made
                // after opening.
                railwayOptions.EndUpdate();
                m_CalcBasisChanged = false;
                m_IllustrationObjectsChanged = false;
                m_GenericAttributesChanged = false;
                m_PhaseChanged = false;
                resetInitData();
            }
        }
        #endregion Tool override methods and properties

        /// <summary>
        /// Guard for SelectSettings. Unlike preview, it does not depend on ReadOnly, only on the
        /// upgrade having succeeded.
        /// </summary>
        public bool CanSelectSettings()
        {
            return !m_UpgradeFailed;
        }

        /// <summary>
        /// Opens the combined phase, general and priority settings dialog. On OK it raises the
        /// change flags that HasToolOptionsChanged reads, which makes Confirm rebuild or clear
        /// results.
        /// </summary>
        [ActionMethod("Settings", AllowedToRunMethodName="CanSelectSettings")]
        public void SelectSettings()
        {
            #region store data for later changes check
            // The dialog is given the live priority and generic attribute objects. The comparisons
            // after it therefore need copies taken before it opens: a new list for the priority
            // order and a new item per generic property.
            var origPriority = new List<TaskDependency>();
            origPriority.AddRange(Options.PriorityControlOptions.UserDefinedOrderForOverlappingTask);
            var origUserProperties = new List<Cyvovo.Novapoint.Core.Tools.Controls.GenericPropertyItem>();
            foreach (var currItem in Options.GenericAttributeOption.GenericPropertyItems)
            {
                origUserProperties.Add(new Cyvovo.Novapoint.Core.Tools.Controls.GenericPropertyItem()
                {
                    Description = currItem.Description,
                    Name = currItem.Name,
                    Value = currItem.Value,
                    Type = currItem.Type
                });
            }
            #endregion

            // Phase is compared by string value after the dialog. A cancelled dialog leaves every
            // flag as it was.
            string phase = Options.Phase;
            var settingsMainForm = new SettingsMainForm((int)SettingsMainForm.SettingsDisplayMode.GeneralMode, Options.Phase,
                Options.PriorityControlOptions, Options.GenericAttributeOption, Helper.EnsureCurrentModel(), SettingType.PhaseGeneralAndPriority, true);
            if (settingsMainForm.ShowDialog() == DialogResult.OK)
            {
                Options.Phase = settingsMainForm.GetPhase();

                if (phase != Options.Phase)
                    m_PhaseChanged = true;

                if (IsPriorityChanged(origPriority, Options.PriorityControlOptions.UserDefinedOrderForOverlappingTask))
                {
                    // it is in fact the priority that changed, but since this is controlled by calc basis from the logic we set it here to update calbasis 
                    m_CalcBasisChanged = true;
                }

                // Any difference in the generic property items, as judged by
                // IsGenericAttributesChanged, marks the attributes changed so they are connected
                // to the result features again after the next build.
                if (IsGenericAttributesChanged(origUserProperties, Options.GenericAttributeOption.GenericPropertyItems))
                    m_GenericAttributesChanged = true;
            }
        }

        /// <summary>
        /// Depth-first search of the task tree for a task definition with the given GUID. A match
        /// at the current level returns true at once. A match in a subfolder comes back through
        /// AlignmentIsFound; the loop still visits the remaining siblings, but later recursive
        /// calls get the true value and return it unchanged, so the result stays true.
        /// </summary>
        private bool AlignmentIsInModel(Guid referenceAlignmentTaskGuid, bool AlignmentIsFound, ITaskFolder taskFolder)
        {
            foreach (ITaskType task in taskFolder.SubTaskTypes)
            {
                var taskDef = task as QuadriTaskDefinition;
                if (taskDef != null)
                {                    
                    var fol = task.ParentFolder as QuadriTaskFolder;
                    
                    Log.Info(taskDef.GUID.ToString() + " - " + taskDef.Name);
                    if (taskDef.GUID == referenceAlignmentTaskGuid)
                    {
                        return true;
                    }
                }

                var folder = task as ITaskFolder;
                if (folder != null)
                {
                    AlignmentIsFound = AlignmentIsInModel(referenceAlignmentTaskGuid, AlignmentIsFound, folder);
                }
            }


            return AlignmentIsFound;
        }

        /// <summary>
        /// Removes only the first attachment whose path contains _KmData.xml, by its index, and
        /// returns a new array. Example: {a.dwg, x_KmData.xml, b.txt} gives {a.dwg, b.txt}. With no
        /// match the same array instance is returned.
        /// </summary>
        private string[] RemoveKMFile(string[] attachmentFiles)
        {
            int indexToRemove = 0;
            foreach (string fil in attachmentFiles)
            {
                if (fil.Contains("_KmData.xml"))
                    return attachmentFiles.Where((source, index) => index != indexToRemove).ToArray();
                indexToRemove++;
            }
            return attachmentFiles;
        }               

        /// <summary>
        /// Plain substring test, so a path counts if it contains _KmData.xml anywhere, folder names
        /// included.
        /// </summary>
        private bool HasKMFile(string[] attachmentFiles)
        {
            foreach (string fil in attachmentFiles)
            {
                if (fil.Contains("_KmData.xml"))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the external executable in general-properties mode and waits for it inside a
        /// progress item. Nothing happens while any process with the startup process name is
        /// running, and a read-only task throws instead.
        /// </summary>
        protected void InitializeGeneralProperties_Sync()
        {
            Process[] processes = Process.GetProcessesByName(Options.DesignModelStartupProcessName);
            if (processes.Length != 0)
            {
                return;
            }
            else
            {
                if (ReadOnly)
                    throw new InvalidOperationException("InitalizeGeneralProperties not allowed in read-only mode");


                // The temporary task execution and stored options are set up before the arguments
                // are built and the process starts, so the process is launched after the current
                // values are written.
                EnsureTemporaryTaskExecution();
                StoreOptions();

                string args = GetArguments(ExternalToolId, RoadToolBase.AuthorityLevel.DesignModel_General_Properties);

                try
                {
                    Process process = new Process();
                    process.EnableRaisingEvents = true;
                    
                    process.StartInfo.FileName = Options.DesignModelExeFile;
                    process.StartInfo.WorkingDirectory = GetWorkingDirectory();
                    process.StartInfo.Arguments = args;

                    Log.DebugFormat("Starting design module '{0} {1} {2}'", GetWorkingDirectory(), Options.DesignModelExeFile, args);


                    // The delegate starts the process and blocks on WaitForExit inside the
                    // progress item. Reading the general attributes afterwards is posted to the
                    // main form with BeginInvoke, so it runs on the UI thread rather than inside
                    // the delegate.
                    ApplicationBase.Instance.ProgressManager.StartProgress(
                        ProgressFlags.HasProgressBar,
                        delegate(IProgressItem progressItem)
                        {
                            process.Start();
                            process.WaitForExit();
                            m_Log.DebugFormat("DesignModelStartup.exe has exited from mode: " + RoadToolBase.AuthorityLevel.DesignModel_General_Properties.ToString() + " (" + ((int)RoadToolBase.AuthorityLevel.DesignModel_General_Properties).ToString() + ")");
                            ApplicationBase.Instance.MainForm.BeginInvoke(new Action(GetInitAttributesFromFile));
                            return true;
                        });
                }
                catch (Exception e)
                {
                    Log.Error("RoadDesignTool: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Left empty, so option change events do not trigger the base handling here. Change
        /// detection relies on the explicit flags and on HasToolOptionsChanged.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Any calculation basis change marks the basis as changed. When the sender is a feature
        /// query tool's options, the priority input is rebuilt from its selection query, limited to
        /// alignments.
        /// </summary>
        private void CalcBasisOptions_Changed(object sender, EventArgs e)
        {
            // Special for priority control in selection tool. 
            m_CalcBasisChanged = true;
            var options = sender as Core.Tools.FeatureQueryToolOptions;
            if (options != null)
            {
                PriorityControlHelper priorityControlHelper = new PriorityControlHelper();
                priorityControlHelper.SetPrioritationInput(options.SelectionQuery, Options.PriorityControlOptions, Helper.EnsureCurrentModel(), PriorityFilter.Alignment);
            }
        }

        /// <summary>
        /// Only sets the flag. HasToolOptionsChanged later turns it into a rebuild in Confirm or a
        /// prompt in ConfirmCancel.
        /// </summary>
        private void IllustrationObjects_Changed(object sender, EventArgs e)
        {
            // Special for IllustrationObject in selection tool. 
            m_IllustrationObjectsChanged = true;
        }


        [ActionMethod(DefaultText = "Preview", AllowedToRunMethodName = "CanPreview")]
        public void Preview()
        {
            // Without a current model there is nothing to build or show, so preview quietly does
            // nothing.
            var currentModel = Helper.GetCurrentModel();
            if (currentModel == null)
                return;

            // Asynchronous rendering is switched off for the whole build and preview and restored
            // in the outer finally, even if the build throws.
            bool saveRenderingEnabled = OsgCommonSettings.Default.AsynchronousRenderingEnabled;
            OsgCommonSettings.Default.AsynchronousRenderingEnabled = false;
            try
            {
                currentModel.BeginUpdate();
                try
                {
                    // A change to tracks, double-track task id, side, offset or the vertical flag
                    // since the last snapshot triggers a build with typical cross-sections,
                    // followed by a new snapshot. A template-from-existing tool gets the plain
                    // build even when ribbon values changed.
                    if (ribbonDataChanged() && 
                        m_roadDesignToolMode != RoadDesignToolMode.RoadDesignToolMode_TemplateFromExisting)
                    {
                        BuildModel(AuthorityLevel.DesignModel_Build_With_TypicalCS);
                        resetInitData();
                    }
                    else
                        BuildModel(AuthorityLevel.DesignModel_Build);

                    // Every flag, including m_optionsChangedFromExe, is cleared here. A following
                    // Confirm therefore decides only by comparing the live options with the stored
                    // ones.
                    m_CalcBasisChanged = false;
                    m_IllustrationObjectsChanged = false;
                    m_GenericAttributesChanged = false;
                    m_PhaseChanged = false;
                    m_optionsChangedFromExe = false;

                    ConnectPhaseAndGenericAttributeToResultFeature(Options.Phase, Options.GenericAttributeOption);
                }
                finally
                {
                    currentModel.EndUpdate();
                }

                // ShowPreview runs after EndUpdate so it sees the model with the update finished.
                ShowPreview();
            }
            finally
            {
                OsgCommonSettings.Default.AsynchronousRenderingEnabled = saveRenderingEnabled;
            }
        }

        /// <summary>
        /// Preview needs a successful upgrade, a writable task and the required options: a
        /// reference alignment, a chainage range and a complete track setup.
        /// </summary>
        public override bool CanPreview()
        {
            if (m_UpgradeFailed || ReadOnly)
                return false;
            else
                return AreRequiredOptionsSet();
        }

        protected override void Confirm(ref bool doConfirm)
        {
            if (Log.IsDebugEnabled)
            {
                Log.DebugFormat("Confirm - [MainProjectFile: {0}", Options.MainProjectFileName);
                Log.DebugFormat("Confirm - [m_optionsChangedFromExe: {0}", m_optionsChangedFromExe);
                Log.DebugFormat("Confirm - [m_CalcBasisChanged:{0}", m_CalcBasisChanged);
                Log.DebugFormat("Confirm - [m_IllustrationObjectsChanged:{0}", m_IllustrationObjectsChanged);
                Log.DebugFormat("Confirm - [m_GenericAttributesChanged:{0}", m_GenericAttributesChanged);
                Log.DebugFormat("Confirm - [m_PhaseChanged:{0}", m_PhaseChanged);
                Log.DebugFormat("Confirm - [m_referenceAlignmentChangedFromAcad: {0}", m_referenceAlignmentChangedFromAcad);
                Log.DebugFormat("Confirm - [ReferenceAlignmentTaskGuid: {0}", Options.ReferenceAlignmentTaskGuid);
            }

            // Without a current model, Confirm returns without building and without calling
            // base.Confirm.
            if (Helper.GetCurrentModel() == null)
                return;

            bool buildDesignResult = false;
            bool saveRenderingEnabled = OsgCommonSettings.Default.AsynchronousRenderingEnabled;
            OsgCommonSettings.Default.AsynchronousRenderingEnabled = false;
            Helper.GetCurrentModel().BeginUpdate();
            try
            {
                // With DoBuild off nothing is built. If anything changed, the existing results are
                // cleared instead and the user is told the model was not built, so results made
                // with older options do not stay with the task.
                if (!Options.DoBuild)
                {
                    // Remove results if options has changed
                    if (HasToolOptionsChanged())
                    {
                        BuildModel(AuthorityLevel.DesignModel_ClearResult);
                        UserLog.Info(Resources.RoadDesignTool_ModelNotBuilt);
                    }
                }
                else
                {
                    // A reference alignment timestamp change detected in Enter forces a plain
                    // build. A false return from BuildModel means the user answered Yes to the
                    // empty calculation basis prompt: doConfirm is already false and Confirm stops
                    // before anything is stored.
                    if (m_referenceAlignmentChangedFromAcad)
                    {
                        // Rebuild if the reference Alignment epochSeconds has changed from before the MicroStation tool was started
                        if (!BuildModel(AuthorityLevel.DesignModel_Build, ref doConfirm))
                            return;
                        buildDesignResult = true;
                        resetInitData();
                    }
                    else if (HasToolOptionsChanged())
                    {
                        // Rebuild if the options have changed, and a new model has not been built within the GUI
                        if (m_roadDesignToolMode == RoadDesignToolMode.RoadDesignToolMode_TemplateDefaultRoadReadIND)
                        {
                            // After reading an IND file a plain build runs first. The ribbon check
                            // below then runs a second build, with typical cross-sections if
                            // ribbon values changed or a plain one otherwise.
                            if (!BuildModel(AuthorityLevel.DesignModel_Build, ref doConfirm))
                                return;
                        }

                        if (ribbonDataChanged() && m_roadDesignToolMode != RoadDesignToolMode.RoadDesignToolMode_TemplateFromExisting)
                        {
                            if (!BuildModel(AuthorityLevel.DesignModel_Build_With_TypicalCS, ref doConfirm))
                                return;
                            resetInitData();
                        }
                        else if (!BuildModel(AuthorityLevel.DesignModel_Build, ref doConfirm))
                            return;

                        buildDesignResult = true;

                    }
                    else if (Options.ReferenceAlignmentTaskGuid == Guid.Empty)
                    {
                        // When nothing changed and no reference alignment is set, only the
                        // temporary task execution is ensured and no build runs.
                        EnsureTemporaryTaskExecution();
                    }
                }

                // The alignment timestamp and IsNewRoadTool are set before base.Confirm, so they
                // are already in the options when the base confirms. The next InitializeOptions in
                // edit mode then takes RoadDesignToolMode_EditPost1930.
                Options.ReferenceAlignmentLastModified = Options.GetAlignmentLastModified();
                Options.IsNewRoadTool = true;
                base.Confirm(ref doConfirm);

                // Phase and generic attributes are attached to the result features only when this
                // call ran a build.
                if (buildDesignResult)
                    ConnectPhaseAndGenericAttributeToResultFeature(Options.Phase, Options.GenericAttributeOption);
            }
            finally
            {
                Helper.GetCurrentModel().EndUpdate();
                OsgCommonSettings.Default.AsynchronousRenderingEnabled = saveRenderingEnabled;
            }
        }

        private bool HasToolOptionsChanged()
        {
            // Any raised flag decides at once, so no stored options need to be read.
            if (m_optionsChangedFromExe ||
                m_CalcBasisChanged ||
                m_IllustrationObjectsChanged ||
                m_GenericAttributesChanged ||
                m_PhaseChanged)
                return true;

            bool hasChanged = false;
            RailwayToolOptions opt1 = Options;
            // A fresh options object is filled from the task's stored serializer and compared with
            // the live options. The base overload handles the general values; each railway ribbon
            // value is then checked by name through SetToolChangesTrue.
            RailwayToolOptions opt2 = new RailwayToolOptions();

            // Read design model properties
            try
            {
                DeserializeRailwayOptions((Core.IO.RailwayTaskSerializer)Helper.TaskSerializer, opt2);

                // Check for changes
                hasChanged = HasToolOptionsChanged(opt1, opt2);

                // Ribben specific changes and then add to Orgchanges list if something changed                 
                if (opt1.TracksValue != opt2.TracksValue)
                    hasChanged = SetToolChangesTrue("Tracks");
                if (opt1.DoubleTrackTaskId != opt2.DoubleTrackTaskId)
                    hasChanged = SetToolChangesTrue("DoubleTrackTaskId");
                if (opt1.DoubleTrackTaskGuid != opt2.DoubleTrackTaskGuid)
                    hasChanged = SetToolChangesTrue("DoubleTrackTaskGuid");                
                if (opt1.SideValue != opt2.SideValue)
                    hasChanged = SetToolChangesTrue("Side");
                if (opt1.Offset != opt2.Offset)
                    hasChanged = SetToolChangesTrue("Offset");

                if (opt1.VerticalAlignRefTrackOnly != opt2.VerticalAlignRefTrackOnly)
                    hasChanged = SetToolChangesTrue("VerticalAlignRefTrackOnly");
            }
            catch (Exception exp)
            {
                // If the stored options cannot be read, for example for a task that has never been
                // saved, the options count as changed. Confirm then builds and ConfirmCancel asks
                // before closing.
                Log.Info("Could not read task properies to check for changes (not a fault if saving a new task)", exp);
                hasChanged = true;
            }
            return hasChanged;
        }

        /// <summary>
        /// Wraps the plain BuildModel with two checks. It returns false only when the user chooses
        /// Yes at the empty calculation basis prompt, which also sets doConfirm to false. Otherwise
        /// it returns true whether or not a build ran.
        /// </summary>
        private bool BuildModel(AuthorityLevel mode, ref bool doConfirm)
        {
            // The prompt appears only outside template-from-existing mode and only when the
            // calculation basis query holds zero features. Answering No goes on to build.
            if (m_roadDesignToolMode != RoadDesignToolMode.RoadDesignToolMode_TemplateFromExisting && CalculationBasisHandler.CalcBasisQueryTool.Options.FeatureCount == 0)
            {
                DialogResult dialogResult = MessageBox.Show(Resources.RoadTool_CalculationBaseNotSetText, "", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {                    
                    doConfirm = false;
                    return false;
                }
            }

            // A chainage-limited build is skipped once a build has run, unless the previous build
            // was unlimited. Example: last build limited and still limited gives a skip reported
            // as success; last build unlimited and now limited gives chainageLimitHasChanged true,
            // so it builds.
            bool chainageLimitHasChanged = Options.IsChainageLimited && !m_lastBuildLimitedChainage;
            if ((m_SuccessiveBuild && Options.IsChainageLimited && !chainageLimitHasChanged))
            {
                return true;
            }
            
            BuildModel(mode);
            return true;
        }

        /// <summary>
        /// If there is not any pending AuthorityLevel.DesignModel_Build command, run one
        /// within current thread.
        /// </summary>
        private void BuildModel(AuthorityLevel mode)
        {
            // If any process with the startup process name is running, the build is skipped and no
            // flag or build record changes.
            Process[] processes = Process.GetProcessesByName(Options.DesignModelStartupProcessName);
            if (processes.Length != 0)
            {
                return;
            }
            else
            {
                if (ReadOnly)
                    throw new InvalidOperationException("BuildModel not allowed in read-only mode");

                // The current selection is cleared before the build, when a select manager exists.
                if(SelectManager.Instance !=null)
                    SelectManager.Instance.ClearCurrentSelection();

                EnsureTemporaryTaskExecution();
                StoreOptions();

                // Arguments are built only after the options are stored. StartAppSync runs the
                // process behind a progress item, and the flags and build record below are updated
                // after that call returns.
                string options = GetArguments(ExternalToolId, mode);
                StartAppSync(mode, options);
                m_CalcBasisChanged = false;
                m_IllustrationObjectsChanged = false;
                m_GenericAttributesChanged = false;
                m_PhaseChanged = false;

                // Recorded for the skip check in the BuildModel overload above: whether the last
                // build was chainage-limited, and that a build has run in this session.
                m_lastBuildLimitedChainage = Options.IsChainageLimited;
                m_SuccessiveBuild = true;
            }
        }

        /// <summary>
        /// Turns the start and end chainage text into km text plus a continuous value using the km
        /// table. Each side accepts legal km text such as "KM 12+345.6", an empty string (replaced
        /// by the current numeric chainage) or a plain number. A null conversion returns false at
        /// once. Unreadable text logs a user error and makes the result false, but the end value is
        /// still processed.
        /// </summary>
        private bool UpdateKMChainageValues(bool iSConfirm)
        {
            bool ok = true;
            double kmParam;
            var opts = Options;
            if (opts != null)
            {
                if (opts.StartChainageTextual != null)
                {
                    // Km text goes through StationingKm2Continous, and only this branch rounds the
                    // continuous value to three decimals. Example: 1234.56789 is stored as
                    // 1234.568.
                    if (IsLegalKmFormat(opts.StartChainageTextual))
                    {
                        StationingPair sp = StationingKm2Continous(opts.StartChainageTextual);

                        // sp == null is not an error state, it occurs when DesignModelStartup.exe is still running
                        if (sp == null)
                        {
                            Log.Info("Could not convert values. DesignModelStartup.exe was possibly already running.");
                            return false;
                        }

                        opts.StartChainagePair = sp;
                        opts.StartChainage = Math.Round(sp.ContinousValue, 3);
                        opts.StartChainageTextual = sp.KmValue;
                    }
                    else if (opts.StartChainageTextual == string.Empty || Double.TryParse(opts.StartChainageTextual, out kmParam))
                    {
                        // An empty text is replaced by StartChainage.ToString(), using the current
                        // culture, and is then converted as a continuous value because it has no
                        // '+'.
                        if (opts.StartChainageTextual == string.Empty)
                            opts.StartChainageTextual = opts.StartChainage.ToString();

                        StationingPair sp = ConvertStationing(opts.StartChainageTextual);

                        // sp == null is not an error state, it occurs when DesignModelStartup.exe is still running
                        if (sp == null)
                        {
                            Log.Info("Could not convert values. DesignModelStartup.exe was possibly already running.");
                            return false;
                        }

                        opts.StartChainagePair = sp;
                        opts.StartChainage = sp.ContinousValue;
                        opts.StartChainageTextual = sp.KmValue;
                    }
                    else
                    {
                        UserLog.Error(UserCodeMessage(Resources.RoadDesignTool_IllegalChainageValueFormat,
                            14215, opts.StartChainageTextual));
                        ok = false;
                    }
                }
                if (opts.EndChainageTextual != null)
                {
                    // The end chainage follows the same three-way rule as the start: km text is
                    // rounded to three decimals, an empty or plain number goes through
                    // ConvertStationing unrounded, and anything else is reported.
                    if (IsLegalKmFormat(opts.EndChainageTextual))
                    {
                        StationingPair sp = StationingKm2Continous(opts.EndChainageTextual);

                        // sp == null is not an error state, it occurs when DesignModelStartup.exe is still running
                        if (sp == null)
                        {
                            Log.Info("Could not convert values. DesignModelStartup.exe was possibly already running.");
                            return false;
                        }

                        opts.EndChainagePair = sp;
                        opts.EndChainage = Math.Round(sp.ContinousValue, 3);
                        opts.EndChainageTextual = sp.KmValue;
                    }
                    else if (opts.EndChainageTextual == string.Empty || Double.TryParse(opts.EndChainageTextual, out kmParam))
                    {
                        if (opts.EndChainageTextual == string.Empty)
                            opts.EndChainageTextual = opts.EndChainage.ToString();

                        StationingPair sp = ConvertStationing(opts.EndChainageTextual);

                        // sp == null is not an error state, it occurs when DesignModelStartup.exe is still running
                        if (sp == null)
                        {
                            Log.Info("Could not convert values. DesignModelStartup.exe was possibly already running.");
                            return false;
                        }

                        opts.EndChainagePair = sp;
                        opts.EndChainage = sp.ContinousValue;
                        opts.EndChainageTextual = sp.KmValue;
                    }
                    else
                    {
                        UserLog.Error(UserCodeMessage(Resources.RoadDesignTool_IllegalChainageValueFormat,
                            14215, opts.EndChainageTextual));
                        ok = false;
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// Legal km text contains a '+' and has at least three characters. After an optional "KM"
        /// or "KM " prefix in any case, the part before the first '+' must parse as an integer and
        /// the rest, trimmed, as a double in the current culture. Examples: "KM 12+345.6" is true
        /// in a '.' culture; "+5" is false because the split position is 0; "12+" is false because
        /// an empty right part does not parse.
        /// </summary>
        public static bool IsLegalKmFormat(string kmStationingValue)
        {
            //A minimum length of three is required for legal values (1+0)
            if (!kmStationingValue.Contains("+")) return false;
            else if (kmStationingValue.Length < 3) return false;
            else
            {
                string str = kmStationingValue.Substring(0, 2);
                string strToConvert = "";

                if (str.ToUpper() == "KM")
                {
                    if (kmStationingValue[2] == ' ')
                        strToConvert = kmStationingValue.Substring(3);
                    else
                        strToConvert = kmStationingValue.Substring(2);
                }
                else strToConvert = kmStationingValue;

                int split = strToConvert.IndexOf('+');
                if (split < 1) return false;
                else
                {
                    
                    int km;
                    double met;
                    string left = strToConvert.Substring(0, split);
                    string right = strToConvert.Substring(split + 1);
                    //Controls left string (the Km part) and right string(the meters part) to have legal values.
                    if (Int32.TryParse(left, out km) && double.TryParse(right.Trim(), out met)) return true;
                    else return false;
                }
            }
        }
        /// <summary>
        /// Starts the model-building applictation
        /// </summary>
        /// <param name="mode">DesignModel_Build-mode, or any other AuthorityLevel.DesignModel mode.</param>
        protected override void StartProcess(AuthorityLevel mode)
        {
            // In km mode the textual chainages are normalized first; if that fails, the process is
            // not started.
            if (Options.IsKm)
                if (!UpdateKMChainageValues(false))
                    return;

            // For every mode except the two build modes, the task chainage must lie inside the
            // reference alignment's chainage whenever that can be read. Example: alignment 0–2500
            // and task 100–2600 is rejected because the end exceeds 2500; the values are logged
            // and the user is warned.
            if (mode != AuthorityLevel.DesignModel_Build && mode != AuthorityLevel.DesignModel_Build_With_TypicalCS)
            {
                double startChainage = double.NaN;
                double endChainage = double.NaN;

                if (Cyvovo.Novapoint.Tools.AlignmentHelper.GetStartAndEndChainage(ref startChainage, ref endChainage, Options.CurrentModel, Options.ReferenceAlignmentTaskId))
                {
                    if (Options.StartChainage < startChainage || Options.EndChainage > endChainage)
                    {
                        Log.Info("RailwayTool: Task start chainage = " + Options.StartChainage.ToString());
                        Log.Info("RailwayTool: Selected alignment start chainage = " + startChainage.ToString());
                        Log.Info("RailwayTool: Task end chainage = " + Options.EndChainage.ToString());
                        Log.Info("RailwayTool: Selected alignment end chainage = " + endChainage.ToString());
                        UserLog.Warn(UserCodeMessage(Resources.RoadDesignTool_AlignmentValuesOutsideBoundary, 14203));
                        return;
                    }
                }
            }

            try
            {
                QuadriModel currentModel = Helper.EnsureCurrentModel();
                QuadriTaskDefinition currentTaskDefinition = Helper.CurrentTaskDefinition;

                switch (mode)
                {
                    // General-properties mode always stores the options before the asynchronous
                    // start, regardless of task state or lock.
                    case AuthorityLevel.DesignModel_General_Properties:

                        EnsureTemporaryTaskExecution();
                        StoreOptions();

                        StartAppAsync(Options.DesignModelExeFile, GetWorkingDirectory(), mode);                        
                        break;

                    default:
                        // With no current task definition the tool runs on a temporary task
                        // execution, and options are stored there before the executable starts.
                        if (currentTaskDefinition == null) // temporary task execution mode
                        {
                            EnsureTemporaryTaskExecution();
                            StoreOptions();
                            
                            Log.InfoFormat("Saved options on task");
                            StartAppAsync(Options.DesignModelExeFile, GetWorkingDirectory(), mode);
                        }
                        else
                        {
                            // read only task
                            if (ReadOnly)
                            {
                                Log.InfoFormat("Task is read only");
                                StartAppAsync(Options.DesignModelExeFile, GetWorkingDirectory(), mode);
                            }

                                // the task is not locked, start external editor
                            else if (!currentModel.TaskLocks.HasLock(currentTaskDefinition.GUID))
                            {
                                EnsureTemporaryTaskExecution();
                                StoreOptions();

                                Log.InfoFormat("Saved options on task");
                                StartAppAsync(Options.DesignModelExeFile, GetWorkingDirectory(), mode);
                            }
                                // the task is locked, do not start external editor
                            else
                            {
                                Log.InfoFormat("Could not start DesignModelStartup.exe - the process is already running");
                                UserLog.Error(UserCodeMessage(Resources.RoadDesignTool_ProcessRunning, 14208));
                            }
                        }
                        break;
                }


            }
            catch (Exception e)
            {
                Log.ErrorFormat("Failed to start process: " + e.Message);
                UserLog.Error(UserCodeMessage(Resources.RoadDesignTool_FailedToStartProcess, 14202));
            }
        }

        /// <summary>
        /// Converts a continous stationing value to a string value containing km-stationing.
        /// </summary>
        /// <param name="contValue">The continous stationing value.</param>
        /// <returns></returns>
        public string StationingContinous2Km(double contValue)
        {
            StationingPair sp = ConvertStationing(string.Format("{0:0.000}", contValue));

            if (sp == null)
                return "";

            return sp.KmValue;
        }

        /// <summary>
        /// Converts a list of continous stationing values to string values containing km-stationing.
        /// </summary>
        /// <param name="contValue">The continous stationing values.</param>
        /// <returns></returns>
        public List<string> StationingContinous2Km(List<double> contValue)
        {
            List<string> cValue = new List<string>();
            foreach (var v in contValue)
                cValue.Add(string.Format("{0:0.000}", v));

            List<StationingPair> speList = ConvertStationing(cValue);

            if (speList == null)
                return new List<string>();

            List<string> stringList = new List<string>();
            foreach (var spe in speList)
            {
                if (spe != null)
                    stringList.Add(spe.KmValue);
                else
                    stringList.Add("");
            }
            return stringList;
        }

        /// <summary>
        /// Converts a km-stationing string value to a stationing pair containing the continous value.
        /// </summary>
        /// <param name="kmValue">The km-stationing value.</param>
        /// <returns></returns>
        public StationingPair StationingKm2Continous(string kmValue)
        {
            if (kmValue.Length > 3 && kmValue.Substring(0, 3).ToUpper() == "KM ")
                kmValue = kmValue.Substring(3);
            else if (kmValue.Length > 2 && kmValue.Substring(0, 2).ToUpper() == "KM")
                kmValue = kmValue.Substring(2);

            return ConvertStationing(kmValue);
        }

        /// <summary>
        /// Converts the string input containing continous or km-stationing values to string values containing km-stationing or continous values.
        /// Uses the XML-file to decide direction of conversion. 
        /// </summary>
        /// <param name="input">The input string to convert.</param>
        /// <returns></returns>
        private StationingPair ConvertStationing(string input)
        {
            string resultKMValue = string.Empty;
            double continousValue = 0;
            QuadriTaskDefinition currentTaskDefinition = Helper.CurrentTaskDefinition;
            // Without a current task definition the result is a zero pair with km text "0.0", not
            // null, so callers cannot tell it apart from a real conversion of zero.
            if (currentTaskDefinition == null)
                return new StationingPair(0, "0.0");

            // Every conversion overwrites KmFormatArguments with the task GUID text as a side
            // effect.
            Options.KmFormatArguments = currentTaskDefinition.GUID.ToString();
                
            if (ConvertUsingXMLFile(input, ref resultKMValue, ref continousValue))
                return new StationingPair(continousValue, resultKMValue);

            return null;
        }

        /// <summary>
        /// Parses numbers written with either '.' or ',' as the decimal mark. Text without a comma
        /// is parsed with the invariant culture ("12.5" gives 12.5). Text with a comma has both
        /// marks replaced by the culture's currency decimal separator. If that throws, a plain
        /// current-culture parse is tried, then one with '.' and ',' swapped, and after that a
        /// general exception is thrown. Null gives 0.
        /// </summary>
        private double ConvertToDouble(string s)
        {
            char c = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0];
            double value = 0;
            try
            {
                if (s != null)
                    if (!s.Contains(","))
                        value = double.Parse(s, CultureInfo.InvariantCulture);
                    else
                        value = Convert.ToDouble(s.Replace(".", c.ToString()).Replace(",", c.ToString()));
            }
            catch (System.Exception)
            {
                try
                {
                    value = Convert.ToDouble(s);
                }
                catch
                {
                    try
                    {
                        value = Convert.ToDouble(s.Replace(",", ";").Replace(".", ",").Replace(";", "."));
                    }
                    catch
                    {
                        throw new System.Exception("Wrong string-to-double format");
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Uses the XML-file to decide direction of conversion. 
        /// </summary>
        /// <param name="input">The input string to convert.</param>
        /// <returns></returns>
        private bool ConvertUsingXMLFile(string input, ref string KMValueResult, ref double KMValueContinous)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With XmlResolver null, loading does not fetch external entities or DTDs referenced
            // by the file.
            xmlDoc.XmlResolver = null;
            QuadriTaskDefinition currentTaskDefinition = Helper.CurrentTaskDefinition;
            if (currentTaskDefinition == null || Options.CurrentModel == null)
            {
                return false;
            }

            string modelPath = Options.CurrentModel.GetModelPath() + "\\{" + currentTaskDefinition.GUID.ToString() + "}";
            string inputFile = modelPath + "\\" + Options.ReferenceAlignmentTaskGuid.ToString() + "_KmData.xml";
            if (File.Exists(inputFile))
            {
                xmlDoc.Load(inputFile);
                foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
                {
                    if (node.Name == "KmTable")
                    {
                        int kmValue = 0;
                        double begStation = 0;
                        double endStation = 0;
                        double Length = 0;

                        foreach (XmlNode nodeKm in node)
                        {
                            if (nodeKm.Name == "KmStation")
                                kmValue = Convert.ToInt32(nodeKm.InnerText);
                            else if (nodeKm.Name == "BegStation")
                            {
                                begStation = ConvertToDouble(nodeKm.InnerText);
                            }
                            else if (nodeKm.Name == "EndStation")
                                endStation = ConvertToDouble(nodeKm.InnerText);
                            else if (nodeKm.Name == "Length")
                                Length = ConvertToDouble(nodeKm.InnerText);
                        }

                        // Text with no '+', or one only at position 0, is read as a continuous
                        // value.
                        int split = input.IndexOf('+');
                        if (split <= 0)
                        {
                            double inputValue = ConvertToDouble(input);
                            // Rows cover half-open ranges, so a value equal to EndStation belongs
                            // to the next row. Example: 1234.5 in a row 1000–2000 with KmStation 1
                            // gives metres 234.5 and "KM 1+234.500", and the format pads 5.2 to
                            // "005.200".
                            if (inputValue >= begStation && inputValue < endStation)
                            {
                                double mValue = inputValue - begStation;
                                KMValueResult = string.Format("KM {0}+{1:000.000}", kmValue, mValue);
                                KMValueContinous = inputValue;
                                // A continuous value found in a row turns km mode on as a side
                                // effect, which Enter and InitializeOptions then see.
                                if (!Options.IsKm)
                                    Options.IsKm = true;
                            }
                        }
                        else
                        {
                            int kmInput = 0;
                            double mInput = 0;
                            // Only the first two parts of the split are used, so anything after a
                            // second '+' is ignored.
                            string[] inputArray = input.Split('+');
                            for (int i = 0; i < inputArray.Length; i++ )
                            {
                                if (i == 0)
                                    kmInput = Convert.ToInt32(inputArray[i]);
                                else if (i == 1)
                                    mInput = ConvertToDouble(inputArray[i]);
                            }

                            if (kmInput == kmValue)
                            {
                                KMValueContinous = begStation + mInput;
                                // The result text depends on km mode: "KM " plus the input as
                                // typed, or just the continuous number when km mode is off.
                                if (Options.IsKm)
                                    KMValueResult = string.Format("KM {0}", input);
                                else
                                    KMValueResult = string.Format("{0}", KMValueContinous);
                            }                           
                        }
                    }
                }
            }else
            {
                // A missing km file turns km mode off, logs an error and returns false, which
                // ConvertStationing turns into null.
                Options.IsKm = false;
                Log.Error("Could not read KM stationing from task - KmData XML file could not be found");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Converts the list of strings input containing continous or km-stationing values to string values containing km-stationing or continous values.
        /// </summary>
        /// <param name="input">The input strings to convert.</param>
        /// <returns></returns>
        private List<StationingPair> ConvertStationing(List<string> input)
        {
            List<StationingPair> speList = new List<StationingPair>();
            foreach (var v in input)
                speList.Add(ConvertStationing(v));

            return speList;
        }

        /// <summary>
        /// Reads the same km file as ConvertUsingXMLFile, but from StationTable elements. The first
        /// Station read fills the start; each later KmPlusM or Station overwrites the end, so the
        /// end is the last pair read. The first flag flips only on the first Station, so a KmPlusM
        /// placed before it counts as the start.
        /// </summary>
        private bool GetStartEndUsingXMLFile(ref string strStart, ref string strEnd, ref double dStart, ref double dEnd)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            QuadriTaskDefinition currentTaskDefinition = Helper.CurrentTaskDefinition;
            if (currentTaskDefinition == null || Options.CurrentModel == null)
            {
                return false;
            }

            string modelPath = Options.CurrentModel.GetModelPath() + "\\{" + currentTaskDefinition.GUID.ToString() + "}";
            string inputFile = modelPath + "\\" + Options.ReferenceAlignmentTaskGuid.ToString() + "_KmData.xml";
            if (File.Exists(inputFile))
            {
                xmlDoc.Load(inputFile);
                bool first = true;
                foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
                {
                    if (node.Name == "StationTable")
                    {
                        foreach (XmlNode nodeStation in node)
                        {
                            if (nodeStation.Name == "KmPlusM")
                            {
                                if (first)
                                    strStart = nodeStation.InnerText;
                                else
                                    strEnd = nodeStation.InnerText;
                            }
                            else if (nodeStation.Name == "Station")
                            {
                                if (first)
                                {
                                    dStart = ConvertToDouble(nodeStation.InnerText);
                                    first = false;
                                }
                                else
                                    dEnd = ConvertToDouble(nodeStation.InnerText);
                            }
                        }
                    }
                }
            }
            else
            {
                Options.IsKm = false;
                Log.Error("Could not read KM stationing from task - KmData XML file could not be found");
                return false;

            }
            return true;
        }

        #region Synchronous / Asynchronous start process

        /// <summary>
        /// Starts an external executable process, and display a synchronous progress bar
        /// while the process is running, able to be cancelled.
        /// </summary>
        /// <param name="mode">The mode option to send as an argument to the external executable</param>
        private void StartAppSync(AuthorityLevel mode, string input)
        {
            try
            {
            
            string progressItemText;
            ProgressFlags progressFlags;
            string args = "";

            switch (mode)
            {
                // Calculator mode ignores input and uses the plain arguments for its mode.
                case AuthorityLevel.DesignModel_Railway_KM_Calculator:
                    args = GetArguments(ExternalToolId, AuthorityLevel.DesignModel_Railway_KM_Calculator);
                    Guid RefGuid = Options.ReferenceAlignmentTaskGuid;
                    string argsForCalc = " -alignment " + RefGuid.ToString();

                    progressFlags = ProgressFlags.HasProgressBar;
                    progressItemText = Resources.RailwayKmCalculatorProgressText;
                    break;

                // With input, the text is appended as "-param <input>". In both cases the full
                // argument string is also stored in KmFormatArguments.
                case AuthorityLevel.DesignModel_Railway_KM_Format:
                    //string input is in the calculator mode the continuous value of the results. In the KMFormat mode not.
                    if (input == null)
                    {
                        args = GetArguments(ExternalToolId, AuthorityLevel.DesignModel_Railway_KM_Format);
                        Options.KmFormatArguments = args;
                    }
                    else
                    {
                        args = String.Format("{0} -param {1}", GetArguments(ExternalToolId, AuthorityLevel.DesignModel_Railway_KM_Format), input);
                        Options.KmFormatArguments = args;
                    }
                    progressFlags = ProgressFlags.HasProgressBar;
                    progressItemText = Resources.RailwayKmConversionProgressText;
                    break;

                // With input, the last attachment whose file name contains _KmData.xml is passed,
                // quoted, after -kmfile. If no such attachment exists, args stays empty and
                // KmFormatArguments is left unchanged.
                case AuthorityLevel.DesignModel_Railway_KM_Template:
                    //string input is in the calculator mode the continuous value of the results. In the KMFormat mode not.
                    if (input == null)
                    {
                        args = GetArguments(ExternalToolId, AuthorityLevel.DesignModel_Railway_KM_Template);
                        Options.KmFormatArguments = args;
                    }
                    else
                    {
                        string kmFileName = string.Empty;
                        foreach (string fil in Options.MiscProjectFiles)
                        {
                            string filename = Path.GetFileName(fil);
                            if (filename.Contains("_KmData.xml"))
                                kmFileName = fil;
                        }
                        
                        if (kmFileName != string.Empty)
                        {
                            string kmFile = string.Format("\"{0}\"", kmFileName);
                            args = String.Format("{0} -param {1} -kmfile {2}", GetArguments(ExternalToolId, AuthorityLevel.DesignModel_Railway_KM_Template), input, kmFile);
                            Options.KmFormatArguments = args;
                        }
                    }
                    progressFlags = ProgressFlags.HasProgressBar;
                    progressItemText = Resources.RailwayKmConversionProgressText;
                    break;

                // Clear and build modes pass the caller's prepared arguments unchanged and get a
                // cancel button and taskbar display.
                case AuthorityLevel.DesignModel_ClearResult:
                    progressFlags = ProgressFlags.HasProgressBar | ProgressFlags.HasCancelButton | ProgressFlags.ShowAsAction | ProgressFlags.ShowInWindowsTaskBar;
                    progressItemText = Resources.ClearResultProgressText;
                    args = input;
                    break;

                default:

                    progressFlags = ProgressFlags.HasProgressBar | ProgressFlags.HasCancelButton | ProgressFlags.ShowAsAction | ProgressFlags.ShowInWindowsTaskBar;
                    progressItemText = Resources.BuildingTaskProgressText;
                    args = input;
                    break;
            }

            // Km template and format runs may go ahead without a current task definition as long
            // as a reference alignment GUID is set. Every other mode needs a task.
            bool iSRoadCalAlignment = (mode == AuthorityLevel.DesignModel_Railway_KM_Template || mode == AuthorityLevel.DesignModel_Railway_KM_Format) && (Options.ReferenceAlignmentTaskGuid != Guid.Empty);
            var currentTaskDefinition = Helper.CurrentTaskDefinition;
            if (currentTaskDefinition == null && !iSRoadCalAlignment)
                throw new InvalidOperationException("No task available");

            var process = new Process();            
            process.EnableRaisingEvents = true;       
            process.StartInfo.FileName = Options.DesignModelExeFile;
            process.StartInfo.WorkingDirectory = GetWorkingDirectory();
            process.StartInfo.Arguments = args;

            Log.DebugFormat("Starting design module '{0} {1}'", GetWorkingDirectory(), args);


            ApplicationBase.Instance.ProgressManager.StartProgress(
                progressFlags,
                delegate(IProgressItem progressItem)
                {
                    progressItem.SetMessage(progressItemText);
                    
                    process.Start();
                    process.WaitForExit();

                    // In format mode the exit code sets km mode: 1 turns it on, any other code
                    // turns it off.
                    if (mode == AuthorityLevel.DesignModel_Railway_KM_Format)
                    {
                        if (process.ExitCode == 1)
                            Options.IsKm = true;
                        else
                            Options.IsKm = false;
                    }

                    return true;
                });

            // Only the calculator mode has work after the run: exit code 1 turns km mode on, and
            // the start and end are read back from a fixed temp file.
            switch (mode)
            {
                case AuthorityLevel.DesignModel_Railway_KM_Calculator:
                    Options.IsKm = (process.ExitCode == 1);

                    // Look for file station
                    string tempFile = System.IO.Path.GetTempPath() + "\\Railway_KM_Station_FromTo.tmp";
                    if (!System.IO.File.Exists(tempFile))
                    {
                        Log.Error("Could not read KM stationing from calculator - Temp file could not be found");
                    }
                    else
                    {
                        string kmFrom = string.Empty;
                        string DoubleFrom = string.Empty;
                        string kmTo = string.Empty;
                        string DoubleTo = string.Empty;
                        string line;

                        // The reader uses the system default encoding but takes a byte order mark
                        // into account when the file has one.
                        var file1 = new System.IO.StreamReader(tempFile, System.Text.Encoding.Default, true);

                        // Each line is matched by key substring and its value is taken after the
                        // first '/'. Example: "KMValueContinousFrom/ 1234.5" gives "1234.5" once
                        // spaces are removed. A line without '/' gives the whole line.
                        while ((line = file1.ReadLine()) != null)
                        {
                            if (line.Contains("KMValueResultFrom"))
                            {
                                kmFrom = line.Substring(line.IndexOf('/') + 1);
                            }
                            else if (line.Contains("KMValueContinousFrom"))
                            {
                                DoubleFrom = line.Substring(line.IndexOf('/') + 1);
                                DoubleFrom = DoubleFrom.Replace(" ", string.Empty);
                            }
                            else if (line.Contains("KMValueResultTo"))
                            {
                                kmTo = line.Substring(line.IndexOf('/') + 1);
                            }
                            else if (line.Contains("KMValueContinousTo"))
                            {
                                DoubleTo = line.Substring(line.IndexOf('/') + 1);
                                DoubleTo = DoubleTo.Replace(" ", string.Empty);
                            }
                        }

                        file1.Close();

                        kmFrom = kmFrom.Replace('.', m_decimalChar);
                        kmTo = kmTo.Replace('.', m_decimalChar);
                        // The continuous values are parsed with the invariant culture. If a key is
                        // missing, the empty string throws, the outer catch only logs it, and the
                        // chainages keep their old values.
                        Options.StartChainage = double.Parse(DoubleFrom, CultureInfo.InvariantCulture);
                        Options.EndChainage = double.Parse(DoubleTo, CultureInfo.InvariantCulture);


                        Options.StartChainagePair = new StationingPair(Options.StartChainage, kmFrom);
                        Options.EndChainagePair = new StationingPair(Options.EndChainage, kmTo);

                        // Clearing FullExtension stops Enter from resetting the chainages to the
                        // full alignment range.
                        Options.FullExtension = false;
                    }
                    break;
            }
            }
            catch (Exception e)
            {
                Log.Error("RoadDesignTool: " + e.Message);
            }
        }

        /// <summary>
        /// Starts an external process
        /// </summary>
        /// <param name="exeFilePath">The path of the process to start</param>
        /// <param name="workingDirectory">The working directory to run the process in</param>
        /// <param name="mode">The mode option to send as an argument to the external executable</param>
        private Process StartAppAsync(string exeFilePath, string workingDirectory, AuthorityLevel mode)
        {
            var args = GetArguments(ExternalToolId, mode);

            // check to see if it is already running
            Process[] processes = Process.GetProcessesByName(Options.DesignModelStartupProcessName);
            if (processes.Length != 0)
            {
                return null;
            }
            else
            {
                try
                {
                    Process process = new Process();
                    process.EnableRaisingEvents = true;
                    process.StartInfo.FileName = exeFilePath;
                    process.StartInfo.WorkingDirectory = workingDirectory;
                    process.StartInfo.Arguments = args;
                    Log.DebugFormat("Starting design module '{0} {1}'", exeFilePath, args);
                    process.Start();
                    m_startedProcesses.Add(process.Id);
                    process.Exited += new EventHandler(ExeExited);
                    Log.InfoFormat("Started {0} with arguments: {1}", Options.RoadExePath, args);

                    return process;
                }
                catch (Exception)
                {
                    Log.InfoFormat("Error {0}: RoadDesignTool Could Not Find Exe", 14209);
                    return null;
                }
            }
        }
        #endregion

        #region Exit established process
        /// <summary>
        /// Is called when the watched processes stop(aka "the exit processess")
        /// Just updates the file if its done.
        /// </summary>
        /// <param name="sender">The process being watched</param>
        /// <param name="e">event args</param>
        private void ExeExited(object sender, EventArgs e)
        {
            string arg = "";
            try
            {
                var process = sender as Process;
                if (process == null)
                {
                    //this should never happen
                    m_Log.DebugFormat("DesignModelStartup.exe has exited: process == null");
                    return;
                }

                arg = process.StartInfo.Arguments;
                int processId = process.Id;
                // The process id is taken off the watch list before anything that can throw
                // afterwards.
                m_startedProcesses.Remove(processId);   //Remove it from watchlist.
                int mode = process.ExitCode;

                AuthorityLevel alMode = GetModeFromArgument(ExternalToolId, arg);
                m_Log.DebugFormat("ExeFinished: " + alMode.ToString());

                if (mode == 1 || mode == 2)
                {
                    m_optionsChangedFromExe = true;                    
                }

                m_Log.DebugFormat("DesignModelStartup.exe has exited from mode: " + alMode.ToString() + " (" + ((int)alMode).ToString() + ")");
                switch (alMode)
                {
                    // A finished build clears the change-from-executable flag and shows the
                    // preview on the UI thread.
                    case AuthorityLevel.DesignModel_Build:
                        m_optionsChangedFromExe = false;
                        ApplicationBase.Instance.MainForm.BeginInvoke(new Action(ShowPreview));
                        break;

                    case AuthorityLevel.DesignModel_Railway_Speedprofile:
                        m_optionsChangedFromExe = false;                        
                        break;

                    // For the typical cross-section wizard, exit code 0 means nothing changed and
                    // any other code means the options changed.
                    case AuthorityLevel.DesignModel_Railway_TypicalCrossSection:
                        if(mode == 0)
                            m_optionsChangedFromExe = false;
                        else
                            m_optionsChangedFromExe = true;
                        break;

                    case AuthorityLevel.DesignModel_Build_With_TypicalCS:
                        m_optionsChangedFromExe = false;
                        ApplicationBase.Instance.MainForm.BeginInvoke(new Action(ShowPreview));
                        break;

                    case AuthorityLevel.DesignModel_General_Properties:
                        ApplicationBase.Instance.MainForm.BeginInvoke(new Action(GetInitAttributesFromFile));
                        break;

                    // An IO import that ends with code 1 switches to the read-IND mode, which
                    // makes Confirm run a plain build first. The changed attributes are then read
                    // on the UI thread.
                    case AuthorityLevel.DesignModel_IO_ReadIND:
                    case AuthorityLevel.DesignModel_IO_ImportParam:
                    case AuthorityLevel.DesignModel_IO_ReadDMI:
                        if (mode == 1)
                        {
                            m_optionsChangedFromExe = true;
                            m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_TemplateDefaultRoadReadIND;
                            ApplicationBase.Instance.MainForm.BeginInvoke(new Action(GetChangedAttributesFromFileForReadIND));
                        }
                        break;
                    // Viewing cross-sections always counts as a change. Options are stored again
                    // only when the chainage is limited.
                    case AuthorityLevel.DesignModel_View_CrossSections:
                        m_optionsChangedFromExe = true;// Assume something has changed
                        if (Options.IsChainageLimited) StoreOptions();
                        break;
                    default:
                        if (mode == 1)
                        {
                            m_optionsChangedFromExe = true;
                        }
                        break;
                }


                //Allways reset change data when exiting process
                m_CalcBasisChanged = false;
                m_IllustrationObjectsChanged = false;
                m_GenericAttributesChanged = false;
                m_PhaseChanged = false;

            }
            catch (System.InvalidOperationException exc2)
            {
                //This exception only happens when the temporary files being used is deleted by the task closing.
                //We want to ignore this exception as it makes no sence (imo) to throwback exception in a closed task
                m_Log.DebugFormat("DesignModelStartup.exe has exited" + exc2.Message);
            }
            catch(System.Exception exc)
            {
                m_Log.DebugFormat("DesignModelStartup.exe has exited: " + exc.Message + " Arguments = " + arg);
            }
        }
        #endregion

        /// <summary>
        /// Reads RoadModelProperties.tmp from the temp folder, one key and value per line separated
        /// by the first '/'. Keys are matched by substring in the order tested, so each line is
        /// handled by the first key it contains.
        /// </summary>
        protected override void GetAttributesFromFile(RoadToolBase.RoadDesignToolMode roadDesignMode)
        {
            string tempFile = System.IO.Path.GetTempPath() + "\\RoadModelProperties.tmp";
            if (!System.IO.File.Exists(tempFile))
            {
                Log.Error("Could not read attributes from task - Temp file could not be found");
                return;
            }

            string line;
            RailwayToolOptions opts = Options;
            
            System.IO.StreamReader file = new System.IO.StreamReader(tempFile, System.Text.Encoding.Default, true);

            while ((line = file.ReadLine()) != null)
            {
                if (line.Contains("ReferenceAlignmentTaskGuid"))
                {
                    string row = line.Substring(line.IndexOf('/') + 1);
                    opts.ReferenceAlignmentTaskGuid = new Guid(row);

                    // A non-empty GUID also looks up its task definition to set the task id. A
                    // GUID not found in the task index leaves the previous id in place.
                    if (opts.ReferenceAlignmentTaskGuid == Guid.Empty)
                        Log.Warn("Attributes in RoadModelProperties.tmp file are empty");
                    else
                    {
                        QuadriTaskDefinition taskDef = Model.TaskRoot.TaskIndex.FindTaskDefinition(Options.ReferenceAlignmentTaskGuid);
                        if (taskDef != null)
                            Options.ReferenceAlignmentTaskId = taskDef.TaskTypeID; 
                    }
                }
                else if (line.Contains("StartChainage"))
                {
                    string str = line.Substring(line.IndexOf('/') + 1);
                    opts.StartChainage = double.Parse(str, CultureInfo.InvariantCulture);
                }
                else if (line.Contains("EndChainage"))
                {
                    string str = line.Substring(line.IndexOf('/') + 1);
                    opts.EndChainage = double.Parse(str, CultureInfo.InvariantCulture);
                }
                else if (line.Contains("Tracks"))
                {
                    string str = line.Substring(line.IndexOf('/') + 1);

                    // Only the first character counts: "2..." gives 2 and "3..." gives 3, while
                    // empty text gives 1. Any other first character leaves TracksValue unchanged.
                    if (str.Length == 0)
                    {
                        opts.TracksValue = 1;
                    }
                    else if (str[0] == '1')
                    {
                        opts.TracksValue = 1;
                    }
                    else if (str[0] == '2')
                    {
                        opts.TracksValue = 2;
                    }
                    else if (str[0] == '3')
                    {
                        opts.TracksValue = 3;
                    }
                }
                else if (line.Contains("DoubleTrackAlignmentTaskGuid"))
                {
                    string str = line.Substring(line.IndexOf('/') + 1);
                    // A value containing '?' leaves DoubleTrackTaskGuid as it was.
                    if (str.Contains("?")) { }
                    else
                        opts.DoubleTrackTaskGuid = new Guid(str);
                }
                else if (line.Contains("UseVertical"))
                {
                    string temp = line.Substring(line.IndexOf('/') + 1);
                    // Only the exact lowercase text "true" turns the flag on; anything else turns
                    // it off.
                    if (temp == "true")
                        opts.VerticalAlignRefTrackOnly = true;
                    else
                        opts.VerticalAlignRefTrackOnly = false;
                }
                else if (line.Contains("Side"))
                {
                    string str = line.Substring(line.IndexOf('/') + 1);

                    // Side follows the same rule as tracks, with 1 or 2 allowed and empty text
                    // giving 1.
                    if (str.Length == 0)
                    {
                        opts.SideValue = 1;
                    }
                    else if (str[0] == '1')
                    {
                        opts.SideValue = 1;
                    }
                    else if (str[0] == '2')
                    {
                        opts.SideValue = 2;
                    }
                }
                else if (line.Contains("Offset"))
                {
                    string str = line.Substring(line.IndexOf('/') + 1);
                    opts.Offset = double.Parse(str, CultureInfo.InvariantCulture);
                }
            }
            
            // After reading an IND file, FullExtension is cleared so the chainages just read are
            // kept.
            if (roadDesignMode == RoadDesignToolMode.RoadDesignToolMode_TemplateDefaultRoadReadIND)
                Options.FullExtension = false;

            file.Close();

            m_CalcBasisChanged = false;
            m_IllustrationObjectsChanged = false;
            m_GenericAttributesChanged = false;
            m_PhaseChanged = false;
            
        }

        protected override void Enter()
        {
            // Base entry runs first, so the options are in place before the chainages are
            // refreshed here.
            base.Enter();
            RailwayToolOptions opts = Options;

            if (Helper.CurrentTaskDefinition != null)
                opts.RoadTaskGuid = Helper.CurrentTaskDefinition.GUID;

            // Formatting 1.1 in the current culture gives "1.1" or "1,1", so the second character
            // is the decimal separator. Text of one character or less falls back to '.'.
            if (CanRunKm())
            {
                double d = 1.1;
                string s = d.ToString();
                if (s.Length > 1)
                    m_decimalChar = s[1];
                else
                    m_decimalChar = '.';

                // The start conversion runs before the IsKm test and can switch km mode itself: on
                // when a km row matches, off when the km file is missing. The test below therefore
                // sees the result of that conversion.
                string newKmStation = StationingContinous2Km(opts.StartChainage);
                if (Options.IsKm)
                {
                    Options.StartChainagePair = new StationingPair(Options.StartChainage, newKmStation);

                    string newEndKmStation = StationingContinous2Km(Options.EndChainage);
                    Options.EndChainagePair = new StationingPair(Options.EndChainage, newEndKmStation);
                }
            }

            // With full extension, the chainages are reset to the reference alignment's own start
            // and end whenever these can be read.
            if (opts.FullExtension)
            {
                double startChainage = double.NaN;
                double endChainage = double.NaN;

                if (Cyvovo.Novapoint.Tools.AlignmentHelper.GetStartAndEndChainage(ref startChainage, ref endChainage, Options.CurrentModel, Options.ReferenceAlignmentTaskId))
                {
                    opts.StartChainage = startChainage;
                    opts.EndChainage = endChainage;
                }
            }

            // Any difference in the alignment timestamp, earlier or later, counts as a change. The
            // new timestamp goes into the options at once, and the flag makes Confirm rebuild.
            QuadriDateTime originalTimeStamp = opts.ReferenceAlignmentLastModified;
            QuadriDateTime newTimeStamp = opts.GetAlignmentLastModified();

            if (newTimeStamp.CompareTo(originalTimeStamp) != 0)
            {
                opts.ReferenceAlignmentLastModified = newTimeStamp;
                m_referenceAlignmentChangedFromAcad = true;
            }
            else
                m_referenceAlignmentChangedFromAcad = false;

            m_CalcBasisChanged = false;
            m_IllustrationObjectsChanged = false;
            m_GenericAttributesChanged = false;
            m_PhaseChanged = false;
        }

        protected override void Exit()
        {
            // Any open window held by the tool is closed, then the mode and all change flags are
            // reset before base.Exit. The next Enter or InitializeOptions therefore starts clean.
            if (isExistingWindow(m_wb))
                m_wb.Close();

            m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_NotDefined;
            m_hasDeserialized = false;
            m_optionsChangedFromExe = false;
            m_CalcBasisChanged = false;
            m_IllustrationObjectsChanged = false;
            m_GenericAttributesChanged = false;
            m_PhaseChanged = false;
            m_referenceAlignmentChangedFromAcad = false;
            base.Exit();
        }

        /// <summary>
        /// Read-only tasks can always be cancelled. Otherwise, when a model exists and the options
        /// differ from the stored ones or a flag is raised, QueryCancelForm is shown, and anything
        /// but OK keeps the tool open.
        /// </summary>
        protected override bool ConfirmCancel()
        {
            if (ReadOnly)
                return true;

            var currentModel = Helper.EnsureCurrentModel();
            
            if (currentModel != null && HasToolOptionsChanged())
            {
                QueryCancelForm queryCancelForm = new QueryCancelForm();
                DialogResult dialogResult = queryCancelForm.ShowDialog();

                if (dialogResult != DialogResult.OK)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the railway options into the serializer after the base values. Tracks and side
        /// are stored both as numbers and as ribbon text; DeserializeRailwayOptions reads the text
        /// only when the number is 0. A value outside 1–3 for tracks or 1–2 for side leaves the
        /// text field unchanged.
        /// </summary>
        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            if (serializer == null)
                throw new ArgumentNullException("serializer");

            base.StoreOptions(serializer);
            var railwaySerializer = (Core.IO.RailwayTaskSerializer)serializer;

            // General
            RailwayToolOptions options = Options;
            railwaySerializer.ReferenceAlignmentTaskId = options.ReferenceAlignmentTaskId;
            railwaySerializer.ReferenceAlignmentTaskGuid = options.ReferenceAlignmentTaskGuid;
            railwaySerializer.IsChainageLimited = options.IsChainageLimited;
            railwaySerializer.StartChainageLimited = options.StartChainageLimited;
            railwaySerializer.EndChainageLimited = options.EndChainageLimited;
            railwaySerializer.StartChainage = options.StartChainage;
            railwaySerializer.EndChainage = options.EndChainage;

            railwaySerializer.FullExtension = options.FullExtension;
            railwaySerializer.IsNewRoadTool = options.IsNewRoadTool;
            railwaySerializer.ReferenceAlignmentLastModified = options.ReferenceAlignmentLastModified;

            //Ribbon Settings
            railwaySerializer.TracksValue = options.TracksValue;
            if (options.TracksValue == 1)
                railwaySerializer.Tracks = RibbonResources.RailwayTrackType_Single;
            else if (options.TracksValue == 2)
                railwaySerializer.Tracks = RibbonResources.RailwaySideTrack_DoubleParallel;
            else if (options.TracksValue == 3)
                railwaySerializer.Tracks = RibbonResources.RailwaySideTrack_DoubleAlignment;

            railwaySerializer.DoubleTrackAlignmentTaskId = options.DoubleTrackTaskId;
            railwaySerializer.DoubleTrackAlignmentTaskGuid = options.DoubleTrackTaskGuid;
            railwaySerializer.UseVertical = options.VerticalAlignRefTrackOnly;
            railwaySerializer.SideValue = options.SideValue;

            if (options.SideValue == 1)
                railwaySerializer.Side = RibbonResources.RailwaySideTrack_Left;
            else if (options.SideValue == 2)
                railwaySerializer.Side = RibbonResources.RailwaySideTrack_Right;

            railwaySerializer.Offset = options.Offset;

            railwaySerializer.DoBuild = options.DoBuild;
            railwaySerializer.IsKm = options.IsKm;

            railwaySerializer.AcceptBuildErrors = options.AcceptBuildErrors;

            railwaySerializer.Phase = this.Options.Phase;
            railwaySerializer.RepriotizeFeatureListTaskBasis = this.Options.PriorityControlOptions.RepriotizeFeatureListTask;
            var priorityControlHelper = new PriorityControlHelper();

            // The overlap priority list is stored as the task order that PriorityControlHelper
            // builds from it. InitializeOptions later hands that order back to
            // InitializePrioritation.
            railwaySerializer.UserDefinedOrderForOverlappingTaskBasis = priorityControlHelper.GetTaskOrder(
                this.Options.PriorityControlOptions.UserDefinedOrderForOverlappingTask);

            railwaySerializer.GenericProperties = this.Options.GenericAttributeOption.Serialize();

        }

        /// <summary>
        /// Takes the base options type but fills only a RailwayToolOptions; any other type comes
        /// through the null checks unchanged. Both InitializeOptions and HasToolOptionsChanged use
        /// it, so any field read here is part of the change comparison.
        /// </summary>
        private void DeserializeRailwayOptions(Core.IO.RailwayTaskSerializer serializer, RoadToolOptionsBase roadDesignOptions)
        {
            if (serializer == null)
                throw new ArgumentNullException("serializer");

            if (roadDesignOptions == null)
                throw new ArgumentNullException("roadDesignOptions");

            var designOptions = roadDesignOptions as RailwayToolOptions;
            if (designOptions != null)
            {
                designOptions.IsChainageLimited = serializer.IsChainageLimited;
                designOptions.StartChainageLimited = serializer.StartChainageLimited;
                designOptions.EndChainageLimited = serializer.EndChainageLimited;

                designOptions.ReferenceAlignmentTaskId = serializer.ReferenceAlignmentTaskId;
                designOptions.ReferenceAlignmentTaskGuid = serializer.ReferenceAlignmentTaskGuid;

                double sc = Utilities.Raise(serializer.StartChainage, 3);
                double ec = Utilities.Floor(serializer.EndChainage, 3);
                designOptions.StartChainage = sc;
                designOptions.EndChainage = ec;

                designOptions.FullExtension = serializer.FullExtension;
                designOptions.IsNewRoadTool = serializer.IsNewRoadTool;
                designOptions.ReferenceAlignmentLastModified = serializer.ReferenceAlignmentLastModified;

                // A numeric value of 0 falls back to the first character of the Tracks text, with
                // empty text giving 1. Example: "2 ..." gives 2. Text starting with a non-digit
                // makes int.Parse throw, and HasToolOptionsChanged catches that as "changed".
                if (serializer.TracksValue != 0)
                    designOptions.TracksValue = serializer.TracksValue;
                else
                {
                    string temp = serializer.Tracks;
                    if (temp.Length > 0)
                    {
                        int i = int.Parse(temp.Substring(0, 1));
                        designOptions.TracksValue = i;
                    }
                    else
                        designOptions.TracksValue = 1;
                }

                designOptions.DoubleTrackTaskId = serializer.DoubleTrackAlignmentTaskId;
                designOptions.DoubleTrackTaskGuid = serializer.DoubleTrackAlignmentTaskGuid;
                designOptions.VerticalAlignRefTrackOnly = serializer.UseVertical;

                // Side uses the same fallback, from the first character of the Side text.
                if (serializer.SideValue != 0)
                    designOptions.SideValue = serializer.SideValue;
                else
                {
                    string temp = serializer.Side;
                    if (temp.Length > 0)
                    {
                        int i = int.Parse(temp.Substring(0, 1));
                        designOptions.SideValue = i;
                    }
                    else
                        designOptions.SideValue = 1;
                }

                designOptions.Offset = serializer.Offset;

                designOptions.DoBuild = serializer.DoBuild;
                designOptions.IsKm = serializer.IsKm;
                designOptions.AcceptBuildErrors = serializer.AcceptBuildErrors;
            }
        }

        #region Validation
        /// <summary>
        /// Validation of KM stationing functions.
        /// </summary>
        /// <returns>True unless the upgrade has failed.</returns>
        private bool CanRunKm()
        {
            if (m_UpgradeFailed)
                return false;
            else 
                return true;
        }
        
 
        /// <summary>
        /// Starts the surface description mode through StartProcess, which first normalizes km
        /// values and checks the chainage bounds.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartRailwaySurfacesAction")]
        public void RailwaySurfacesAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_SurfaceDescription);
        }

        /// <summary>
        /// Without a current task, or with a writable one, the tool must be active and the required
        /// options set. A read-only task only needs the tool to be active.
        /// </summary>
        public bool CanStartRailwaySurfacesAction()
        {
            if (m_UpgradeFailed)
                return false;
            else if (Helper.CurrentTaskDefinition == null)
                return IsActive && AreRequiredOptionsSet();
            else if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;
            else
                return IsActive && AreRequiredOptionsSet();
        }


        /// <summary>
        /// Runs the km calculator and waits for it, then takes the start and end from the km file's
        /// StationTable. The XML values replace whatever StartAppSync read from its temp file; km
        /// mode is then turned on and both values are normalized once more.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartStartKmCalcAction")]
        public void StartKmCalcAction()
        {
            if (Options.IsKm)
                if (!UpdateKMChainageValues(false))
                    return;

            EnsureTemporaryTaskExecution();
            StoreOptions();

            StartAppSync(AuthorityLevel.DesignModel_Railway_KM_Calculator, null);
      
            string kmFrom = "";
            string kmTo = "";
            double DoubleFrom = 0;
            double DoubleTo = 0;

            if (GetStartEndUsingXMLFile(ref kmFrom, ref kmTo, ref DoubleFrom, ref DoubleTo))
            {
                RailwayToolOptions opts = Options;
                if (opts != null)
                {
                    StationingPair from = new StationingPair(DoubleFrom, kmFrom);
                    opts.StartChainagePair = from;
                    opts.StartChainage = from.ContinousValue;
                    opts.StartChainageTextual = from.KmValue;

                    StationingPair To = new StationingPair(DoubleTo, kmTo);
                    opts.EndChainagePair = To;
                    opts.EndChainage = To.ContinousValue;
                    opts.EndChainageTextual = To.KmValue;

                    opts.IsKm = true;

                    UpdateKMChainageValues(false);
                }
            }
        }

        public bool CanStartStartKmCalcAction()
        {
            if (m_UpgradeFailed || ReadOnly)
                return false;
            else
                return CanRunKm();
        }

        /// <summary>
        /// Starts the speed profile mode. On exit, ExeExited clears the change-from-executable flag
        /// for this mode whatever the exit code.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartSpeedProfileAction")]
        public void SpeedProfileAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Railway_Speedprofile);
        }

        public bool CanStartSpeedProfileAction()
        {
            if (m_UpgradeFailed || ReadOnly)
                return false;

            return AreRequiredOptionsSet();
        }


        /// <summary>
        /// Starts the typical cross-section wizard. On exit, ExeExited marks the options changed
        /// unless the exit code is 0.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartCrossSectionWizardAction")]
        public void CrossSectionWizardAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Railway_TypicalCrossSection);
        }

        public bool CanStartCrossSectionWizardAction()
        {
            if (m_UpgradeFailed || ReadOnly)
                return false;

            return AreRequiredOptionsSet();
        }

        /// <summary>
        /// Needs a reference alignment GUID and either start below end or full extension, plus a
        /// complete track setup: one track as is, two tracks with side 1 or 2 and a positive
        /// offset, or three with a double-track GUID. Example: tracks 2, side 2, offset 0 is not
        /// ready.
        /// </summary>
        protected override bool AreRequiredOptionsSet()
        {
            if (m_UpgradeFailed)
                return false;

            RailwayToolOptions opts = Options;

            bool referenceAlignmentIsSet = (opts.ReferenceAlignmentTaskGuid != Guid.Empty) && (opts.StartChainage < opts.EndChainage || opts.FullExtension);

            bool ready = false;

            if (opts.TracksValue == 1)
                ready = true;
            else if (opts.TracksValue == 2 && (opts.SideValue == 1 || opts.SideValue == 2) && opts.Offset > 0)
                ready = true;
            else if (opts.TracksValue == 3 && opts.DoubleTrackTaskGuid != Guid.Empty)
                ready = true;

            return (referenceAlignmentIsSet  && ready);
        }

        /// <summary>
        /// Passes km and template state, the attachments and the reference GUID to the report
        /// handler, together with the railway configuration and a station equation helper.
        /// </summary>
        protected override GenerateReportOptions ExecuteReport(Segment segment, bool isValidSection)
        {
            RailwayCmd rcmd = new RailwayCmd();
            rcmd.IsKm = Options.IsKm;
            rcmd.TaskDefinition = Helper.CurrentTaskDefinition;
            rcmd.IsFromTemplate = Options.IsFromTemplate;
            rcmd.ToolId = ExternalToolId;
            rcmd.MiscProjectFiles = Options.MiscProjectFiles;
            rcmd.ReferenceAlignmentTaskGuid = Options.ReferenceAlignmentTaskGuid;

            GenerateReportHandler handler = new GenerateReportHandler();
            StationEquationHelper helper = CreateStaEqationHelper();
            return handler.ExecuteReportControl(segment.from, segment.to, GenerateReportHandler.RailwayConfig, isValidSection, rcmd, helper);
        }

        /// <summary>
        /// In km mode each segment adds three values, From, Station and To, and a single batch
        /// conversion is split back by index 3i, 3i+1 and 3i+2. Example: segment 1 reads outputs 3,
        /// 4 and 5. Otherwise the base formatting is used.
        /// </summary>
        protected override void FillStationFormat(List<Core.Modeler.Quantity.Engine.BuildQuanitySegmentData> quantitySegments)
        {
            if (Options.IsKm)
            {
                List<double> inputList = new List<double>();

                foreach (BuildQuanitySegmentData seg in quantitySegments)
                {
                    inputList.Add(seg.From);
                    inputList.Add(seg.Station);
                    inputList.Add(seg.To);    
                }

                List<string> outputList = StationingContinous2Km(inputList);
    
                if (outputList != null)
                {
                    for (int i = 0; i < quantitySegments.Count; i++)
                    {
                        int y = 3 * i;
                        quantitySegments[i].FromFormat = outputList[y];
                        quantitySegments[i].StationFormat = outputList[y + 1];
                        quantitySegments[i].ToFormat = outputList[y + 2];
                    }
                }
            }
            else
                base.FillStationFormat(quantitySegments);
        }

        /// <summary>
        /// Compares the live ribbon values with the snapshot from resetInitData. The offset is
        /// compared as an exact double. DoubleTrackTaskGuid is not part of the snapshot.
        /// </summary>
        private bool ribbonDataChanged()
        {           
            RailwayToolOptions opts1 = Options;

            if (m_initTracksValue != opts1.TracksValue) return true; 
            if (m_initDoubleTrackTaskId != opts1.DoubleTrackTaskId) return true;
            if (m_initSideValue != opts1.SideValue) return true;
            if (m_initOffset != opts1.Offset) return true;
            if (m_initVerticalAlignRefTrackOnly != opts1.VerticalAlignRefTrackOnly) return true;

            return false;
        }

        /// <summary>
        /// Called after loading and after each build with typical cross-sections, so only ribbon
        /// edits made after the last such build lead to another one.
        /// </summary>
        private void resetInitData()
        {
            RailwayToolOptions opts1 = Options;

            m_initTracksValue = opts1.TracksValue;
            m_initDoubleTrackTaskId = opts1.DoubleTrackTaskId;
            m_initSideValue = opts1.SideValue;
            m_initOffset = opts1.Offset;
            m_initVerticalAlignRefTrackOnly = opts1.VerticalAlignRefTrackOnly;
        }

        #endregion
    }

}
