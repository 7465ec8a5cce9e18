/*
 * Runs a road design task. It loads stored task settings into RoadToolOptions, tracks which
 * settings the user or other tools have changed, and launches an external design program to build
 * or edit the road model. Results come back through Process.Exited handlers, which marshal onto
 * the UI thread with BeginInvoke and parse text files from the user's temp path. The expected
 * order is InitializeOptions, then Enter, then the actions (Preview, StartProcess and the settings
 * dialog), then Confirm or ConfirmCancel, and finally Exit. The change flags and the baseline
 * fields m_initDesignStandard and m_initRoadClass are shared by all these steps. They decide
 * whether Confirm rebuilds, builds with a typical cross section, or only clears the result.
 */
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.OSG;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools.Controls;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Extensions.Design.TaskPerformers;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using System.Globalization;
using System.IO;
using System.Text;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Extensions.Design.Handlers;
using QuadriModelBase = Cyvovo.Novapoint.Core.QuadriModel;
using QuadriTaskDefinitionBase = Cyvovo.Novapoint.Core.QuadriTaskDefinition;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// The alignment based road design tool.
    /// </summary>
    public class RoadDesignTool : RoadToolBase
    {
        /// <summary>
        /// Holds the first classification that GetRoadDesignClassificationsFromFile finds marked
        /// with flag "2". It is assigned only while null, so later flagged lines do not overwrite
        /// it.
        /// </summary>
        private string m_defaultClassification;
        /// <summary>
        /// Starts as true, and is set true again by Options_Changed, InitializeOptions and Enter.
        /// GetAttributesFromFile, ExeExited and Exit clear it. StartProcess reads it in
        /// DesignStandard mode to decide whether a new, non-edit task stores its options before the
        /// launch.
        /// </summary>
        private bool m_RoadClassificationChanged = true;
        /// <summary>
        /// The classification last seen by Options_Changed; each event compares against it and then
        /// replaces it.
        /// </summary>
        private string oldRoadClassification = "";
        /// <summary>
        /// Baseline design standard and classification. Preview and Confirm compare the current
        /// options with these two fields. Any difference (outside the TemplateFromExisting mode)
        /// selects a DesignModel_Build_With_TypicalCS build, after which the baseline is moved to
        /// the current values.
        /// </summary>
        private string m_initDesignStandard = "";
        private string m_initRoadClass = "";

        /// <summary>
        /// Hides the base property with a cast. The constructor always passes a RoadToolOptions to
        /// the base, so the cast holds for this class.
        /// </summary>
        new public RoadToolOptions Options
        {
            get { return (RoadToolOptions)base.Options; }
        }

        private static ILog m_Log;
        /// <summary>
        /// Created lazily on first read. Inside this getter, GetCurrentMethod().DeclaringType is
        /// RoadDesignTool, so the logger is named after this class.
        /// </summary>
        private static ILog Log
        {
            get { return m_Log ?? (m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType)); }
        }

        /// <summary>
        /// Backing field for the lazily created per-class user log. Messages written here are
        /// addressed to the user rather than to the debug log.
        /// </summary>
        private static IUserLog m_UserLog;

        private static IUserLog UserLog
        {
            // Created on first read through ApplicationBase.GetUserLogger, keyed by the same
            // declaring type as Log.
            get { return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType)); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RoadDesignTool"/> class.
        /// </summary>
        public RoadDesignTool() : base(new RoadOpener(), new RoadToolOptions())
        {
            // Edits to the calculation basis or to the illustration objects of the shared query
            // tools raise these events, which mark the task as changed so that Confirm rebuilds.
            CalculationBasisHandler.CalcBasisQueryTool.Options.Changed += CalcBasisOptions_Changed;
            CalculationBasisHandler.IllustrationObjectsQueryTool.Options.Changed += IllustrationObjects_Changed;
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            // InitializeOptions, HasToolOptionsChanged and StoreOptions cast serializers to
            // RoadTaskSerializer, so they rely on this factory returning that type.
            return new RoadTaskSerializer();
        }

        /// <summary>
        /// Called by framework to determine if this action is valid
        /// </summary>
        /// <returns>True if valid</returns>
        public bool CanSelectSettings()
        {
            // Settings stay available unless DoUpgradeRoadTask has failed.
            return !m_UpgradeFailed;
        }

        /// <summary>
        /// Settings: change settings and other
        /// </summary>
        [ActionMethod("Settings", AllowedToRunMethodName = "CanSelectSettings")]
        public void SelectSettings()
        {
            // Takes snapshots before the dialog opens. The dialog is handed the live
            // PriorityControlOptions and GenericAttributeOption, so a comparison afterwards needs
            // copies taken beforehand. Each generic property is copied field by field, because
            // copying only the list would leave the same item objects on both sides of the
            // comparison.
            List<TaskDependency> originalOrder = new List<TaskDependency>(Options.PriorityControlOptions.UserDefinedOrderForOverlappingTask);
            List<GenericPropertyItem> originalGenericProperty = new List<GenericPropertyItem>();
            foreach (GenericPropertyItem genericPropertyItem in Options.GenericAttributeOption.GenericPropertyItems)
            {
                originalGenericProperty.Add(new GenericPropertyItem() { Description = genericPropertyItem.Description, Name = genericPropertyItem.Name, Value = genericPropertyItem.Value, Type = genericPropertyItem.Type });
            }
            string originalPhase = Options.Phase;
            // The dialog receives the current phase, the priority options, the generic attributes
            // and the model. After OK, only the phase is read back explicitly through GetPhase.
            SettingsMainForm sf = new SettingsMainForm(0, Options.Phase, Options.PriorityControlOptions, Options.GenericAttributeOption, Helper.EnsureCurrentModel(), SettingType.PhaseGeneralAndPriority, true);

            // On OK, each flag is raised only when its value really differs from the snapshot. The
            // flags are never cleared here; a build, Enter, Exit or InitializeOptions resets them.
            if (sf.ShowDialog() == DialogResult.OK)
            {
                Options.Phase = sf.GetPhase();
                if (originalPhase != Options.Phase)
                    m_PhaseChanged = true;
                if (IsPriorityChanged(originalOrder, Options.PriorityControlOptions.UserDefinedOrderForOverlappingTask))
                {
                    m_CalcBasisChanged = true;
                }
                if (IsGenericAttributesChanged(originalGenericProperty, Options.GenericAttributeOption.GenericPropertyItems))
                    m_GenericAttributesChanged = true;
            }
        }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            // roadOptions and Options are the same object; the local only avoids repeating the
            // cast.
            RoadToolOptions roadOptions = Options;

            // These defaults hold for a writable, non-edit task. Later branches switch to edit
            // mode or disable the controls for read-only tasks.
            roadOptions.EnableControls = true;
            roadOptions.IsEditMode = false;

            RoadTaskSerializer roadTaskSerializer = (RoadTaskSerializer)taskSerializer;


            // Do not update GUI
            roadOptions.BeginUpdate();
            // The finally block ends the GUI update and resets every change flag even when the
            // read-only branch returns early, so loading a task never counts as a user change.
            try
            {
                PriorityControlHelper helper = new PriorityControlHelper();
                // store initial RepriotizeFeatureListTask
                Options.PriorityControlOptions.RepriotizeFeatureListTask = roadTaskSerializer.RepriotizeFeatureListTaskBasis;
                // The base options are loaded first, then the road-specific fields from the same
                // serializer.
                base.InitializeOptions(taskSerializer);
                DeserializeRoadDesignOptions(roadTaskSerializer, roadOptions);
                // From now on, GetRoadDesignClassificationsFromFile keeps the deserialized
                // standard and classification instead of overwriting them with the file's default
                // line.
                m_hasDeserialized = true;
                roadOptions.DoBuild = true;

                // An empty stored standard or classification falls back to the defaults read from
                // the classification file.
                if (string.IsNullOrEmpty(roadOptions.DesignStandard))
                    roadOptions.DesignStandard = roadOptions.RoadDesignDefault;
                if (string.IsNullOrEmpty(roadOptions.RoadClassification))
                    roadOptions.RoadClassification = roadOptions.RoadClassificationDefault;

                // A read-only task returns here. The baseline, priority order, phase, task version
                // and generic attributes below are then not loaded, but the finally block still
                // runs.
                if (ReadOnly)
                {
                    roadOptions.EnableControls = false;
                    return;
                }
                else //not readOnly
                {
                    // When editing, a task counts as RoadDesignToolMode_EditPost1930 if it was
                    // last saved by this tool (IsNewRoadTool) or already has a reference
                    // alignment; otherwise it is RoadDesignToolMode_EditPre1930.
                    if (Helper.InEditMode)
                    {
                        roadOptions.IsEditMode = true;
                        if (roadOptions.IsNewRoadTool || roadOptions.ReferenceAlignmentTaskGuid != Guid.Empty)
                        {
                            m_roadDesignToolMode = RoadToolBase.RoadDesignToolMode.RoadDesignToolMode_EditPost1930;
                        }
                        else
                        {
                            m_roadDesignToolMode = RoadToolBase.RoadDesignToolMode.RoadDesignToolMode_EditPre1930;
                        }
                    }
                    else //new task?
                    {
                        // A new task takes a template mode only when a main project file is set
                        // and at least one misc project file exists; otherwise the mode is left
                        // unchanged.
                        if (roadOptions.MainProjectFileName != null && roadOptions.MiscProjectFiles.Length != 0)
                        {
                            // When starting from an existing result, the standard, classification
                            // and full extension are cleared. The general-properties program is
                            // launched so that GetInitAttributesFromFile can fill them in, and
                            // RequestExistingResult is then issued. Mode TemplateFromExisting
                            // later exempts builds from the typical-cross-section rule and from
                            // the empty calculation-basis prompt.
                            if (roadOptions.IsFromExisting)
                            {
                                roadOptions.DesignStandard = String.Empty;
                                roadOptions.RoadClassification = String.Empty;
                                roadOptions.FullExtension = false;
                                InitializeGeneralProperties_Sync();
                                m_RoadClassificationChanged = false;
                                StoreOptions();
                                m_roadDesignToolMode = RoadToolBase.RoadDesignToolMode.RoadDesignToolMode_TemplateFromExisting;
                                RequestExistingResult();
                            }
                            else
                            {
                                m_roadDesignToolMode = RoadToolBase.RoadDesignToolMode.RoadDesignToolMode_TemplateDefaultRoad;
                            }


                        }
                    }
                }

                // The baseline is taken after all defaulting and template decisions. A later
                // mismatch therefore means the standard or classification changed after loading.
                m_initDesignStandard = roadOptions.DesignStandard;
                m_initRoadClass = roadOptions.RoadClassification;

                Options.GenericAttributeOption.Deserialize(roadTaskSerializer.GenericProperties);

                Log.DebugFormat("InitializeOptions - MainProjectFile: {0}", roadOptions.MainProjectFileName);

                // Priority settings are rebuilt from the calculation-basis selection query,
                // together with the stored reprioritize list and overlap order, with no filter
                // applied.
                helper.InitializePrioritation(CalculationBasisHandler.CalcBasisQueryTool.Options.SelectionQuery, roadTaskSerializer.RepriotizeFeatureListTaskBasis, roadTaskSerializer.UserDefinedOrderForOverlappingTaskBasis, "", Options.PriorityControlOptions, Helper.EnsureCurrentModel(), PriorityFilter.None);
                // Phase and TaskVersion come straight from the serializer. TaskVersion was already
                // set in DeserializeRoadDesignOptions, and the value is the same.
                Options.Phase = roadTaskSerializer.Phase;
                Options.TaskVersion = roadTaskSerializer.Version;
                Options.GenericAttributeOption.Deserialize(roadTaskSerializer.GenericProperties);
            }
            finally
            {
                // m_RoadClassificationChanged is forced to true last. This also overrides the
                // false set in the from-existing branch, so the first DesignStandard launch stores
                // options.
                roadOptions.EndUpdate();
                m_CalcBasisChanged = false;
                m_IllustrationObjectsChanged = false;
                m_GenericAttributesChanged = false;
                m_PhaseChanged = false;
                m_TaskVersionChanged = false;
                m_RoadClassificationChanged = true;
            }
        }

        protected void InitializeGeneralProperties_Sync()
        {
            // Any running process with the startup process name, started by any task, blocks this
            // launch and leaves the fields unfilled.
            Process[] localByName = Process.GetProcessesByName(Options.DesignModelStartupProcessName);
            if (localByName.Length > 0)
            {
                return;
            }

            // The temporary task must exist and hold the current options before the arguments are
            // built, because the external program reads the task rather than this object.
            EnsureTemporaryTaskExecution();
            StoreOptions();
            string arguments = GetArguments(ExternalToolId, AuthorityLevel.DesignModel_General_Properties);

            try
            {
                // EnableRaisingEvents is set, but completion is observed by waiting inside the
                // progress item rather than through an Exited handler.
                Process process = new Process()
                {
                    EnableRaisingEvents = true,
                    StartInfo =
					    {
						    FileName = Options.DesignModelExeFile,
						    WorkingDirectory = GetWorkingDirectory(),
						    Arguments = arguments
					    }
                };


                Log.DebugFormat("Starting design module '{0} {1} {2}'", GetWorkingDirectory(), Options.DesignModelExeFile, arguments);
                // The progress item starts the program and blocks until it exits. It then queues
                // GetInitAttributesFromFile on the main form's thread, because the progress
                // callback does not run on the UI thread.
                ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.ProcessBased, (IProgressItem progressItem) => { process.Start(); process.WaitForExit(); m_Log.DebugFormat("DesignModelStartup.exe has exited from mode: " + AuthorityLevel.DesignModel_General_Properties.ToString() + " (" + 9900 + ")"); ApplicationBase.Instance.MainForm.BeginInvoke(new System.Action(GetInitAttributesFromFile)); return true; });
            }
            catch (Exception ex)
            {
                // The catch covers only creating the Process and registering the progress item. An
                // exception thrown inside the callback is not caught here.
                Log.Error("RoadDesignTool: " + ex.Message, ex);
            }
        }

        private void InitializeDesignStandards_Sync()
        {
            // Unlike InitializeGeneralProperties_Sync, this builds the arguments before the
            // running-process check and does not store options first, since the classification
            // list does not depend on the task.
            string arguments = GetArguments(ExternalToolId, AuthorityLevel.DesignModel_RoadDesignClassifications);
            // A running process with the startup process name blocks the read; Enter then tries
            // again on the next entry, because RoadDesignStandardsReadFromFile stays false.
            Process[] localByName = Process.GetProcessesByName(Options.DesignModelStartupProcessName);
            if (localByName.Length > 0)
            {
                return;
            }

            try
            {
                Process process = new Process()
                {
                    EnableRaisingEvents = true,
                    StartInfo =
					{
						FileName = Options.DesignModelExeFile,
						WorkingDirectory = GetWorkingDirectory(),
						Arguments = arguments
					}
                };


                Log.DebugFormat("Starting design module '{0} {1} {2}'", GetWorkingDirectory(), Options.DesignModelExeFile, arguments);
                // Waits for the program inside the progress item, then queues
                // GetRoadDesignClassificationsFromFile on the UI thread to fill the standard and
                // classification lists.
                ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.ProcessBased, (IProgressItem progressItem) => { process.Start(); process.WaitForExit(); m_Log.DebugFormat("DesignModelStartup.exe has exited from mode: " + AuthorityLevel.DesignModel_RoadDesignClassifications.ToString() + " (" + 2103 + ")"); ApplicationBase.Instance.MainForm.BeginInvoke(new System.Action(GetRoadDesignClassificationsFromFile)); return true; });
            }
            catch (Exception ex)
            {
                Log.Error("RoadDesignTool: " + ex.Message);
            }
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            // Only the classification is tracked here. The first event after construction compares
            // against "", so any non-empty classification sets the flag.
            RoadToolOptions _Options = sender as RoadToolOptions;
            // Example: if the old value is "A" and the new one "B", the flag becomes true and the
            // old value becomes "B". A later event that still carries "B" leaves the flag as it
            // was, because this handler never clears it.
            if (_Options.RoadClassification != oldRoadClassification)
                m_RoadClassificationChanged = true;
            oldRoadClassification = _Options.RoadClassification;
        }

        private void CalcBasisOptions_Changed(object sender, EventArgs e)
        {
            // Any change to the calculation basis marks the task as changed, whatever the sender
            // is.
            m_CalcBasisChanged = true;
            FeatureQueryToolOptions fqto = sender as FeatureQueryToolOptions;
            // The priority input is recomputed from the new selection query only when the sender
            // really is the query tool options.
            if (fqto != null)
            {
                PriorityControlHelper helper = new PriorityControlHelper();
                helper.SetPrioritationInput(fqto.SelectionQuery, Options.PriorityControlOptions, Helper.EnsureCurrentModel(), PriorityFilter.None);
            }
        }

        private void IllustrationObjects_Changed(object sender, EventArgs e)
        {
            // Read by HasToolOptionsChanged and cleared after every build or external program
            // exit.
            m_IllustrationObjectsChanged = true;
        }

        /// <summary>
        /// Preview: Show preview of the result.
        /// </summary>
        [ActionMethod(DefaultText = "Preview",
                      AllowedToRunMethodName = "CanPreview")]
        public void Preview()
        {
            // Get selected alignment
            var currentModel = Helper.GetCurrentModel();
            // Without a current model there is nothing to build, so Preview does nothing.
            if (currentModel == null)
                return;

            //Force synchronous operation as contextual panel sometimes destroys and closes the os3d panel.
            var original_AsynchronousRenderingEnabled = OsgCommonSettings.Default.AsynchronousRenderingEnabled;
            OsgCommonSettings.Default.AsynchronousRenderingEnabled = false;

            try
            {
                // The model update is closed before ShowPreview, so the preview sees the finished
                // build.
                currentModel.BeginUpdate();
                try
                {
                    // run process
                    if ((m_initDesignStandard != Options.DesignStandard
                        || m_initRoadClass != Options.RoadClassification) && m_roadDesignToolMode != RoadToolBase.RoadDesignToolMode.RoadDesignToolMode_TemplateFromExisting)
                    {
                        // Example: with baseline "S1"/"C1", picking classification "C2" gives a
                        // build with typical cross section and the baseline becomes "S1"/"C2"; the
                        // next Preview without changes does a plain build.
                        BuildModel(RoadToolBase.AuthorityLevel.DesignModel_Build_With_TypicalCS);
                        m_initDesignStandard = Options.DesignStandard;
                        m_initRoadClass = Options.RoadClassification;
                    }
                    else
                        BuildModel(RoadToolBase.AuthorityLevel.DesignModel_Build);

                    // All change flags, including the one set by the external program, are
                    // cleared, so a Confirm directly after Preview does not rebuild unless
                    // something changes again.
                    m_CalcBasisChanged = false;
                    m_IllustrationObjectsChanged = false;
                    m_GenericAttributesChanged = false;
                    m_PhaseChanged = false;
                    m_TaskVersionChanged = false;
                    m_optionsChangedFromExe = false;

                    // The phase and generic attributes are attached to the result after every
                    // preview build.
                    ConnectPhaseAndGenericAttributeToResultFeature(Options.Phase, Options.GenericAttributeOption);
                }
                finally
                {
                    currentModel.EndUpdate();
                }

                // show preview
                ShowPreview();
            }
            finally
            {
                // Restored in the outer finally, so a failed build still returns the rendering
                // setting to its earlier value.
                OsgCommonSettings.Default.AsynchronousRenderingEnabled = original_AsynchronousRenderingEnabled;
            }
        }

        /// <summary>
        /// Determine if the preview action is possible
        /// </summary>
        /// <returns>True if preview possible</returns>
        public override bool CanPreview()
        {
            // Preview needs a writable task, no failed upgrade, and all options that
            // AreRequiredOptionsSet checks.
            if (m_UpgradeFailed || ReadOnly)
                return false;

            return AreRequiredOptionsSet();
        }


        /// <summary>
        /// OK: Confirm the current changes
        /// </summary>
        /// <param name="doConfirm">Continue to store Options or not</param>
        protected override void Confirm(ref bool doConfirm)
        {
            // Logs each input that decides which of the branches below runs.
            Log.Debug("Confirm - [MainProjectFile: " + Options.MainProjectFileName);
            Log.Debug($"Confirm - [m_optionsChangedFromExe: {m_optionsChangedFromExe}");
            Log.Debug($"Confirm - [m_CalcBasisChanged:{m_CalcBasisChanged}");
            Log.Debug($"Confirm - [m_IllustrationObjectsChanged:{m_IllustrationObjectsChanged}");
            Log.Debug($"Confirm - [m_GenericAttributesChanged:{m_GenericAttributesChanged}");
            Log.Debug($"Confirm - [m_PhaseChanged:{m_PhaseChanged}");
            Log.Debug($"Confirm - [m_TaskVersionChanged:{m_TaskVersionChanged}");
            Log.Debug($"Confirm - [m_referenceAlignmentChangedFromAcad: {m_referenceAlignmentChangedFromAcad}");
            Log.Debug($"Confirm - [ReferenceAlignmentTaskGuid: {Options.ReferenceAlignmentTaskGuid}");
            Log.Debug($"Confirm - [Options.DoBuild:{Options.DoBuild}");
            // do incremental update
            if (Helper.GetCurrentModel() == null)
                return;

            // Remembers whether a build ran, so that only built results get the phase and generic
            // attributes.
            bool hasBuilt = false;
            //Force synchronous operation as contextual panel sometimes destroys and closes the os3d panel.
            var original_AsynchronousRenderingEnabled = OsgCommonSettings.Default.AsynchronousRenderingEnabled;
            OsgCommonSettings.Default.AsynchronousRenderingEnabled = false;

            // Model updates are batched for the whole confirm, and the matching EndUpdate sits in
            // the finally block.
            Helper.GetCurrentModel().BeginUpdate();
            try
            {
                // When DoBuild is false the model is never built. If anything changed, the old
                // result is cleared with DesignModel_ClearResult so that it cannot stay out of
                // step with the stored options.
                if (!Options.DoBuild)
                {
                    // no need to build.
                    // But make sure the current result is cleared if something changed

                    if (HasToolOptionsChanged())
                    {
                        BuildModel(AuthorityLevel.DesignModel_ClearResult);
                        UserLog.Info(Resources.RoadDesignTool_ModelNotBuilt);
                    }
                }
                else if (m_referenceAlignmentChangedFromAcad)
                {
                    // A false result means the user chose to cancel at the empty calculation-basis
                    // prompt. doConfirm is then already false, base.Confirm is skipped, and the
                    // finally block still restores the model and the rendering setting.
                    if (!BuildModel(AuthorityLevel.DesignModel_Build, ref doConfirm))
                        return;
                    hasBuilt = true;
                    m_initDesignStandard = Options.DesignStandard;
                    m_initRoadClass = Options.RoadClassification;
                }
                else if (HasToolOptionsChanged())
                {
                    // After the external program has read input data (mode
                    // RoadDesignToolMode_TemplateDefaultRoadReadIND), a plain build is used, even
                    // if the standard or classification differs from the baseline.
                    if (m_roadDesignToolMode == RoadDesignToolMode.RoadDesignToolMode_TemplateDefaultRoadReadIND)
                    {
                        if (!BuildModel(AuthorityLevel.DesignModel_Build, ref doConfirm))
                            return;
                        hasBuilt = true;
                    }
                    else if ((m_initDesignStandard != Options.DesignStandard || m_initRoadClass != Options.RoadClassification) && m_roadDesignToolMode != RoadToolBase.RoadDesignToolMode.RoadDesignToolMode_TemplateFromExisting)
                    {
                        if (!BuildModel(AuthorityLevel.DesignModel_Build_With_TypicalCS, ref doConfirm))
                            return;
                        hasBuilt = true;
                        m_initDesignStandard = Options.DesignStandard;
                        m_initRoadClass = Options.RoadClassification;
                    }
                    else
                    {
                        if (!BuildModel(AuthorityLevel.DesignModel_Build, ref doConfirm))
                            return;
                        hasBuilt = true;
                    }
                }
                else if (this.Options.ReferenceAlignmentTaskGuid == Guid.Empty)
                {
                    //This is to handle the exception when the task is run first time, and no alignment has been selected.
                    EnsureTemporaryTaskExecution();
                }
                // remember current reference last modified
                Options.ReferenceAlignmentLastModified = Options.GetAlignmentLastModified();
                // Marks the stored task as saved by this tool, so the next edit enters
                // RoadDesignToolMode_EditPost1930 in InitializeOptions.
                Options.IsNewRoadTool = true;
                // Runs after the road-specific build, and only if no branch above has returned
                // early.
                base.Confirm(ref doConfirm);

                if (hasBuilt)
                    ConnectPhaseAndGenericAttributeToResultFeature(Options.Phase, Options.GenericAttributeOption);
            }
            finally
            {
                Helper.GetCurrentModel().EndUpdate();
                OsgCommonSettings.Default.AsynchronousRenderingEnabled = original_AsynchronousRenderingEnabled;
            }
        }

        /// <summary>
        /// Check if settings have changes
        /// </summary>
        /// <returns>True if settings have changes</returns>
        private bool HasToolOptionsChanged()
        {
            // Any flag raised by the dialogs, the query tools, the external program or an upgrade
            // short-circuits the comparison.
            if (m_optionsChangedFromExe || m_CalcBasisChanged || m_IllustrationObjectsChanged || m_GenericAttributesChanged ||
                m_PhaseChanged || m_TaskVersionChanged)
                return true;

            bool changed = false;

            RoadToolOptions currentOptions = Options;
            // A fresh options object is filled from the serializer of the stored task, so the
            // comparison is made against what is saved, not against the live options.
            RoadToolOptions storedOptions = new RoadToolOptions();

            try
            {
                DeserializeRoadDesignOptions((RoadTaskSerializer)Helper.TaskSerializer, storedOptions);

                // The base overload compares the shared fields. The four road-specific fields
                // follow, and each mismatch sets changed to the return value of
                // SetToolChangesTrue.
                changed = HasToolOptionsChanged(currentOptions, storedOptions);

                if (currentOptions.DesignStandard != storedOptions.DesignStandard)
                    changed = SetToolChangesTrue("DesignStandard");
                if (currentOptions.RoadClassification != storedOptions.RoadClassification)
                    changed = SetToolChangesTrue("RoadClassification");
                if (currentOptions.ApplySuperelevation != storedOptions.ApplySuperelevation)
                    changed = SetToolChangesTrue("ApplySuperelevation");
                if (currentOptions.ApplyWidening != storedOptions.ApplyWidening)
                    changed = SetToolChangesTrue("ApplyWidening");
            }
            catch (Exception ex)
            {
                Log.Info("Could not read task properies to check for changes (not a fault if saving a new task)", ex);
                changed = true;
            }
            return changed;
        }

        private bool BuildModel(AuthorityLevel mode, ref bool doConfirm)
        {
            // With no features in the calculation basis (and outside TemplateFromExisting), the
            // user is asked. Yes cancels the confirm and returns false; No continues with the
            // build.
            if (m_roadDesignToolMode != RoadToolBase.RoadDesignToolMode.RoadDesignToolMode_TemplateFromExisting && CalculationBasisHandler.CalcBasisQueryTool.Options.FeatureCount == 0)
            {
                DialogResult result = MessageBox.Show(Resources.RoadTool_CalculationBaseNotSetText, "", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    doConfirm = false;
                    return false;
                }
            }

            // True only when chainage limiting is on now but was off in the last build.
            bool chainageLimited = Options.IsChainageLimited && !m_lastBuildLimitedChainage;

            // Skips the build when this tool has already built once, limiting is on, and the last
            // build was also limited. Example: first build limited, so the last-limited and
            // successive-build flags are both true; a second Confirm with IsChainageLimited true
            // gets chainageLimited false and returns true without building.
            if (m_SuccessiveBuild && Options.IsChainageLimited && !chainageLimited)
                return true;

            BuildModel(mode);
            return true;
        }

        /// <summary>
        /// Build the road model (creates the DesignModelStartup process).
        /// </summary>
        /// <param name="mode">Mode to use when the tool should build.</param>
        private void BuildModel(AuthorityLevel mode)
        {
            // Any running process with the startup process name, even one started by another task,
            // makes this a no-op. The change flags below then stay raised.
            Process[] localByName = Process.GetProcessesByName(Options.DesignModelStartupProcessName);
            if (localByName.Length > 0)
            {
                return;
            }

            // In offline mode the current selection is cleared before the model is rebuilt.
            if (ApplicationBase.Instance.Environment.IsOfflineMode)
            {
                SelectManager.Instance?.ClearCurrentSelection();
            }

            QuadriModelBase quadriModelBase = Helper.EnsureCurrentModel();
            QuadriTaskDefinitionBase currentTaskDefinition = Helper.CurrentTaskDefinition;

            // The temporary task and stored options must be up to date before GetArguments,
            // because the external build reads them from the task.
            EnsureTemporaryTaskExecution();
            this.StoreOptions();

            string arguments = this.GetArguments(this.ExternalToolId, mode);

            StartAppSync(mode, arguments);

            // Only these four flags are reset here. m_TaskVersionChanged and
            // m_optionsChangedFromExe are cleared by the callers or by ExeExited.
            m_CalcBasisChanged = false;
            m_IllustrationObjectsChanged = false;
            m_GenericAttributesChanged = false;
            m_PhaseChanged = false;
            // Feeds the successive-build check in BuildModel(mode, ref doConfirm).
            m_lastBuildLimitedChainage = Options.IsChainageLimited;
            m_SuccessiveBuild = true;
        }

        protected override void Enter()
        {
            // The base runs first, so the options are populated before the checks below.
            base.Enter();

            // A new task is made by the current version of its type (a stored task's version is read
            // in InitializeOptions, as the temporary task of an edit is stamped with it).
            if (Helper.CurrentTaskDefinition == null)
                Options.TaskVersion = Definition.CurrentVersion;

            // The standard and classification lists are loaded once from the external program; the
            // flag is set only after a complete read of the classification file.
            if (!Options.RoadDesignStandardsReadFromFile)
                InitializeDesignStandards_Sync();

            // With full extension on, the chainage range is replaced by the reference alignment's
            // full range when AlignmentHelper can supply it; otherwise the stored range is kept.
            if (this.Options.FullExtension)
            {
                double startChainage = double.NaN;
                double endChainage = double.NaN;
                if (Cyvovo.Novapoint.Tools.AlignmentHelper.GetStartAndEndChainage(ref startChainage, ref endChainage, this.Options.CurrentModel, this.Options.ReferenceAlignmentTaskId))
                {
                    this.Options.StartChainage = startChainage;
                    this.Options.EndChainage = endChainage;
                }
            }

            QuadriDateTime storedReferenceAlignmentLastModified = this.Options.ReferenceAlignmentLastModified;
            QuadriDateTime currentReferenceAlignmentLastModified = this.Options.GetAlignmentLastModified();

            // A different last-modified time of the reference alignment means it was edited after
            // the task was saved. The new time is remembered, and Confirm will rebuild through the
            // m_referenceAlignmentChangedFromAcad branch.
            if (currentReferenceAlignmentLastModified.CompareTo(storedReferenceAlignmentLastModified) != 0)
            {
                Options.ReferenceAlignmentLastModified = currentReferenceAlignmentLastModified;
                m_referenceAlignmentChangedFromAcad = true;
            }
            else
                m_referenceAlignmentChangedFromAcad = false;

            // Entering starts from a clean state. m_RoadClassificationChanged is set to true so
            // that the first DesignStandard launch stores options.
            m_CalcBasisChanged = false;
            m_IllustrationObjectsChanged = false;
            m_GenericAttributesChanged = false;
            m_PhaseChanged = false;
            m_TaskVersionChanged = false;
            m_RoadClassificationChanged = true;
        }

        /// <summary>
        /// Dispose the UI of this tool.
        /// </summary>
        protected override void Exit()
        {
            // dispose windows opened by this task
            if (isExistingWindow(m_wb))
                m_wb.Close();

            // Every per-session flag is reset, and the mode returns to
            // RoadDesignToolMode_NotDefined. Clearing m_hasDeserialized lets the next
            // classification read apply the file's default standard and classification.
            m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_NotDefined;
            m_hasDeserialized = false;
            m_optionsChangedFromExe = false;
            m_CalcBasisChanged = false;
            m_IllustrationObjectsChanged = false;
            m_GenericAttributesChanged = false;
            m_PhaseChanged = false;
            m_TaskVersionChanged = false;
            m_RoadClassificationChanged = false;
            m_referenceAlignmentChangedFromAcad = false;

            // The base Exit runs last, after the road-specific state is reset.
            base.Exit();
        }

        protected override bool ConfirmCancel()
        {
            // A read-only task has nothing to lose, so cancel is always allowed.
            if (ReadOnly)
                return true;

            QuadriModelBase currentModel = Helper.EnsureCurrentModel();
            if (currentModel != null)
            {
                // The user is asked only when HasToolOptionsChanged reports a difference; any
                // result other than OK refuses the cancel.
                if (HasToolOptionsChanged())
                {
                    QueryCancelForm queryCancelForm = new QueryCancelForm();
                    DialogResult dialogResult = queryCancelForm.ShowDialog();

                    if (dialogResult != DialogResult.OK)
                        return false;
                }
            }

            return true;
        }

        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            // The base fields are written first, then the road-specific ones. The serializer must
            // be a RoadTaskSerializer, or the cast below throws.
            if (serializer == null)
                throw new ArgumentNullException("serializer");

            base.StoreOptions(serializer);

            RoadTaskSerializer roadTaskSerializer = (RoadTaskSerializer)serializer;
            RoadToolOptions roadOpts = Options;

            roadTaskSerializer.ReferenceAlignmentTaskGuid = roadOpts.ReferenceAlignmentTaskGuid;
            roadTaskSerializer.IsChainageLimited = roadOpts.IsChainageLimited;
            roadTaskSerializer.StartChainageLimited = roadOpts.StartChainageLimited;
            roadTaskSerializer.EndChainageLimited = roadOpts.EndChainageLimited;
            roadTaskSerializer.StartChainage = roadOpts.StartChainage;
            roadTaskSerializer.EndChainage = roadOpts.EndChainage;
            roadTaskSerializer.FullExtension = roadOpts.FullExtension;
            roadTaskSerializer.DesignStandard = roadOpts.DesignStandard;
            roadTaskSerializer.RoadClassification = roadOpts.RoadClassification;
            roadTaskSerializer.ApplySuperelevation = roadOpts.ApplySuperelevation;
            roadTaskSerializer.ApplyWidening = roadOpts.ApplyWidening;
            roadTaskSerializer.IsNewRoadTool = roadOpts.IsNewRoadTool;
            roadTaskSerializer.ReferenceAlignmentLastModified = roadOpts.ReferenceAlignmentLastModified;
            roadTaskSerializer.DoBuild = roadOpts.DoBuild;
            roadTaskSerializer.AcceptBuildErrors = roadOpts.AcceptBuildErrors;
            roadTaskSerializer.ToolTutorial = roadOpts.ToolTutorial;
            roadTaskSerializer.Phase = Options.Phase;
            // Example: TaskVersion 1.1 is not written, so the serializer keeps its own version,
            // while 2.0 or 2.1 is written.
            if (Options.TaskVersion.Major > 1) // Don't set the new version number if this is the first version (e.g between 1.0 to 1.1)
                roadTaskSerializer.Version = Options.TaskVersion;

            // The priority order is stored as the task order computed by PriorityControlHelper,
            // which InitializeOptions reads back as UserDefinedOrderForOverlappingTaskBasis.
            roadTaskSerializer.RepriotizeFeatureListTaskBasis = this.Options.PriorityControlOptions.RepriotizeFeatureListTask;
            PriorityControlHelper helper = new PriorityControlHelper();
            roadTaskSerializer.UserDefinedOrderForOverlappingTaskBasis = helper.GetTaskOrder(this.Options.PriorityControlOptions.UserDefinedOrderForOverlappingTask);
            roadTaskSerializer.GenericProperties = this.Options.GenericAttributeOption.Serialize();
        }

        private void DeserializeRoadDesignOptions(RoadTaskSerializer serializer, RoadToolOptionsBase roadDesignOptions)
        {
            // Both arguments are required. Fields are copied only when the target is a
            // RoadToolOptions; other RoadToolOptionsBase types are silently left unchanged.
            if (serializer == null)
                throw new ArgumentNullException("serializer");
            if (roadDesignOptions == null)
                throw new ArgumentNullException("roadDesignOptions");

            RoadToolOptions options = roadDesignOptions as RoadToolOptions;
            if (options != null)
            {
                options.IsChainageLimited = serializer.IsChainageLimited;
                options.StartChainageLimited = serializer.StartChainageLimited;
                options.EndChainageLimited = serializer.EndChainageLimited;
                options.TaskVersion = serializer.Version;

                // The reference alignment's type ID is refreshed only when the task index still
                // holds a task with that GUID; otherwise the previous ReferenceAlignmentTaskId
                // stays.
                QuadriTaskDefinitionBase refAlign = Model.TaskRoot.TaskIndex.FindTaskDefinition(serializer.ReferenceAlignmentTaskGuid);
                if (refAlign != null)
                    options.ReferenceAlignmentTaskId = refAlign.TaskTypeID;

                options.ReferenceAlignmentTaskGuid = serializer.ReferenceAlignmentTaskGuid;
                double startChainage = Utilities.Raise(serializer.StartChainage, 3);
                double endChainage = Utilities.Floor(serializer.EndChainage, 3);
                options.StartChainage = startChainage;
                options.EndChainage = endChainage;
                options.FullExtension = serializer.FullExtension;
                options.DesignStandard = serializer.DesignStandard;
                options.RoadClassification = serializer.RoadClassification;
                options.ApplySuperelevation = serializer.ApplySuperelevation;
                options.ApplyWidening = serializer.ApplyWidening;
                options.IsNewRoadTool = serializer.IsNewRoadTool;
                options.ReferenceAlignmentLastModified = serializer.ReferenceAlignmentLastModified;
                options.DoBuild = serializer.DoBuild;
                options.AcceptBuildErrors = serializer.AcceptBuildErrors;
                options.ToolTutorial = serializer.ToolTutorial;
            }
        }

        /// <summary>
        /// Check if Build road normal action is possible
        /// </summary>
        /// <returns>True if possible</returns>
        public bool CanRoadDesignBuildRoadNormalAction()
        {
            // Unlike the other actions, this one does not require AreRequiredOptionsSet, so the
            // standard and classification can be chosen before they are set.
            if (ReadOnly || m_UpgradeFailed)
                return false;
            return IsActive;
        }

        /// <summary>
        /// Build road normal
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanRoadDesignBuildRoadNormalAction")]
        public void RoadDesignBuildRoadNormalAction()
        {
            // In DesignStandard mode, StartProcess stores options only in edit mode or after a
            // classification change.
            StartProcess(AuthorityLevel.DesignModel_DesignStandard);
        }

        /// <summary>
        /// Check if Surfaces action is possible
        /// </summary>
        /// <returns>True if possible</returns>
        public bool CanStartRoadSurfacesAction()
        {
            if (m_UpgradeFailed)
                return false;

            // A new task needs the required options. A read-only existing task needs only an
            // active tool, so surfaces can still be viewed, and a writable existing task again
            // needs the required options.
            if (Helper.CurrentTaskDefinition == null) // add new road
                return IsActive && AreRequiredOptionsSet();
            else if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;
            else
                return IsActive && AreRequiredOptionsSet();
        }
        /// <summary>
        /// Start the Surfaces
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartRoadSurfacesAction")]
        public void RoadSurfacesAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_SurfaceDescription);
        }

        /// <summary>
        /// Check if upgrade Road Task action is possible
        /// </summary>
        /// <returns>True if possible</returns>
        public bool CanStartRoadTaskUpgradeAction()
        {
            // An upgrade is offered only while editing a writable task whose upgrade has not
            // already failed.
            if (!(Options.IsEditMode && (!ReadOnly)) || m_UpgradeFailed)
                return false;

            if (Helper.CurrentTaskDefinition == null) // add new road
                return IsActive && AreRequiredOptionsSet();
            else if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;
            else
            {
                Version version = Options.TaskVersion;
                // Example: 2.1 or 3.5 returns false, 1.x returns false, while 2.0 or 3.0 falls
                // through to the active and required-options check.
                if (version.Major >= 2 && version.Minor >= 1)	// Version of new task
                    return false;
                else if (version.Major == 1)					// Version of pre 1.0 tasks. Don't allow to change these.
                    return false;

                return IsActive && AreRequiredOptionsSet();
            }
        }
        /// <summary>
        /// Upgrade Road Task, so the task can use the latest version of conversion files
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartRoadTaskUpgradeAction")]
        public void RoadTaskUpgradeAction()
        {
            // The upgrade runs only after the user answers Yes.
            DialogResult result = MessageBox.Show(Resources.RoadTool_RoadTaskUpgrade, "", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                DoUpgradeRoadTask();
            }
        }

        private void DoUpgradeRoadTask()
        {
            QuadriTaskDefinitionBase taskDefinitionBase = Helper.CurrentTaskDefinition;
            // Only an existing, writable task can be upgraded.
            if (taskDefinitionBase == null)
                return;

            if (ReadOnly)
                return;

            m_Log.Info(string.Format("Upgrading Road task '{0}' from version '{1}'to version'{2}'", taskDefinitionBase, Options.TaskVersion, new Version(Options.TaskVersion.Major, Options.TaskVersion.Minor + 1)));

            // Only the minor version is raised, for example 2.0 to 2.1. After that,
            // CanStartRoadTaskUpgradeAction no longer offers the upgrade.
            Options.TaskVersion = new Version(Options.TaskVersion.Major, Options.TaskVersion.Minor + 1);

            // Makes HasToolOptionsChanged report a change, so Confirm rebuilds and stores the new
            // version.
            m_TaskVersionChanged = true;

            AlignmentBasedUpgradeFromTemplateUtility utility = new AlignmentBasedUpgradeFromTemplateUtility(Options, CreateTaskSerializer(), Helper.EnsureCurrentModel());

            // The utility works on the live options and a fresh serializer. On success, the
            // conversion files are taken from the installed default template, and their paths are
            // logged.
            if (utility.ApplyFromInstalledDefaultTemplate())
            {
                Log.Info("Conversion Files was successfully applied from installed default template. New files will be copied from: "
                    + Options.ConversionFiles.ConversionFileToMakeResult + ";" + Options.ConversionFiles.ConversionFileToGetInput);
            }
            else
            {
                m_Log.Error(string.Format("Task '{0} failed to upgrade.", taskDefinitionBase));
                UserLog.Fatal(UserCodeMessage(string.Format(Resources.RoadToolBase_UpgradeIfRequired_Failed_to_find_upgraded_conv_files, taskDefinitionBase), 14216));
                // A failed upgrade makes the task read-only and sets m_UpgradeFailed, which
                // disables settings, preview, every action and AreRequiredOptionsSet for the rest
                // of the session.
                ReadOnly = true;
                m_UpgradeFailed = true;
            }
        }

        /// <summary>
        /// Check if Typical cross Section action is possible
        /// </summary>
        /// <returns>True if possible</returns>
        public bool CanStartTypicalCrossSectionAction()
        {
            // Needs a writable task, no failed upgrade, an active tool and the required options.
            if (m_UpgradeFailed || ReadOnly)
                return false;

            return IsActive && AreRequiredOptionsSet();
        }
        /// <summary>
        /// Start the Typical Cross Section
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartTypicalCrossSectionAction")]
        public void TypicalCrossSectionAction()
        {
            StartProcess(AuthorityLevel.DesignModel_TypicalCrossSection);
        }

        /// <summary>
        /// Check if superelevation and widening action is possible
        /// </summary>
        /// <returns>True if possible</returns>
        public bool CanStartSuperelevationAndWideningAction()
        {
            // Same conditions as the typical cross section action.
            if (m_UpgradeFailed || ReadOnly)
                return false;

            return IsActive && AreRequiredOptionsSet();
        }
        /// <summary>
        /// Start the superelevation and widening
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartSuperelevationAndWideningAction")]
        public void SuperelevationAndWideningAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Superelevation_Widening);
        }

        protected override void StartProcess(AuthorityLevel mode)
        {
            // Non-build modes first check that the selected range lies inside the alignment.
            // Example: alignment 0–1200 with selection 100–1500 fails because 1500 > 1200, so the
            // user is warned and nothing starts. When the helper cannot read the range, no check
            // is made.
            if (mode != AuthorityLevel.DesignModel_Build && mode != AuthorityLevel.DesignModel_Build_With_TypicalCS)
            {
                double startChainage, endChainage;
                startChainage = endChainage = double.NaN;
                if (Cyvovo.Novapoint.Tools.AlignmentHelper.GetStartAndEndChainage(ref startChainage, ref endChainage, Options.CurrentModel, Options.ReferenceAlignmentTaskId))
                {
                    if (Options.StartChainage < startChainage || Options.EndChainage > endChainage)
                    {
                        UserLog.Warn(UserCodeMessage(Resources.RoadDesignTool_AlignmentValuesOutsideBoundary, 14203));
                        Log.Info("Alignment start: " + startChainage.ToString() + ", Selected start: " + Options.StartChainage);
                        Log.Info("Alignment end:   " + endChainage.ToString() + ", Selected end:   " + Options.EndChainage);
                        return;
                    }
                }
            }

            // Any exception while storing options or launching is logged and reported to the user
            // rather than thrown.
            try
            {
                QuadriModelBase currentModel = Helper.EnsureCurrentModel();
                QuadriTaskDefinitionBase currentTaskDefinition = Helper.CurrentTaskDefinition;

                switch (mode)
                {
                    // The general-properties program always gets freshly stored options.
                    case AuthorityLevel.DesignModel_General_Properties:
                        EnsureTemporaryTaskExecution();
                        StoreOptions();
                        StartAppAsync(Options.DesignModelExeFile, GetWorkingDirectory(), mode);
                        break;

                    case AuthorityLevel.DesignModel_DesignStandard:
                        Log.Info(
                            string.Format(
                                "StartProcess({0}) [m_OptionsChangedFromExe:{1}]", 
                                mode, 
                                this.m_optionsChangedFromExe));
                        EnsureTemporaryTaskExecution();
                        // The condition reduces to IsEditMode || m_RoadClassificationChanged; a
                        // new task with an unchanged classification launches without storing.
                        if (Options.IsEditMode || (!Options.IsEditMode && m_RoadClassificationChanged))
                            StoreOptions();
                        StartAppAsync(Options.DesignModelExeFile, GetWorkingDirectory(), mode);
                        break;

                    default:
                        // Store options on temporary task before external program is started
                        if (currentTaskDefinition == null)
                        {
                            // Store options on temporary task before external program is started
                            EnsureTemporaryTaskExecution();
                            StoreOptions();
                            Log.InfoFormat("Saved options on task", new object[0]);

                            // run process
                            StartAppAsync(this.Options.DesignModelExeFile, RoadToolBase.GetWorkingDirectory(), mode);
                        }
                        else
                        {
                            // A read-only task launches without storing anything, so the program
                            // works on the saved task.
                            if (ReadOnly)
                            {
                                Log.InfoFormat("RoadDesignTool is in read-only mode", new object[0]);
                                // run process
                                StartAppAsync(this.Options.DesignModelExeFile, RoadToolBase.GetWorkingDirectory(), mode);
                            }
                            else
                            {
                                // A lock on the task GUID is treated as a program already running
                                // on it: the user gets an error and nothing starts.
                                if (!currentModel.TaskLocks.HasLock(currentTaskDefinition.GUID))
                                {
                                    // Store options on temporary task before external program is started
                                    EnsureTemporaryTaskExecution();
                                    StoreOptions();
                                    Log.InfoFormat("Saved options on task", new object[0]);

                                    // run process
                                    StartAppAsync(this.Options.DesignModelExeFile, RoadToolBase.GetWorkingDirectory(), mode);
                                }
                                else
                                {
                                    Log.InfoFormat("Could not start DesignModelStartup.exe - the process is already running", new object[0]);
                                    UserLog.Error(UserCodeMessage(Resources.RoadDesignTool_ProcessRunning, 14208));
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Failed to start process.", ex);
                UserLog.Error(UserCodeMessage(Resources.RoadDesignTool_FailedToStartProcess, 14202));
            }
        }

        private Process StartAppAsync(string exeFilePath, string workingDirectory, RoadToolBase.AuthorityLevel mode)
        {
            // Returns null when a process with the startup name is already running or the start
            // fails. The callers in this class ignore the returned process.
            string arguments = GetArguments(ExternalToolId, mode);

            Process[] localByName = Process.GetProcessesByName(Options.DesignModelStartupProcessName);

            if (localByName.Length > 0) { return null; }

            try
            {
                Process process = new Process
                {
                    EnableRaisingEvents = true,
                    StartInfo =
					{
						FileName = exeFilePath,
						WorkingDirectory = workingDirectory,
						Arguments = arguments
					}
                };

                Log.DebugFormat("Starting design module '{0} {1}'", exeFilePath, arguments);

                process.Start();
                // The process ID is tracked while the program runs, and both exit handlers remove
                // it.
                m_startedProcesses.Add(process.Id);
                // Processes in standards, classification and default modes get
                // ExeExitedWithRoadNormals, which reads the lists. All other modes get ExeExited,
                // which reads options and shows previews.
                switch (mode)
                {
                    //for sub functions in roadnormals, close road once road normals is closed.
                    case AuthorityLevel.DesignModel_RoadDesignStandards:
                    case AuthorityLevel.DesignModel_RoadDesignClassifications:
                    case AuthorityLevel.DesignModel_RoadDesignDefault:
                        process.Exited += new EventHandler(ExeExitedWithRoadNormals);
                        break;

                    //for DesignModel exe
                    default:
                        process.Exited += new EventHandler(ExeExited);
                        break;
                }

                Log.InfoFormat("Started {0} with arguments: {1}", Options.RoadExePath, arguments);

                return process;
            }
            catch (Exception)
            {
                // Any failure to start is only logged, and the process is neither tracked nor
                // given a handler.
                Log.InfoFormat("Error {0}: RoadDesignTool Could Not Find Exe", 14209);
                return null;
            }
        }
        private void ExeExited(object sender, EventArgs e)
        {
            // Declared outside the try so that the catch can log the arguments of the process that
            // failed.
            string additionalInfo = string.Empty;
            try
            {
                Process process = sender as Process;
                if (process == null)
                {
                    m_Log.DebugFormat("DesignModelStartup.exe has exited: process == null");
                    return;
                }

                // The mode is recovered from the launch arguments, because the Exited event
                // carries no other context.
                additionalInfo = process.StartInfo.Arguments;
                int id = process.Id;

                m_startedProcesses.Remove(id);

                int exitCode = process.ExitCode;

                AuthorityLevel mode = GetModeFromArgument(ExternalToolId, additionalInfo);
                m_Log.DebugFormat("ExeFinished: " + mode.ToString());

                // Exit code 1 or 2 means the external program changed options. The build modes
                // below clear this again, since a finished build is not an option change.
                if (exitCode == 1 || exitCode == 2)
                {
                    m_optionsChangedFromExe = true;
                }

                m_Log.DebugFormat("DesignModelStartup.exe has exited from mode: " + mode.ToString() + " (" + (int)mode + ")");
                switch (mode)
                {
                    case AuthorityLevel.DesignModel_Build:
                        m_optionsChangedFromExe = false;
                        // Process.Exited runs off the UI thread, so the preview is queued on the
                        // main form.
                        ApplicationBase.Instance.MainForm.BeginInvoke(new MethodInvoker(ShowPreview));
                        break;
                    case AuthorityLevel.DesignModel_Build_With_TypicalCS:
                        m_optionsChangedFromExe = false;
                        ApplicationBase.Instance.MainForm.BeginInvoke(new MethodInvoker(ShowPreview));
                        break;
                    case AuthorityLevel.DesignModel_General_Properties:
                        ApplicationBase.Instance.MainForm.BeginInvoke(new MethodInvoker(GetInitAttributesFromFile));
                        break;
                    case AuthorityLevel.DesignModel_IO_ReadIND:
                    case AuthorityLevel.DesignModel_IO_ImportParam:
                    case AuthorityLevel.DesignModel_IO_ReadDMI:
                        // Exit code 1 after reading input switches to
                        // RoadDesignToolMode_TemplateDefaultRoadReadIND, which makes Confirm do a
                        // plain build. The changed attributes are then read on the UI thread.
                        if (exitCode == 1)
                        {
                            m_optionsChangedFromExe = true;
                            m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_TemplateDefaultRoadReadIND;
                            ApplicationBase.Instance.MainForm.BeginInvoke(new MethodInvoker(GetChangedAttributesFromFileForReadIND));
                            // These assignments run before the queued read, so the baseline holds
                            // the values present when the program exited.
                            m_initDesignStandard = Options.DesignStandard;
                            m_initRoadClass = Options.RoadClassification;
                        }
                        break;
                    case AuthorityLevel.DesignModel_View_CrossSections:
                    case AuthorityLevel.DesignModel_TypicalCrossSection:
                        // Exit code 2 marks the options changed and moves the baseline without
                        // reading any file. Exit code 1 additionally reads the changed attributes.
                        if (exitCode == 2)
                        {
                            m_initDesignStandard = Options.DesignStandard;
                            m_initRoadClass = Options.RoadClassification;
                            m_optionsChangedFromExe = true;
                        }
                        else if (exitCode == 1)
                        {
                            m_optionsChangedFromExe = true;
                            ApplicationBase.Instance.MainForm.BeginInvoke(new MethodInvoker(GetChangedAttributesFromFile));
                            m_initDesignStandard = Options.DesignStandard;
                            m_initRoadClass = Options.RoadClassification;
                        }
                        break;
                    default:
                        // Any other mode only reacts to exit code 1.
                        if (exitCode == 1)
                        {
                            m_optionsChangedFromExe = true;
                            ApplicationBase.Instance.MainForm.BeginInvoke(new MethodInvoker(GetChangedAttributesFromFile));
                            m_initDesignStandard = Options.DesignStandard;
                            m_initRoadClass = Options.RoadClassification;
                        }
                        break;
                }
                // Every exit that gets this far clears the dialog and query-tool flags, whatever
                // the mode or exit code.
                m_CalcBasisChanged = false;
                m_IllustrationObjectsChanged = false;
                m_GenericAttributesChanged = false;
                m_PhaseChanged = false;
                m_TaskVersionChanged = false;
            }
            catch (InvalidOperationException invEx)
            {
                m_Log.DebugFormat("DesignModelStartup.exe has exited" + invEx.Message);
            }
            catch (Exception exc)
            {
                m_Log.DebugFormat("DesignModelStartup.exe has exited: " + exc.Message + " Arguments = " + additionalInfo);
            }
            // Cleared after every exit, including after a caught exception, but not on the
            // null-sender return inside the try.
            m_RoadClassificationChanged = false;
        }

        /// <summary>
        /// Event that is called when a process started from the road normals window exits
        /// </summary>
        /// <param name="sender">Exited process</param>
        /// <param name="e">Event</param>
        private void ExeExitedWithRoadNormals(object sender, EventArgs e)
        {
            // Kept outside the try so that the catch can log the arguments.
            string additionalInfo = string.Empty;
            try
            {
                Process process = sender as Process;
                if (process == null)
                {
                    m_Log.DebugFormat("DesignModelStartup.exe with road normals has exited: process == null");
                    return;
                }

                additionalInfo = process.StartInfo.Arguments;
                int id = process.Id;

                m_startedProcesses.Remove(id);

                // The mode is parsed from a fixed argument prefix, and a mismatch throws into the
                // general catch below.
                AuthorityLevel mode = GetModeFromArgument_RoadStandards(additionalInfo);
                m_Log.DebugFormat("ExeFinished: " + mode.ToString());

                m_Log.DebugFormat("DesignModelStartup.exe has exited from mode: " + mode.ToString() + " (" + (int)mode + ")");

                // Each mode queues its own file reader on the UI thread. The exit code is not
                // checked and no change flags are touched.
                switch (mode)
                {
                    case RoadToolBase.AuthorityLevel.DesignModel_RoadDesignStandards:
                        ApplicationBase.Instance.MainForm.BeginInvoke(new MethodInvoker(GetDesignStandardsFromFile));
                        break;

                    case RoadToolBase.AuthorityLevel.DesignModel_RoadDesignDefault:
                        ApplicationBase.Instance.MainForm.BeginInvoke(new MethodInvoker(GetRoadDesignDefaultFromFile));
                        break;

                    case RoadToolBase.AuthorityLevel.DesignModel_RoadDesignClassifications:
                        ApplicationBase.Instance.MainForm.BeginInvoke(new MethodInvoker(GetRoadDesignClassificationsFromFile));
                        break;
                }

            }
            catch (InvalidOperationException invEx)
            {
                m_Log.DebugFormat("DesignModelStartup.exe has exited" + invEx.Message);
            }
            catch (Exception exc)
            {
                m_Log.DebugFormat("DesignModelStartup.exe has exited: " + exc.Message + " Arguments = " + additionalInfo);
            }
        }


        protected override void GetAttributesFromFile(RoadToolBase.RoadDesignToolMode roadDesignMode)
        {
            // Expects one setting per line as a name followed by '/' and the value. Example:
            // "StartChainage/125.5" sets StartChainage to 125.5, parsed with the invariant
            // culture. A line without '/' uses the whole line as its value, because IndexOf
            // returns -1.
            string text = Path.GetTempPath() + "\\RoadModelProperties.tmp";
            // If the properties file is missing, the options stay unchanged and the error is
            // logged.
            if (!File.Exists(text))
            {
                Log.Error("GetAttributesFromFile: Could not read attributes from task - Temp file could not be found");
                return;
            }
            StreamReader sr = new StreamReader(text, Encoding.Default, true);
            string text2;
            // Names are matched with Contains, in this order, so a line naming several keys is
            // handled by the first branch that matches.
            while ((text2 = sr.ReadLine()) != null)
            {
                if (text2.Contains("ReferenceAlignmentTaskGuid"))
                {
                    string str = text2.Substring(text2.IndexOf('/') + 1);
                    // A malformed GUID, or a chainage that double.Parse cannot read, throws out of
                    // this method.
                    Options.ReferenceAlignmentTaskGuid = new Guid(str);
                    // The empty GUID only logs a warning. Otherwise the alignment's type ID is
                    // refreshed when the task still exists.
                    if (Options.ReferenceAlignmentTaskGuid == Guid.Empty)
                        Log.Warn("Attributes in RoadModelProperties.tmp file are empty");
                    else
                    {
                        QuadriTaskDefinitionBase quadriTaskDefinitionBase = Model.TaskRoot.TaskIndex.FindTaskDefinition(Options.ReferenceAlignmentTaskGuid);
                        if (quadriTaskDefinitionBase != null)
                            Options.ReferenceAlignmentTaskId = quadriTaskDefinitionBase.TaskTypeID;
                    }
                }
                else if (text2.Contains("StartChainage"))
                {
                    string str2 = text2.Substring(text2.IndexOf('/') + 1);
                    Options.StartChainage = double.Parse(str2, CultureInfo.InvariantCulture);
                    Log.Info("GetAttributesFromFile: StartChainage = " + str2);
                }
                else if (text2.Contains("EndChainage"))
                {
                    string str3 = text2.Substring(text2.IndexOf('/') + 1);
                    Options.EndChainage = double.Parse(str3, CultureInfo.InvariantCulture);
                    Log.Info("GetAttributesFromFile: EndChainage = " + str3);
                }
                else if (text2.Contains("DesignStandard"))
                {
                    string str = text2.Substring(text2.IndexOf('/') + 1);
                    // An empty value or the UnknownValue marker clears the design standard.
                    if (!string.IsNullOrEmpty(str) && str != UnknownValue)
                        Options.DesignStandard = str;
                    else
                        Options.DesignStandard = "";
                    Log.Info("GetAttributesFromFile: DesignStandard = " + str);
                }
                else if (text2.Contains("RoadClassification"))
                {
                    string str = text2.Substring(text2.IndexOf('/') + 1);
                    // An empty value or the UnknownValue marker clears the classification.
                    if (!string.IsNullOrEmpty(str) && str != UnknownValue)
                        Options.RoadClassification = str;
                    else
                        Options.RoadClassification = "";
                    Log.Info("GetAttributesFromFile: RoadClassification = " + str);
                }
            }
            // Clearing full extension keeps the chainages just read; with it on, Enter would
            // replace them with the alignment's full range.
            if (roadDesignMode == RoadDesignToolMode.RoadDesignToolMode_TemplateDefaultRoadReadIND)
                Options.FullExtension = false;
            sr.Close();
            // The classification read here is not counted as a user change.
            m_RoadClassificationChanged = false;
        }

        private RoadToolBase.AuthorityLevel GetModeFromArgument_RoadStandards(string arg)
        {
            // The prefix is built from fixed values, and the four characters that follow it are
            // taken as the mode. Enum.Parse accepts either a member name or a numeric string. The
            // Substring assumes the prefix starts the argument string.
            string text = string.Format("{0} -t {1} -mode ", 2, 0);
            if (arg.Contains(text))
            {
                string value = arg.Substring(text.Length, 4);

                RoadToolBase.AuthorityLevel result = (RoadToolBase.AuthorityLevel)Enum.Parse(typeof(RoadToolBase.AuthorityLevel), value);

                return result;
            }
            // Thrown when the prefix is absent; ExeExitedWithRoadNormals catches and logs it.
            throw new Exception("Invalid argument");
        }

        private void GetDesignStandardsFromFile()
        {
            // A missing file leaves the list untouched. Otherwise the list is rebuilt from the
            // text after each line's first '/'.
            string text = Path.GetTempPath() + "\\RoadDesignStandards.tmp";
            if (!File.Exists(text))
            {
                return;
            }
            Options.PossibleDesignStandards.Clear();
            StreamReader streamReader = new StreamReader(text, Encoding.Default, true);
            string text2;
            while ((text2 = streamReader.ReadLine()) != null)
            {
                string item = text2.Substring(text2.IndexOf('/') + 1);
                // Duplicates are skipped. Example: lines "x/A", "y/A", "z/B" give the list A, B.
                if (!Options.PossibleDesignStandards.Contains(item))
                {
                    Options.PossibleDesignStandards.Add(item);
                }
            }
            streamReader.Close();
        }


        private void GetRoadDesignDefaultFromFile()
        {
            // Each line is "standard/classification" and sets both the current values and the
            // defaults. With several lines the last one wins, and a line without '/' makes
            // Substring throw.
            string text = Path.GetTempPath() + "\\RoadDesignDefault.tmp";
            if (!File.Exists(text))
            {
                return;
            }
            StreamReader streamReader = new StreamReader(text, Encoding.Default, true);
            string text2;
            while ((text2 = streamReader.ReadLine()) != null)
            {
                string text3 = text2.Substring(0, text2.IndexOf('/'));
                string text4 = text2.Substring(text2.IndexOf('/') + 1);
                Options.DesignStandard = text3;
                Options.RoadClassification = text4;
                this.Options.RoadDesignDefault = text3;
                this.Options.RoadClassificationDefault = text4;
                if (string.IsNullOrEmpty(text3))
                {
                    m_Log.Error("GetRoadDesignDefaultFromFile - RoadDesignDefault is empty");
                    m_Log.Error("GetRoadDesignDefaultFromFile : " + text);
                }
            }
            streamReader.Close();
        }

        private void GetRoadDesignClassificationsFromFile()
        {
            // The file name carries m_countryCode as a prefix. Each line has the form
            // "standard/classification/flag", where flag "1" or "2" marks a default classification
            // and "2" marks the overall default.
            string text = Path.GetTempPath() + "\\" + this.m_countryCode + "_RoadDesignClassifications.tmp";
            if (!File.Exists(text))
            {
                return;
            }
            // Stays false until the whole file is read, so a read that throws part-way leaves
            // Enter to launch the program again.
            this.Options.RoadDesignStandardsReadFromFile = false;
            this.Options.PossibleDesignStandards.Clear();
            this.Options.PossibleRoadClassifications.Clear();
            this.Options.DefaultRoadClassifications.Clear();
            string text2;
            string str = string.Empty;
            List<string> classList = null;

            StreamReader streamReader = new StreamReader(text, Encoding.Default, true);
            while ((text2 = streamReader.ReadLine()) != null)
            {
                string toParse = text2;
                string designStandard = toParse.Substring(0, toParse.IndexOf('/'));
                toParse = toParse.Substring(toParse.IndexOf('/') + 1);
                string classification = toParse.Substring(0, toParse.IndexOf('/'));
                string defaultValue = toParse.Substring(toParse.IndexOf('/') + 1);

                // Fill the PossibleDesignStandards
                if (designStandard != str)
                {
                    this.Options.PossibleDesignStandards.Add(designStandard);
                    if (classList != null && !this.Options.PossibleRoadClassifications.ContainsKey(str))
                        this.Options.PossibleRoadClassifications.Add(str, classList);
                    classList = new List<string>();
                }

                // Example: "S1/C1/0", "S1/C2/2", "S2/C3/1" gives standards S1, S2, the groups
                // S1→[C1, C2] and S2→[C3], and the default classifications C2, C3. S1/C2 becomes
                // the default pair.
                if (classList != null)
                {
                    classList.Add(classification);
                    if (defaultValue == "1" || defaultValue == "2")
                        this.Options.DefaultRoadClassifications.Add(classification);
                }

                // Check if it is default
                if (defaultValue == "2")
                {
                    // RoadDesignDefault and m_defaultClassification take the first line flagged
                    // "2" only while they are still null.
                    if (this.Options.RoadDesignDefault == null)
                        this.Options.RoadDesignDefault = designStandard;
                    if (m_defaultClassification == null)
                        m_defaultClassification = classification;
                }

                // Set default values
                if (defaultValue == "2" && !this.m_hasDeserialized)
                {
                    this.Options.DesignStandard = designStandard;
                    this.Options.RoadClassification = classification;
                    this.Options.RoadDesignDefault = designStandard;
                    this.Options.RoadClassificationDefault = classification;

                    if (string.IsNullOrEmpty(designStandard))
                    {
                        m_Log.Error("GetRoadDesignClassificationsFromFile - RoadDesignDefault_is_empty");
                        m_Log.Error("GetRoadDesignClassificationsFromFile : " + text);
                    }
                }
                str = designStandard;
            }

            // The last group has no following standard to trigger its storage, so it is stored
            // here.
            if (classList != null && !this.Options.PossibleRoadClassifications.ContainsKey(str))
                this.Options.PossibleRoadClassifications.Add(str, classList);
            streamReader.Close();

            // An empty standard with a single empty classification is appended, so the lists
            // always offer a blank choice.
            this.Options.PossibleDesignStandards.Add(string.Empty);
            List<string> list = new List<string>();
            list.Add(string.Empty);
            this.Options.PossibleRoadClassifications.Add(string.Empty, list);
            // Every complete read turns superelevation and widening off.
            this.Options.ApplySuperelevation = false;
            this.Options.ApplyWidening = false;
            this.Options.RoadDesignStandardsReadFromFile = true;
        }

        /// <summary>
        /// Check if the required settings are filled
        /// </summary>
        /// <returns>True if required fields are filled</returns>
        protected override bool AreRequiredOptionsSet()
        {
            // A failed upgrade makes the options count as incomplete, which disables preview and
            // most actions.
            if (m_UpgradeFailed)
                return false;

            bool areSet = false;
            RoadToolOptions options = Options;

            // Reference alignment and Chainage and DesignStandard and RoadClassification
            if (options.ReferenceAlignmentTaskGuid != Guid.Empty
                && (options.StartChainage < options.EndChainage || options.FullExtension)
                && !string.IsNullOrEmpty(options.DesignStandard)
                && !string.IsNullOrEmpty(options.RoadClassification))
                areSet = true;

            return areSet;
        }

        /// <summary>
        /// GetAttributesFromFile treats this value as "not set" for the standard and
        /// classification.
        /// </summary>
        private static string UnknownValue = "Unknown";

        protected override string ExternalToolId
        {
            // Passed to GetArguments and GetModeFromArgument to identify this tool to the external
            // program.
            get { return "2"; }
        }
    }
}
