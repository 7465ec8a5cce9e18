/*
 * Runs a waterway design task by launching an external design executable in different modes and
 * feeding its results back into the current model. Options are loaded from the task serializer in
 * InitializeOptions and written back in StoreOptions before each launch, so the executable starts
 * against the latest settings. Builds run synchronously; other modes start asynchronously, and
 * their Exited handlers queue the follow-up work, such as showing a preview or re-reading
 * attributes from a temporary file, onto the main form's thread. A set of change flags, cleared
 * after loading, entering, building and process exit, lets Confirm and ConfirmCancel decide
 * whether a rebuild or a cancel prompt is needed. Every launch path first checks for a running
 * process named DesignModelStartupProcessName and does nothing if one exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Actions;
using Action = System.Action;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using Cyvovo.Novapoint.Extensions.Design.TaskPerformers;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    using Novapoint = Cyvovo.Novapoint;

    /// <summary>
    /// Design tool built on RoadToolBase with a waterway opener and waterway options; the tool
    /// mode, the successive-build state and most change flags used here are inherited members.
    /// </summary>
    public class WaterwayDesignTool : RoadToolBase
    {
        /// <summary>
        /// Backing field for the Log property, filled on first access.
        /// </summary>
        private static ILog m_Log;
        /// <summary>
        /// Backing field for the UserLog property, filled on first access.
        /// </summary>
        private static IUserLog m_UserLog;

        /// <summary>
        /// Exit code from the external process meaning attributes changed; in most modes it also
        /// queues a re-read of attributes from the temporary file.
        /// </summary>
        const int ExitCodeAttributesChanged = 1;
        /// <summary>
        /// Exit code from the external process that only marks options as changed; no attributes
        /// are re-read for it.
        /// </summary>
        const int ExitCodeOptionsChanged = 2;

        /// <summary>
        /// Starts true and is set true again by Enter and at the end of InitializeOptions; cleared
        /// after any ExeExited call that gets past the sender check and after attributes are read.
        /// In non-edit mode it decides whether DesignStandard launches store options first.
        /// </summary>
        bool m_RoadClassificationChanged = true;

        /// <summary>
        /// Subscribing here lets edits to the calculation basis and the illustration objects raise
        /// flags, which HasToolOptionsChanged then treats as a change without reading the task.
        /// </summary>
        public WaterwayDesignTool()
            : base(new WaterwayOpener(), new WaterwayToolOptions())
        {
            CalculationBasisHandler.CalcBasisQueryTool.Options.Changed += CalcBasisOptions_Changed;
            CalculationBasisHandler.IllustrationObjectsQueryTool.Options.Changed += IllustrationObjects_Changed;
        }

        /// <summary>
        /// InitializeOptions and StoreOptions cast the serializer to WaterwayTaskSerializer, so
        /// this override must keep returning that type.
        /// </summary>
        protected override Novapoint.Core.TaskSerializerBase CreateTaskSerializer()
        {
            return new WaterwayTaskSerializer();
        }

        /// <summary>
        /// Loads options from the task and picks the tool mode: read-only tasks only disable
        /// controls; edit mode picks one of the two edit modes; otherwise a project file setup
        /// picks either the from-existing or the default template mode. BeginUpdate and EndUpdate
        /// bracket the whole load so option changes are batched.
        /// </summary>
        protected override void InitializeOptions(Novapoint.Core.TaskSerializerBase taskSerializer)
        {
            WaterwayToolOptions options = Options;
            options.EnableControls = true;
            options.IsEditMode = false;

            // Throws InvalidCastException if the serializer is not the waterway type created by
            // CreateTaskSerializer.
            WaterwayTaskSerializer waterwaytaskSerializer = (WaterwayTaskSerializer)taskSerializer;

            options.BeginUpdate();
            try
            {
                base.InitializeOptions(taskSerializer);
                DeserializeWaterwayDesignOptions(waterwaytaskSerializer, options);
                // Marks that the options now reflect the stored task.
                m_hasDeserialized = true;

                // Overrides the DoBuild value just read from the task, so a freshly initialised
                // tool always starts with building enabled.
                options.DoBuild = true;

                // The return still runs the finally block, so the flags are reset for read-only
                // tasks too, and the tool mode is left as it was.
                if (ReadOnly)
                {
                    options.EnableControls = false;
                    return;
                }
                else if (Helper.InEditMode)
                {
                    options.IsEditMode = true;
                    // A tool already marked as new, or one with a non-empty reference alignment
                    // guid, gets EditPost1930; any other edit gets EditPre1930.
                    if (options.IsNewRoadTool || options.ReferenceAlignmentTaskGuid!=Guid.Empty)
                    {
                        m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_EditPost1930;
                    }
                    else
                    {
                        m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_EditPre1930;
                    }

                }
                else
                {
                    // Template modes are only chosen when a main project file is set and there is
                    // at least one misc project file; otherwise the mode is left unchanged.
                    if (options.MainProjectFileName != null && options.MiscProjectFiles.Length != 0)
                    {
                        // From-existing setup turns off full extension, runs the general
                        // properties step synchronously, stores options again, and then requests
                        // the existing result.
                        if (options.IsFromExisting)
                        {
                            options.FullExtension = false;

                            InitializeGeneralProperties_Sync();
                            StoreOptions();

                            // This false value is overwritten by the finally block, which sets the
                            // flag back to true.
                            m_RoadClassificationChanged = false;

                            m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_TemplateFromExisting;
                            RequestExistingResult();

                        }
                        else
                        {
                            m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_TemplateDefaultRoad;
                        }
                        
                    }
                }

                Log.DebugFormat("InitializeOptions - MainProjectFile: {0}", options.MainProjectFileName);
            }
            finally
            {
                // The flag resets below run even after an early return or an exception, so loading
                // the task never counts as a user change.
                options.EndUpdate();
                m_CalcBasisChanged = false;
                m_IllustrationObjectsChanged = false;
                m_GenericAttributesChanged = false;
                m_PhaseChanged = false;
                m_RoadClassificationChanged = true;
            }
        }

        /// <summary>
        /// Runs the external executable in General_Properties mode inside a synchronous,
        /// cancellable progress item and waits for it to exit; reading the resulting attributes is
        /// then queued onto the main form's thread.
        /// </summary>
        protected void InitializeGeneralProperties_Sync()
        {
            // If waterway tool is running the 'General Properties' window should not be displayed
            Process[] p = Process.GetProcessesByName(Options.DesignModelStartupProcessName);
            // Returns without launching, or reading attributes, when a process with the startup
            // name is already running.
            if (p.Length > 0)
            {
                return;
            }

            // The options are written to the task before the arguments are built and the process
            // is launched.
            EnsureTemporaryTaskExecution();
            StoreOptions();
            string arguments = GetArguments(WaterwayToolId, AuthorityLevel.DesignModel_General_Properties);
            try
            {
                Process p1 = new Process
                {
                    EnableRaisingEvents = true,
                    StartInfo = { 
                        FileName = Options.DesignModelExeFile, 
                        WorkingDirectory = GetWorkingDirectory(),
                        Arguments = arguments } 
                };
                Log.DebugFormat("Starting design module '{0} {1} {2}'", GetWorkingDirectory(), (Options.DesignModelExeFile), (arguments));
                // The delegate returns true after the process exits and the follow-up read has
                // been queued.
                ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.Cancellable | ProgressFlags.Synchronous, delegate(IProgressItem progressItem)
                {
                    p1.Start();

                    // Blocks inside the progress item until the external process ends.
                    p1.WaitForExit();

                    m_Log.DebugFormat("DesignModelStartup.exe has exited from mode: " + AuthorityLevel.DesignModel_General_Properties.ToString() + " (" + ((int)AuthorityLevel.DesignModel_General_Properties).ToString() + ")");
                    // BeginInvoke queues GetInitAttributesFromFile to run on the main form's
                    // thread instead of calling it from inside the progress delegate.
                    ApplicationBase.Instance.MainForm.BeginInvoke(new Action(GetInitAttributesFromFile));
                    return true;
                });
            }
            catch (Exception e)
            {
                // Failures while setting up or starting the process are only logged; no user
                // message is shown.
                Log.Error("WaterwayDesignTool: " + e.Message);
            }
        }

        /// <summary>
        /// The body only casts the sender, so option edits raise no flag here; changes are instead
        /// detected in HasToolOptionsChanged by comparing with the stored task.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            WaterwayToolOptions options = sender as WaterwayToolOptions;
        }

        /// <summary>
        /// Flag read by HasToolOptionsChanged; cleared by builds, Enter, Exit and process exit.
        /// </summary>
        void CalcBasisOptions_Changed(object sender, System.EventArgs e)
        {
            m_CalcBasisChanged = true;
        }

        /// <summary>
        /// Flag read by HasToolOptionsChanged; cleared by builds, Enter, Exit and process exit.
        /// </summary>
        void IllustrationObjects_Changed(object sender, System.EventArgs e)
        {
            m_IllustrationObjectsChanged = true;
        }

        /// <summary>
        /// Builds the model synchronously and then shows the preview; the model is held in update
        /// mode during the build only.
        /// </summary>
        [ActionMethod(DefaultText = "Preview", AllowedToRunMethodName = "CanPreview")]
        public void Preview()
        {       
            QuadriModel model = Helper.GetCurrentModel();
            // Without a current model there is nothing to build or preview.
            if (model == null)
            {
                return;
            }
    
            model.BeginUpdate();
            try
            {
                // Only the from-existing template builds without the typical cross-section; every
                // other mode uses DesignModel_Build_With_TypicalCS.
                if (m_roadDesignToolMode == RoadDesignToolMode.RoadDesignToolMode_TemplateFromExisting)
                {
                    BuildModel(AuthorityLevel.DesignModel_Build);
                }
                else
                    BuildModel(AuthorityLevel.DesignModel_Build_With_TypicalCS);

                // The flags are cleared even if BuildModel returned early because the startup
                // process was running, so that preview counts as up to date.
                m_CalcBasisChanged = false;
                m_IllustrationObjectsChanged = false;
                m_GenericAttributesChanged = false;
                m_PhaseChanged = false;
                m_optionsChangedFromExe = false;
            }
            finally
            {
                model.EndUpdate();
            }

            ShowPreview();
        }

        /// <summary>
        /// Preview is allowed only after a successful upgrade, on a writable task, with the
        /// required options set.
        /// </summary>
        public override bool CanPreview()
        {
            if (m_UpgradeFailed || ReadOnly)
            {
                return false;
            }

            return AreRequiredOptionsSet();
        }

        /// <summary>
        /// Decides before saving whether the model must be rebuilt. The order is: DoBuild off, then
        /// a reference alignment changed in the host, then changed tool options, then no reference
        /// alignment at all. Only the first matching branch runs.
        /// </summary>
        protected override void Confirm(ref bool doConfirm)
        {
            Log.DebugFormat("Confirm - [MainProjectFile: {0}", Options.MainProjectFileName);
            Log.DebugFormat("Confirm - [m_optionsChangedFromExe: {0}", m_optionsChangedFromExe);
            Log.DebugFormat("Confirm - [m_CalcBasisChanged:{0}", m_CalcBasisChanged);
            Log.DebugFormat("Confirm - [m_IllustrationObjectsChanged:{0}", m_IllustrationObjectsChanged);
            Log.DebugFormat("Confirm - [m_GenericAttributesChanged:{0}", m_GenericAttributesChanged);
            Log.DebugFormat("Confirm - [m_PhaseChanged:{0}", m_PhaseChanged);
            Log.DebugFormat("Confirm - [m_referenceAlignmentChangedFromAcad: {0}", m_referenceAlignmentChangedFromAcad);
            Log.DebugFormat("Confirm - [ReferenceAlignmentTaskGuid: {0}", Options.ReferenceAlignmentTaskGuid);

            // Without a current model nothing is built and base.Confirm is not called, so
            // doConfirm keeps the value it came in with.
            if (Helper.GetCurrentModel() == null)
            {
                return;
            }

            Helper.GetCurrentModel().BeginUpdate();
            try
            {
                // With building turned off, a changed configuration clears the old result instead
                // of rebuilding it, and the user is told the model was not built.
                if (!Options.DoBuild)
                {
                    if (HasToolOptionsChanged())
                    {
                        BuildModel(AuthorityLevel.DesignModel_ClearResult);
                        UserLog.Info(Properties.Resources.RoadDesignTool_ModelNotBuilt);
                    }
                }
                else if (m_referenceAlignmentChangedFromAcad)
                {
                    // A changed reference alignment always rebuilds in plain Build mode, whatever
                    // the tool mode is.
                    if (!BuildModel(AuthorityLevel.DesignModel_Build, ref doConfirm))
                        return;
                }
                else if (HasToolOptionsChanged())
                {
                    // The ReadIND and from-existing modes rebuild without the typical
                    // cross-section; every other mode rebuilds with it.
                    if (m_roadDesignToolMode == RoadDesignToolMode.RoadDesignToolMode_TemplateDefaultRoadReadIND)
                    {
                        // When BuildModel returns false it has already set doConfirm to false, and
                        // the early return skips base.Confirm.
                        if (!BuildModel(AuthorityLevel.DesignModel_Build, ref doConfirm))
                            return;
                    }
                    else if(m_roadDesignToolMode== RoadDesignToolMode.RoadDesignToolMode_TemplateFromExisting)
                    {
                        if (!BuildModel(AuthorityLevel.DesignModel_Build, ref doConfirm))
                            return;
                    }
                    else if (!BuildModel(AuthorityLevel.DesignModel_Build_With_TypicalCS, ref doConfirm))
                    {
                        return;
                    }

                }
                else if (Options.ReferenceAlignmentTaskGuid == Guid.Empty)
                {
                    // No options changed and no reference alignment: only a temporary task
                    // execution is ensured, with no build.
                    EnsureTemporaryTaskExecution();
                }

                // Records the alignment timestamp so that the next Enter can tell whether the
                // alignment changed after this confirm.
                Options.ReferenceAlignmentLastModified = Options.GetAlignmentLastModified();

                // Marks the tool as new before saving, so a later InitializeOptions in edit mode
                // picks EditPost1930.
                Options.IsNewRoadTool = true;
                base.Confirm(ref doConfirm);
            }
            finally
            {
                // Fetches the current model again to end the update started above.
                Helper.GetCurrentModel().EndUpdate();
            }
        }

        /// <summary>
        /// Returns true at once if any change flag is set; otherwise reads the stored task into a
        /// fresh options object and compares it with the live options.
        /// </summary>
        bool HasToolOptionsChanged()
        {
            // Example: a CalcBasisChanged of true, or a PhaseChanged of true, returns true without
            // reading the task; all five flags false leads on to the full comparison.
            if(!(m_optionsChangedFromExe==false
                && m_CalcBasisChanged==false 
                && m_IllustrationObjectsChanged==false
                && m_GenericAttributesChanged==false)
                || m_PhaseChanged==true)
                return true;

            bool changed = false;
           
            WaterwayToolOptions thisOptions = Options;
            WaterwayToolOptions options = new WaterwayToolOptions();

            try
            {
                // Uses the helper's task serializer, which this code casts to the waterway
                // serializer type.
                DeserializeWaterwayDesignOptions((WaterwayTaskSerializer)Helper.TaskSerializer, options);
                changed = HasToolOptionsChanged(thisOptions, options);
            }
            catch (Exception e)
            {
                // Any failure to read or compare, for example on a task that has not been saved
                // yet, is treated as a change.
                Log.Info("Could not read task properies to check for changes (not a fault if saving a new task)", e);
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Confirm-time build that can cancel the confirm and can skip a rebuild that is not
        /// needed; it returns false only when the user cancels.
        /// </summary>
        bool BuildModel(AuthorityLevel mode, ref bool doConfirm)
        {

            // An empty calculation basis prompts the user, except in the from-existing mode;
            // answering Yes stops the confirm by clearing doConfirm, while No goes on with the
            // build.
            if (m_roadDesignToolMode!= RoadDesignToolMode.RoadDesignToolMode_TemplateFromExisting && CalculationBasisHandler.CalcBasisQueryTool.Options.FeatureCount == 0)
            {
                DialogResult result = MessageBox.Show(Properties.Resources.RoadTool_CalculationBaseNotSetText, "", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    doConfirm = false;
                    return false;
                }
            }

            // True only when the chainage is limited now but was not limited at the last build.
            bool isChainageChanged = Options.IsChainageLimited
                && !m_lastBuildLimitedChainage;

            // Example: a previous build with a limited chainage, and a limited chainage now, skips
            // the rebuild and returns true; if the last build was unlimited, isChainageChanged is
            // true and the model is rebuilt.
            if (m_SuccessiveBuild 
                && Options.IsChainageLimited
                && !isChainageChanged)
            {
                return true;
            }

            // Now the model needs to be rebuilt.
            BuildModel(mode);
            return true;
        }

        /// <summary>
        /// Runs the external executable synchronously in the given mode after clearing the
        /// selection and storing options. It then clears the change flags and records the chainage
        /// state that the confirm-time overload compares against.
        /// </summary>
        void BuildModel(AuthorityLevel mode)
        {
            // If Waterway tool i running the model should not be built
            Process[] p = Process.GetProcessesByName(Options.DesignModelStartupProcessName);
            // When the startup process is already running, the method returns before the flags are
            // reset or the build state is recorded.
            if (p.Length > 0)
            {
                return;
            }

            // The null-conditional call lets this run when no select manager instance exists.
            SelectManager.Instance?.ClearCurrentSelection();

            QuadriModel model = Helper.EnsureCurrentModel();
            QuadriTaskDefinition task = Helper.CurrentTaskDefinition;

            EnsureTemporaryTaskExecution();
            // Options must be written to the task before the arguments are built and the
            // synchronous start begins.
            StoreOptions();
            string arguments = GetArguments(WaterwayToolId, mode);
            StartAppSync(mode, arguments);


            m_CalcBasisChanged = false;
            m_IllustrationObjectsChanged = false;
            m_GenericAttributesChanged = false;
            m_PhaseChanged = false;
            // Saved so that the next confirm-time build can tell whether the chainage limit was
            // newly turned on.
            m_lastBuildLimitedChainage = Options.IsChainageLimited;
            // After the first build, later confirm builds may be skipped when a limited chainage
            // is unchanged.
            m_SuccessiveBuild = true;
        }

        /// <summary>
        /// Refreshes the chainage range for full-extension tools and detects an alignment that
        /// changed since the last confirm; then clears the change flags for the new session.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();

            if (Options.FullExtension)
            {
                double startChainage = double.NaN;
                double endChainage = double.NaN;
                // The chainage is updated only when the alignment helper finds a start and end for
                // the reference alignment; otherwise the stored values stay.
                if (Cyvovo.Novapoint.Tools.AlignmentHelper.GetStartAndEndChainage(ref startChainage, ref endChainage, Options.CurrentModel, Options.ReferenceAlignmentTaskId))
                {
                    Options.StartChainage = startChainage;
                    Options.EndChainage = endChainage;
                }
            }

            QuadriDateTime oldDate = Options.ReferenceAlignmentLastModified;
            QuadriDateTime newDate = Options.GetAlignmentLastModified();
            // Any difference between the stored and the current alignment timestamp, in either
            // direction, counts as a change; it makes the next Confirm rebuild in plain Build
            // mode.
            if (newDate.CompareTo(oldDate) != 0)
            {
                Options.ReferenceAlignmentLastModified = newDate;
                m_referenceAlignmentChangedFromAcad = true;
            }
            else
                m_referenceAlignmentChangedFromAcad = false;

            m_CalcBasisChanged = false;
            m_IllustrationObjectsChanged = false;
            m_GenericAttributesChanged = false;
            m_PhaseChanged = false;
            m_RoadClassificationChanged = true;
        }

        /// <summary>
        /// Closes the tool window if it still exists, and resets the tool mode and every change
        /// flag before the base exit, so the next session starts clean.
        /// </summary>
        protected override void Exit()
        {
            if (isExistingWindow(m_wb))
                m_wb.Close();
            m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_NotDefined;
            m_hasDeserialized = false;
            m_optionsChangedFromExe = false;
            m_CalcBasisChanged = false;
            m_IllustrationObjectsChanged = false;
            m_GenericAttributesChanged = false;
            m_PhaseChanged = false;
            m_RoadClassificationChanged = false;
            m_referenceAlignmentChangedFromAcad = false;
            base.Exit();
        }

        /// <summary>
        /// Returns true to allow the cancel. Read-only tasks always allow it; otherwise the user is
        /// asked only when HasToolOptionsChanged reports changes.
        /// </summary>
        protected override bool ConfirmCancel()
        {
            if (ReadOnly)
            {
                return true;
            }

            QuadriModel currentModel = Helper.EnsureCurrentModel();
            if (currentModel != null && HasToolOptionsChanged())
            {
                QueryCancelForm queryCancelForm = new QueryCancelForm();
                DialogResult dialogResult = queryCancelForm.ShowDialog();
                // Any result other than OK keeps the tool open.
                if (dialogResult != DialogResult.OK)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the waterway-specific options onto the serializer after the base fields;
        /// DeserializeWaterwayDesignOptions reads back the same set, so a field added to one should
        /// be added to the other.
        /// </summary>
        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            // A null serializer throws before anything is written.
            if (serializer == null)
                throw new ArgumentNullException("serializer");

            base.StoreOptions(serializer);

            // Throws InvalidCastException if the serializer is not a WaterwayTaskSerializer.
            WaterwayTaskSerializer waterwayDesignTaskSerializer = (WaterwayTaskSerializer)serializer;
            WaterwayToolOptions waterwayDesignOptions = Options;
            waterwayDesignTaskSerializer.ReferenceAlignmentTaskId = waterwayDesignOptions.ReferenceAlignmentTaskId;
            waterwayDesignTaskSerializer.ReferenceAlignmentTaskGuid = waterwayDesignOptions.ReferenceAlignmentTaskGuid;
            waterwayDesignTaskSerializer.IsChainageLimited = waterwayDesignOptions.IsChainageLimited;
            waterwayDesignTaskSerializer.StartChainageLimited = waterwayDesignOptions.StartChainageLimited;
            waterwayDesignTaskSerializer.EndChainageLimited = waterwayDesignOptions.EndChainageLimited;
            waterwayDesignTaskSerializer.StartChainage = waterwayDesignOptions.StartChainage;
            waterwayDesignTaskSerializer.EndChainage = waterwayDesignOptions.EndChainage;
            waterwayDesignTaskSerializer.FullExtension = waterwayDesignOptions.FullExtension;
            waterwayDesignTaskSerializer.IsNewRoadTool = waterwayDesignOptions.IsNewRoadTool;
            waterwayDesignTaskSerializer.ReferenceAlignmentLastModified = waterwayDesignOptions.ReferenceAlignmentLastModified;
            waterwayDesignTaskSerializer.DoBuild = waterwayDesignOptions.DoBuild;
            waterwayDesignTaskSerializer.AcceptBuildErrors = waterwayDesignOptions.AcceptBuildErrors;
        }

        /// <summary>
        /// Copies the stored waterway fields into an options object; both arguments must be
        /// non-null. An options object that is not WaterwayToolOptions is left unchanged.
        /// </summary>
        void DeserializeWaterwayDesignOptions(WaterwayTaskSerializer serializer, RoadToolOptionsBase waterwayDesignOptions)
        {
            if (serializer == null)
                throw new ArgumentNullException("serializer");

            if (waterwayDesignOptions == null)
                throw new ArgumentNullException("waterwayDesignOptions");

            WaterwayToolOptions options = waterwayDesignOptions as WaterwayToolOptions;
            if (options != null)
            {
                options.IsChainageLimited = serializer.IsChainageLimited;
                options.StartChainageLimited = serializer.StartChainageLimited;
                options.EndChainageLimited = serializer.EndChainageLimited;

                options.ReferenceAlignmentTaskId = serializer.ReferenceAlignmentTaskId;
                options.ReferenceAlignmentTaskGuid = serializer.ReferenceAlignmentTaskGuid;

                // Start and end chainage pass through different helpers, each with 3 as the second
                // argument, while the other fields are copied as stored.
                double startChainage = Utilities.Raise(serializer.StartChainage, 3);
                double endChainage = Utilities.Floor(serializer.EndChainage, 3);

                options.StartChainage = startChainage;
                options.EndChainage = endChainage;

                options.FullExtension = serializer.FullExtension;
                options.IsNewRoadTool = serializer.IsNewRoadTool;
                options.ReferenceAlignmentLastModified = serializer.ReferenceAlignmentLastModified;
                options.DoBuild = serializer.DoBuild;
                options.AcceptBuildErrors = serializer.AcceptBuildErrors;
            }
        }

        /// <summary>
        /// Starts the design standard step; its exit is handled by ExeExitedWithRoadNormals.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanRoadDesignBuildRoadNormalAction")]
        public void RoadDesignBuildRoadNormalAction()
        {
            StartProcess(AuthorityLevel.DesignModel_DesignStandard);
        }

        /// <summary>
        /// Needs a writable task, a successful upgrade and an active tool; unlike the other
        /// actions, the required options are not checked.
        /// </summary>
        public bool CanRoadDesignBuildRoadNormalAction()
        {
            if (ReadOnly || m_UpgradeFailed)
            {
                return false;
            }

            return IsActive;
        }

        /// <summary>
        /// Starts the surface description step asynchronously.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartRoadSurfacesAction")]
        public void RoadSurfacesAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Data_SurfaceDescription);
        }

        /// <summary>
        /// A read-only task definition still allows this action whenever the tool is active,
        /// without checking the required options; writable tasks also need them set.
        /// </summary>
        public bool CanStartRoadSurfacesAction()
        {
            if (m_UpgradeFailed)
            {
                return false;
            }
        
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return IsActive;
            return IsActive && AreRequiredOptionsSet();
        }

        /// <summary>
        /// Starts the typical cross-section step; an exit code of 1 or 2 from it marks options as
        /// changed.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartTypicalCrossSectionAction")]
        public void TypicalCrossSectionAction()
        {
            StartProcess(AuthorityLevel.DesignModel_TypicalCrossSection);
        }

        /// <summary>
        /// Unlike the surfaces action, a read-only task definition disables this action entirely.
        /// </summary>
        public bool CanStartTypicalCrossSectionAction()
        {
            if (m_UpgradeFailed)
            {
                return false;
            }

            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
                return false;

            return IsActive && AreRequiredOptionsSet();
        }

        /// <summary>
        /// Starts the superelevation and widening step asynchronously.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartSuperelevationAndWideningAction")]
        public void SuperelevationAndWideningAction()
        {
            StartProcess(AuthorityLevel.DesignModel_Superelevation_Widening);
        }

        /// <summary>
        /// Checks the tool's ReadOnly property instead of the task definition's read-only flag.
        /// </summary>
        public bool CanStartSuperelevationAndWideningAction()
        {
            if (m_UpgradeFailed || ReadOnly)
            {
                return false;
            }

            return IsActive && AreRequiredOptionsSet();
        }

        /// <summary>
        /// Launches the external executable asynchronously for the given mode. Non-build modes
        /// first check that the chosen chainage lies inside the alignment, and the options are
        /// stored before the launch except for read-only tasks.
        /// </summary>
        protected override void StartProcess(AuthorityLevel mode)
        {
            // Build modes skip the chainage boundary check.
            if (mode != AuthorityLevel.DesignModel_Build 
                && mode != AuthorityLevel.DesignModel_Build_With_TypicalCS)
            {
                // Start of Workaround (VIA-2598)
                double startChainage = double.NaN;
                double endChainage = double.NaN;
                if (Cyvovo.Novapoint.Tools.AlignmentHelper.GetStartAndEndChainage(ref startChainage, ref endChainage, Options.CurrentModel, Options.ReferenceAlignmentTaskId))
                {
                    // Example: an alignment running from 0 to 1500 with a chosen range of 0 to
                    // 1600 logs a warning and starts nothing; if the alignment range cannot be
                    // read, the launch goes ahead.
                    if (Options.StartChainage < startChainage || Options.EndChainage > endChainage)
                    {
                        UserLog.Warn(UserCodeMessage(Properties.Resources.RoadDesignTool_AlignmentValuesOutsideBoundary, 14203));
                        Log.Info("Alignment start: " + startChainage + ", Selected start: " + Options.StartChainage);
                        Log.Info("Alignment end:   " + endChainage + ", Selected end:   " + Options.EndChainage);
                        return; // Exit without startinig DXP
                    }
                }
                // End of Workaround (VIA-2598)
            }

            try
            {
                QuadriModel model = Helper.EnsureCurrentModel();
                QuadriTaskDefinition task = Helper.CurrentTaskDefinition;

                switch (mode)
                {
                    case AuthorityLevel.DesignModel_General_Properties:
                        EnsureTemporaryTaskExecution();
                        StoreOptions();
                        StartAppAsync(Options.DesignModelExeFile, GetWorkingDirectory(), mode);
                        break;

                    case AuthorityLevel.DesignModel_DesignStandard:
                        Log.Info(string.Format("StartProcess({0}) [m_OptionsChangedFromExe:{1}]", mode, m_optionsChangedFromExe));
                        EnsureTemporaryTaskExecution();
                        // This reduces to edit mode or a changed classification; otherwise the
                        // executable starts without storing options again.
                        if (Options.IsEditMode || (!Options.IsEditMode && m_RoadClassificationChanged == true))
                            StoreOptions();
                        StartAppAsync(Options.DesignModelExeFile, GetWorkingDirectory(), mode);
                        break;

                    default:
                        // Without a task definition, options are stored first so the external
                        // process has a task to work against.
                        if (task == null)
                        {
                            EnsureTemporaryTaskExecution();
                            StoreOptions();
                                    
                            Log.InfoFormat("Saved options on task");
                            StartAppAsync(Options.DesignModelExeFile, GetWorkingDirectory(), mode);
                        }
                        else
                        {
                            // Read-only tasks launch without storing options, since nothing may be
                            // written to them.
                            if (ReadOnly)
                            {
                                Log.InfoFormat("Task is read only");
                                StartAppAsync(Options.DesignModelExeFile, GetWorkingDirectory(), mode);
                            }
                            else if (model.TaskLocks.HasLock(task.GUID) == false)
                            {
                                EnsureTemporaryTaskExecution();
                                StoreOptions();

                                Log.InfoFormat("Saved options on task");
                                StartAppAsync(Options.DesignModelExeFile, GetWorkingDirectory(), mode);
                            }
                            else
                            {
                                Log.InfoFormat("Could not start DesignModelStartup.exe - the process is already running");
                                UserLog.Error(UserCodeMessage(Properties.Resources.RoadDesignTool_ProcessRunning, 14208));
                            }
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // Any failure is logged with its exception and also reported to the user.
                Log.Error("Failed to start process.", e);
                UserLog.Error(UserCodeMessage(Properties.Resources.RoadDesignTool_FailedToStartProcess, 14202));
            }
        }

        /// <summary>
        /// Starts the executable without waiting and returns the process. It returns null when a
        /// startup process is already running or when the start throws. EnableRaisingEvents must be
        /// true for the Exited handler attached below to fire.
        /// </summary>
        Process StartAppAsync(string exeFilePath, string workingDirectory, AuthorityLevel mode)
        {
            string arguments = GetArguments(WaterwayToolId, mode);
            // If Waterway tool i running don't start DesignModelStartup
            Process[] p = Process.GetProcessesByName(Options.DesignModelStartupProcessName);
            if (p.Length > 0)
            {
                return null;
            }

            try
            {
                Process p1 = new Process
                {
                    EnableRaisingEvents = true,
                    StartInfo = { 
                        FileName = exeFilePath, 
                        WorkingDirectory = workingDirectory,
                        Arguments = arguments } 
                };

                Log.DebugFormat("Starting design module '{0} {1}'", (exeFilePath), (arguments));
                p1.Start();
                // The id is tracked until one of the exit handlers removes it.
                m_startedProcesses.Add(p1.Id);

                // The three road-normal modes get a handler that only logs; every other mode gets
                // ExeExited, which reacts to the exit code.
                switch (mode)
                {
                    // All cases involving Road normals are subscribed to the ExeExitedWithRoadNormals method.
                    case AuthorityLevel.DesignModel_DesignStandard:
                    case AuthorityLevel.DesignModel_Parameter_Label:
                    case AuthorityLevel.DesignModel_Parameter_SightDistancesAndFoersligt:
                        p1.Exited += new EventHandler(ExeExitedWithRoadNormals);
                        break;

                    default:
                        p1.Exited += new EventHandler(ExeExited);
                        break;
                }

                Log.InfoFormat("Started {0} with arguments: {1}", (Options.RoadExePath), (arguments));
                return p1;
            }
            catch (Exception)
            {
                // Any start failure is logged at info level only and gives no user message.
                Log.InfoFormat("Error {0}: WaterwayDesignTool Could Not Find Exe", 14209);
                return null;
            }
        }

        /// <summary>
        /// Handles the end of an asynchronous run. It removes the process id, reads the exit code
        /// and the mode from the launch arguments, marks options as changed for exit codes 1 and 2,
        /// and queues the mode-specific follow-up on the main form's thread.
        /// </summary>
        void ExeExited(object sender, EventArgs e)
        {
            string arguments = "";
            try
            {
                Process pExe = sender as Process;
                // When the sender is not a Process, the method returns before the classification
                // flag at the end is cleared.
                if (pExe == null)
                {
                    m_Log.DebugFormat("DesignModelStartup.exe has exited: process == null");
                    return;
                }
                arguments = pExe.StartInfo.Arguments;

                int id = pExe.Id;
                m_startedProcesses.Remove(id);

                int exitCode = pExe.ExitCode;

                AuthorityLevel mode = GetModeFromArgument(WaterwayToolId, arguments);
                m_Log.DebugFormat("ExeFinished: " + mode.ToString());

                // Example: the typical cross-section step exiting with 1 sets the flag here and
                // queues GetChangedAttributesFromFile below; the next Confirm then sees a change
                // and rebuilds.
                if (exitCode == ExitCodeAttributesChanged
                    || exitCode == ExitCodeOptionsChanged)
                {
                    m_optionsChangedFromExe = true;
                }

                m_Log.DebugFormat("DesignModelStartup.exe has exited from mode: " + mode.ToString() + " (" + ((int)mode).ToString() + ")");
                switch (mode)
                {
                    // After a build, the options count as in sync again, so the flag set above is
                    // cleared before the preview.
                    case AuthorityLevel.DesignModel_Build:
                        m_optionsChangedFromExe = false;
                        ApplicationBase.Instance.MainForm.BeginInvoke(new Action(ShowPreview));
                        break;
                    case AuthorityLevel.DesignModel_Build_With_TypicalCS:
                        m_optionsChangedFromExe = false;
                        ApplicationBase.Instance.MainForm.BeginInvoke(new Action(ShowPreview));
                        break;
                    case AuthorityLevel.DesignModel_General_Properties:
                        ApplicationBase.Instance.MainForm.BeginInvoke(new Action(GetInitAttributesFromFile));
                        break;
                    // These import modes with exit code 1 also switch the tool to the ReadIND
                    // mode, which makes Confirm rebuild without the typical cross-section.
                    case AuthorityLevel.DesignModel_IO_ReadIND:
                    case AuthorityLevel.DesignModel_IO_ImportParam:
                    case AuthorityLevel.DesignModel_IO_ReadDMI:

                        if (exitCode == ExitCodeAttributesChanged)
                        {
                            m_optionsChangedFromExe = true;
                            m_roadDesignToolMode = RoadDesignToolMode.RoadDesignToolMode_TemplateDefaultRoadReadIND;
                            ApplicationBase.Instance.MainForm.BeginInvoke(new Action(GetChangedAttributesFromFileForReadIND));
                        }
                        break;
                    case AuthorityLevel.DesignModel_View_CrossSections:
                    case AuthorityLevel.DesignModel_TypicalCrossSection:
                        // Exit code 2 only marks a change; exit code 1 also re-reads the
                        // attributes.
                        if (exitCode == ExitCodeOptionsChanged)
                        {
                            m_optionsChangedFromExe = true;
                        }
                        else if (exitCode == ExitCodeAttributesChanged)
                        {
                            m_optionsChangedFromExe = true;
                            ApplicationBase.Instance.MainForm.BeginInvoke(new Action(GetChangedAttributesFromFile));
                        }
                        break;
                    default:
                        if (exitCode == ExitCodeAttributesChanged)
                        {
                            m_optionsChangedFromExe = true;
                            ApplicationBase.Instance.MainForm.BeginInvoke(new Action(GetChangedAttributesFromFile));
                        }
                        break;
                }

                m_CalcBasisChanged = false;
                m_IllustrationObjectsChanged = false;
                m_GenericAttributesChanged = false;
                m_PhaseChanged = false;
            }
            catch (InvalidOperationException eio)
            {
                m_Log.DebugFormat("DesignModelStartup.exe has exited" + eio.Message);
            }
            catch (Exception ex)
            {
                m_Log.DebugFormat("DesignModelStartup.exe has exited: " + ex.Message + " Arguments = " + arguments);
            }

            //After first (and any successive) build this is no longer to be regarded as a road structure components change
            m_RoadClassificationChanged = false;         
        }

        /// <summary>
        /// Exit handler for the road-normal modes: it removes the tracked process id and logs the
        /// mode, but changes no flags and reads no attributes.
        /// </summary>
        void ExeExitedWithRoadNormals(object sender, EventArgs e)
        {
            string arguments = "";
            try
            {
                Process pExe = sender as Process;
                if (pExe == null)
                {
                    m_Log.DebugFormat("DesignModelStartup.exe with road normals has exited: process == null");
                    return;
                }
                arguments = pExe.StartInfo.Arguments;

                int id = pExe.Id;
                m_startedProcesses.Remove(id);

                // Throws if the arguments lack the expected prefix; the id has already been
                // removed, and the general catch below logs the failure.
                AuthorityLevel mode = GetModeFromArgument_RoadStandards(arguments);
                m_Log.DebugFormat("ExeFinished: " + mode.ToString());

                m_Log.DebugFormat("DesignModelStartup.exe has exited from mode: " + mode.ToString() + " (" + ((int)mode).ToString() + ")");
            }
            catch (InvalidOperationException eio)
            {
                m_Log.DebugFormat("DesignModelStartup.exe has exited" + eio.Message);
            }
            catch (Exception ex)
            {
                m_Log.DebugFormat("DesignModelStartup.exe has exited: " + ex.Message + " Arguments = " + arguments);
            }

        }

        /// <summary>
        /// Reads the reference alignment guid and the start and end chainage from
        /// RoadModelProperties.tmp in the temp folder. Each line is matched by substring, and its
        /// value is taken after the first '/'. A missing file only logs an error and leaves the
        /// options unchanged.
        /// </summary>
        protected override void GetAttributesFromFile(RoadDesignToolMode roadDesignMode)
        {
            // Read properties from temporary file
            string fileName = Path.GetTempPath() + "\\RoadModelProperties.tmp";
            if (!File.Exists(fileName))
            {
                Log.Error("GetAttributesFromFile: Could not read attributes from task - Temp file could not be found");
                return;
            }
            string s;
            StreamReader SR = new StreamReader(fileName, Encoding.Default, true);
            while ((s = SR.ReadLine()) != null)
            {
                // The else-if order matters: a line is tested for the guid key first, then
                // StartChainage, then EndChainage, and only the first match is used.
                if (s.Contains("ReferenceAlignmentTaskGuid"))
                {
                    string arg = s.Substring(s.IndexOf('/') + 1);
                    // A malformed guid makes the Guid constructor throw, which ends the read and
                    // propagates to the caller.
                    Options.ReferenceAlignmentTaskGuid = new Guid(arg);
                    if (Options.ReferenceAlignmentTaskGuid == Guid.Empty)
                        Log.Warn("Attributes in RoadModelProperties.tmp file are empty");
                    else
                    {
                        // If the guid is not found in the task index, the reference alignment task
                        // id keeps its previous value.
                        QuadriTaskDefinition alignmentTask = Model.TaskRoot.TaskIndex.FindTaskDefinition(Options.ReferenceAlignmentTaskGuid);
                        if (alignmentTask != null)
                            Options.ReferenceAlignmentTaskId = alignmentTask.TaskTypeID;
                    }
                }
                else if (s.Contains("StartChainage"))
                {
                    string arg = s.Substring(s.IndexOf('/') + 1);
                    // Example: the line StartChainage/125.5 gives 125.5, parsed with the invariant
                    // culture so a period is always the decimal separator.
                    Options.StartChainage = Double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture);
                    Log.Info("GetAttributesFromFile: StartChainage = " + arg);
                }
                else if (s.Contains("EndChainage"))
                {
                    string arg = s.Substring(s.IndexOf('/') + 1);
                    Options.EndChainage = Double.Parse(arg, CultureInfo.InvariantCulture);
                    Log.Info("GetAttributesFromFile: EndChainage = " + arg);
                }
                
            }
            // In ReadIND mode, full extension is turned off so the chainage values read from the
            // file stay in effect.
            if(roadDesignMode==RoadDesignToolMode.RoadDesignToolMode_TemplateDefaultRoadReadIND)
                Options.FullExtension= false;

            SR.Close();

            m_RoadClassificationChanged = false;
        }

        /// <summary>
        /// Gets the mode from road-normal launch arguments that begin with the fixed prefix;
        /// arguments without the prefix throw.
        /// </summary>
        AuthorityLevel GetModeFromArgument_RoadStandards(string arg)
        {
            string prefix = string.Format("{0} -t {1} -mode ", "2", "0");
            if (arg.Contains(prefix))
            {
                // Takes the four characters at the prefix length from the start of the string, so
                // the result is right only when the arguments begin with the prefix; Enum.Parse
                // accepts either a member name or a number.
                string modeString = arg.Substring(prefix.Length, 4);
                AuthorityLevel mode = (AuthorityLevel)Enum.Parse(typeof(AuthorityLevel), modeString);
                return mode;
            }
            throw new Exception("Invalid argument");
        }

        /// <summary>
        /// Requires a successful upgrade, a non-empty reference alignment guid, and either a start
        /// below the end or full extension.
        /// </summary>
        protected override bool AreRequiredOptionsSet()
        {
            if (m_UpgradeFailed)
                return false;

            bool areSet = false;
            WaterwayToolOptions options = Options;
            // Example: a start and end of 100 and 100 with full extension off fails; the same
            // values with full extension on pass.
            if (options.ReferenceAlignmentTaskGuid != Guid.Empty &&
                (options.StartChainage < options.EndChainage  || options.FullExtension))
                areSet = true;
            return areSet;
        }

        /// <summary>
        /// Identifies this tool to the external process; it is the same id passed to GetArguments
        /// in every launch.
        /// </summary>
        protected override string ExternalToolId
        {
            get
            {
                return WaterwayToolId;
            }
        }

        /// <summary>
        /// Typed view of the base options; the cast holds because the constructor passes
        /// WaterwayToolOptions to the base.
        /// </summary>
        public WaterwayToolOptions Options
        {
            get
            {
                return (WaterwayToolOptions)base.Options;
            }
        }

        /// <summary>
        /// Creates the logger on first use; GetCurrentMethod inside this getter resolves its
        /// declaring type to WaterwayDesignTool.
        /// </summary>
        static ILog Log
        {
            get
            {
                return m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        /// <summary>
        /// Creates the user logger on first use, with the same type lookup as Log.
        /// </summary>
        static IUserLog UserLog
        {
            get
            {
                return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
    }
}
