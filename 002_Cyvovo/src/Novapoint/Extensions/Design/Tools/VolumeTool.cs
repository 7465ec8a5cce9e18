/*
 * Runs a volume calculation tool. It collects the features picked by a feature query sub-tool and
 * reads volume definitions from a definition file. It hands both to VolumeServiceWrapper, with
 * optional segmentation along an alignment, and writes a CSV report. Enter and Exit attach and
 * detach a handler that keeps the selection and the minimum grid size in step with the query.
 * InitializeOptions and StoreOptions move the settings to and from a VolumeTaskSerializer. Confirm
 * runs the calculation and stores a query for the created features as the result of the task
 * execution. m_VolumeDefinitions is shared state: each calculation and each minimum-grid-size
 * check reloads it from Options.DefinitionFile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core.Modeler.Quantity;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;

using Cyvovo.Core.Actions;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;

using Cyvovo.Novapoint.Core.Tools;

using Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Entity;

using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Beldalio.Extensions.Design.Tools;



namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    // ReSharper disable once InconsistentNaming
    public class VolumeTool : AttachedProjectFileToolBase
    {

        /// <summary>
        /// Passed as the ray limit to VolumeServiceWrapper.ComputeMinimumGridSizeCm when
        /// FeatureQueryOptions_Changed recomputes the minimum grid size.
        /// </summary>
        protected const uint maxNumberOfRays = 10000000;
        /// <summary>
        /// Holds the 3D window opened by Preview, so later previews refresh that window rather than
        /// open another while it is still registered with the window manager.
        /// </summary>
        protected UiWindowBase m_wb = null;

        /// <summary>
        /// Lists the three group keys declared at the end of the class; these are the same strings
        /// that TranslatedGroupName maps to display text.
        /// </summary>
        public string[] m_ToolTypes = new string[] { GroupRoad, GroupRailway, GroupWS };  

        /// <summary>
        /// The sub-tool whose current query decides which features the volumes are computed for;
        /// the string passed in is its query name.
        /// </summary>
        private readonly FeatureQueryTool m_FeatureQueryTool = new FeatureQueryTool("CalcBasis");
        /// <summary>
        /// Built in the constructor from Helper and used only by QueryCancel.
        /// </summary>
        private readonly ToolTransactionHelper m_ToolTransactionHelper;
        /// <summary>
        /// Static logger fields filled lazily by the Log and UserLog properties.
        /// </summary>
        private static ILog m_Log;
        private static IUserLog m_UserLog;
        /// <summary>
        /// Replaced each time CreateVolumes or ComputeMinimumGridSize reads the definition file, so
        /// it holds whichever file was read last.
        /// </summary>
        private List<VolumeDefinition> m_VolumeDefinitions = null;

        /// <summary>
        /// Passes a new VolumeToolOptions to the base class; the Options property below relies on
        /// that type when it casts base.Options.
        /// </summary>
        public VolumeTool()
            : base(new VolumeToolOptions())
        {
            // Helper comes from the base class, so the transaction helper is built after the base
            // constructor has run.
            m_ToolTransactionHelper = new ToolTransactionHelper(Helper);
        }

        /// <summary>
        /// Registers the feature query tool as a sub-tool of this tool.
        /// </summary>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            subTools.Add(m_FeatureQueryTool);
        }

        public VolumeToolOptions Options
        {
            // The cast holds because the constructor hands a VolumeToolOptions to the base class.
            get { return (VolumeToolOptions)base.Options; }
        }

        protected override void Enter()
        {
            base.Enter();
            // The same model is given to both option sets, so the feature query runs against the
            // model the volumes are computed in.
            QuadriModel currentModel = Helper.EnsureCurrentModel();
            Options.CurrentModel = currentModel;
            m_FeatureQueryTool.Options.CurrentModel = currentModel;

            // Exit removes this handler. Without that pairing, each re-entry would add a further
            // handler and selection changes would be handled more than once.
            m_FeatureQueryTool.Options.Changed += FeatureQueryOptions_Changed;
            // Rebuilds the list of definition files shown for selection, based on the folder of
            // the current definition file.
            UpdateVDFs();

        }

        protected override void Exit()
        {
            m_FeatureQueryTool.Options.Changed -= FeatureQueryOptions_Changed;
            base.Exit();
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new VolumeTaskSerializer();
        }

        /// <summary>
        /// Restores the tool settings from a saved task. The settings are set between BeginUpdate
        /// and EndUpdate, so their change handling is batched into one update.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            base.InitializeOptions(taskSerializer);

            var serializer = (VolumeTaskSerializer)taskSerializer;

            Options.BeginUpdate();
            try
            {
                // The model is set first, because the feature query tool is given this model
                // further down.
                Options.CurrentModel = Helper.EnsureCurrentModel();

                Options.DefinitionFile = serializer.DefinitionFile;
                Options.DefinitionGroup = serializer.DefinitionGroup;

                Options.MethodSurfaceGeometryType = serializer.SurfaceGeometryType;
                Options.MethodSelectedGridSize = serializer.GridSize;

                Options.MethodSegmentationType = serializer.SegmentationType;
                Options.AlignmentTaskId = serializer.AlignmentTaskId;
                Options.StartChainage = serializer.StartChainage;
                Options.EndChainage = serializer.EndChainage;
                Options.FullLength = serializer.SegmentationFullLength;
                Options.SegmentationStep = serializer.SegmentationStep;
                Options.UserDefinedSegmentationFile = serializer.UserDefinedSegmentationFile;

                Options.DoCreateVolumeFeature = serializer.DoCreateVolumeFeature;
                Options.DoCreateVolumeGeometry = serializer.DoCreateVolumeGeometry;

                // The query tool is loaded from the saved selection first, and FeatureSelection
                // then takes the query the tool built from it.
                InitializeFeatureQueryTool(Options.CurrentModel, serializer.FeatureSelection);
                Options.FeatureSelection = m_FeatureQueryTool.Options.SelectionQuery;


                // These two must come after DefinitionFile, the segmentation type and the
                // segmentation file are set: UpdateVDFs scans the definition file's folder, and
                // UpdateUserDefinedSegments reloads segments from the file only when the type is
                // UserDefined.
                UpdateVDFs();
                UpdateUserDefinedSegments();

            }
            finally
            {
                Options.EndUpdate();
            }
        }
        /// <summary>
        /// Copies the current settings back into the serializer, the reverse of InitializeOptions.
        /// </summary>
        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            var volumeSerializer = (VolumeTaskSerializer)serializer;

            base.StoreOptions(serializer);

            volumeSerializer.ApplyDefinitionFile(Options.DefinitionFile);
            volumeSerializer.DefinitionGroup = Options.DefinitionGroup;

            volumeSerializer.SurfaceGeometryType = Options.MethodSurfaceGeometryType;
            volumeSerializer.GridSize = Options.MethodSelectedGridSize;

            volumeSerializer.SegmentationType = Options.MethodSegmentationType;
            volumeSerializer.AlignmentTaskId = Options.AlignmentTaskId;
            volumeSerializer.StartChainage = Options.StartChainage;
            volumeSerializer.EndChainage = Options.EndChainage;
            volumeSerializer.SegmentationFullLength = Options.FullLength;
            volumeSerializer.SegmentationStep = Options.SegmentationStep;

            // For user-defined segmentation, the segments in memory are first written to a file,
            // so the path stored next points at their current contents.
            if ( Options.MethodSegmentationType == SegmentationType.UserDefined )
            {
                UpdateSegmentationFile();
            }

            volumeSerializer.ApplyUserDefinedSegmentationFile(Options.UserDefinedSegmentationFile);

            volumeSerializer.DoCreateVolumeFeature = Options.DoCreateVolumeFeature;
            volumeSerializer.DoCreateVolumeGeometry = Options.DoCreateVolumeGeometry;


            volumeSerializer.FeatureSelection = Options.FeatureSelection;
        }

        /// <summary>
        /// Writes Options.UserDefinedSegments to the segmentation file. When no path is set yet, it
        /// first picks a fixed file name in the application's temp folder, so repeated stores reuse
        /// that same file.
        /// </summary>
        private void UpdateSegmentationFile( )
        {
            if ( String.IsNullOrEmpty( Options.UserDefinedSegmentationFile ) )
            {
                Options.UserDefinedSegmentationFile = EnvironmentBase.TempPath + "\\UserDefinedSegmentation.xml";
            }

            Cyvovo.Novapoint.Extensions.Design.Misc.SegmentFiler.Write(Options.UserDefinedSegments, Options.UserDefinedSegmentationFile);
        }

        /// <summary>
        /// Runs whenever the feature query options change. It copies the query into the tool
        /// options, makes the query result the new selection, and recomputes the smallest grid size
        /// allowed for those features.
        /// </summary>
        private void FeatureQueryOptions_Changed(object sender, EventArgs e)
        {
            // Any exception thrown in this block is caught and dropped, which leaves the earlier
            // selection and minimum grid size as they were.
            try
            {
                Options.FeatureSelection = m_FeatureQueryTool.Options.SelectionQuery;
                QuadriFeatureSet current = m_FeatureQueryTool.Options.RunCurrentQuery(true);
                
                var chosen = new SelectionSet();
                // Copies the query result item by item into a SelectionSet, which then replaces
                // the current selection (ItemCombinationMethod.NewSelection).
                for (int i = 0; i < current.Count; i++)
                    chosen.Add(current.GetItem(i));
                SelectManager.Instance.MultipleItemsChosen(chosen, ItemCombinationMethod.NewSelection);

                
                // CanConfirm refuses the grid method when the selected grid size is below this
                // value.
                int minimumSize = ComputeMinimumGridSize(current, maxNumberOfRays);
                Options.MethodMinimumGridSize = minimumSize;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Points the feature query tool at the model and applies the saved selection to its
        /// options. This happens between BeginUpdate and EndUpdate, so the tool sees a single
        /// change.
        /// </summary>
        private void InitializeFeatureQueryTool(QuadriModel qModel, QuadriSelection qSelection)
        {
            ((ToolOptions)m_FeatureQueryTool.Options).BeginUpdate();

                m_FeatureQueryTool.Options.CurrentModel = qModel;
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(qSelection, m_FeatureQueryTool.Options, qModel, Helper.CurrentTaskDefinition);

            ((ToolOptions)m_FeatureQueryTool.Options).EndUpdate();
        }

        /// <summary>
        /// Rebuilds Options.DefinitionFileList. The scanner is given at most one folder: the folder
        /// of the current definition file, marked as a project folder, and only when that file
        /// exists. With no file set, or a missing file, the dictionary passed in is empty.
        /// </summary>
        private void UpdateVDFs()
        {
            var folders = new Dictionary<string, VolumeDefinitionFileUtil.VolumeDefinitionFileType>();
            if (Options.DefinitionFile != null)
            {
                if (File.Exists(Options.DefinitionFile))
                {
                    string folder = Path.GetDirectoryName(Options.DefinitionFile);
                    folders[folder] = VolumeDefinitionFileUtil.VolumeDefinitionFileType.ProjectFolder;
                }
            }
            
            var definitionFiles = VolumeDefinitionFileUtil.VolumeDefinitionFileScanner.ScanVolumeDefinitionFiles(folders);

            var definitionElements = new List<DefinitionFileElement>();
            // Each scanned file becomes one element tagged with the directory key it was found
            // under.
            foreach ( var definitionDir in definitionFiles.VolumeDefinitionInfos )
            {
                foreach(var vdfInfo in definitionDir.Value)
                    definitionElements.Add(new DefinitionFileElement(vdfInfo, definitionDir.Key, false));
            }

            Options.DefinitionFileList = definitionElements;
        }

        /// <summary>
        /// Makes sure the segment list exists. The list is replaced from the segmentation file only
        /// in user-defined mode; in any other mode it is left as it is.
        /// </summary>
        private void UpdateUserDefinedSegments(  )
        {
            if ( Options.UserDefinedSegments == null )
                Options.UserDefinedSegments = new List<SegmentInfo>();

            if ( Options.MethodSegmentationType == SegmentationType.UserDefined )
            {
                Options.UserDefinedSegments.Clear();
                Options.UserDefinedSegments.AddRange(Cyvovo.Novapoint.Extensions.Design.Misc.SegmentFiler.Read(Options.UserDefinedSegmentationFile));
            }
        }
        
        /// <summary>
        /// Maps a group key to its resource text. Any key other than the three groups gives the
        /// "other" text.
        /// </summary>
        public static string TranslatedGroupName(string group)
        {
            if (group == GroupRoad)
                return RibbonResources.VdfGroupRoad;
            if (group == GroupRailway)
                return RibbonResources.VdfGroupRailway;
            if (group == GroupWS)
                return RibbonResources.VdfGroupWS;
            return RibbonResources.VdfGroupOther;
        }

        /// <summary>
        /// The reverse of TranslatedGroupName for the three known texts. Any other text returns
        /// RibbonResources.VdfGroupOther as it stands, not a group key.
        /// </summary>
        public static string RestoreGroupName(string group)
        {
            if (group == RibbonResources.VdfGroupRoad)
                return GroupRoad;
            if (group == RibbonResources.VdfGroupRailway)
                return GroupRailway;
            if (group == RibbonResources.VdfGroupWS)
                return GroupWS;
            return RibbonResources.VdfGroupOther;
        }

        /// <summary>
        /// When validation passes, any temporary task is rolled back and the volumes are computed
        /// with the stored geometry and feature flags. The ids of the created features then become
        /// the result query of the task execution. A failed or cancelled calculation sets doConfirm
        /// to false and leaves the execution unchanged.
        /// </summary>
        protected override void Confirm(ref bool doConfirm)
        {
            if (Validate())
            {
                base.Confirm(ref doConfirm);

                if (Helper.IsTemporaryTaskPresent)
                {
                    Helper.RollbackTemporaryTask();
                }

                var resultVolumes = new List<SegmentVolumes>();
                Log.Debug("Begin CreateVolumes");
                doConfirm = CreateVolumes(resultVolumes, Options.DoCreateVolumeGeometry, Options.DoCreateVolumeFeature);
                Log.Debug("End CreateVolumes");

                if(!doConfirm)
                {
                    Log.Debug( "Cannot Confirm" );
                    return;
                }

                Log.Debug("Begin Update Task");
                // Gathers the ids of every created volume feature, across all segments, into one
                // list.
                var resultFeatureIds = GetAllFeatureIds(resultVolumes);

                // Model.EndUpdate sits in the finally block, so the model update ends even if
                // creating the execution or the query throws.
                Model.BeginUpdate();
                try
                {
                    var ourTaskExecution = Helper.EnsureTaskExecution(true);
                    ourTaskExecution.ResultQuery = CreateFeatureQuery(resultFeatureIds);
                }
                finally
                {
                    Model.EndUpdate();
                }
                Log.Debug("End Update Task");
                return;
            }
            doConfirm = false;
        }
        
        /// <summary>
        /// Concatenates the VolumeFeatureIds of every segment in list order; an empty result list
        /// gives an empty id list.
        /// </summary>
        static private List<int> GetAllFeatureIds(List<SegmentVolumes> resultVolumes)
        {
            var resultFeatureIds = new List<int>();
            foreach (var vol in resultVolumes)
            {
                resultFeatureIds.AddRange(vol.VolumeFeatureIds);
            }
            return resultFeatureIds;
        }

        /// <summary>
        /// A null id list gives an empty query. Otherwise all features at all locations in the
        /// project are fetched, and SelectObjectsUtils narrows them to a query for the given ids.
        /// </summary>
        private QuadriFeatureQuery CreateFeatureQuery(List<int> resultFeatureIds )
        {

            if(resultFeatureIds == null )
                return new QuadriFeatureQuery();

            QuadriFeatureQuery calcBasisFeaturesQuery = new QuadriFeatureQuery();
            calcBasisFeaturesQuery.SelectAll = true;
            calcBasisFeaturesQuery.SelectAllLocations = true;

            QuadriFeatureSet calcBasisFeaturesToTraverse = Model.Project.GetFeatures(calcBasisFeaturesQuery, true);
            return SelectObjectsUtils.CreateQueryForFeatures(calcBasisFeaturesToTraverse, resultFeatureIds);
        }

        private bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Loads the volume definitions from Options.DefinitionFile and returns false when there
        /// are none. With segmentation on, the first result feature of the chosen alignment task is
        /// used. The calculation runs under a cancellable progress window inside a model batch
        /// update, and the CSV report is opened when it succeeds. Returns false on cancellation.
        /// </summary>
        public bool CreateVolumes(List<SegmentVolumes> resultVolumes, bool doCreateGeometry, bool doCreateFeatures)
        {
            Log.Debug("Begin Calculate Volume from Segment List");

            bool success = false;
            var prevCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            QuadriModel qModel = Helper.EnsureCurrentModel();
            // The report path is a fresh temp file name with ".csv" added, so the shell opens it
            // with the program associated with CSV files.
            string filename = Path.GetTempFileName();
            filename += ".csv";

            XmlVolumeDefinitionReader vdfReader = new XmlVolumeDefinitionReader();

            m_VolumeDefinitions = vdfReader.CreateVolumeDefinitions(Options.DefinitionFile);

            if (m_VolumeDefinitions == null || m_VolumeDefinitions.Count == 0)
                return false;

            QuadriFeatureItem segmentationAlignmentFeature = null;
            double segmentationStep = 0;

            // Segmentation needs an alignment task. If that task is not found, or it has no result
            // features, segmentationAlignmentFeature stays null but the step and the flag are
            // still passed on.
            if (Options.SegmentationDoUse)
            {
                int alignmentTaskDefinitionId = Options.AlignmentTaskId;
                segmentationStep = Options.SegmentationStep;
                QuadriTaskDefinition calcSegmentationTask = FindTask(qModel.TaskRoot, alignmentTaskDefinitionId);
                QuadriFeatureSet results = GetResult(calcSegmentationTask);
                if (results != null)
                {
                    if (results.Count > 0)
                        segmentationAlignmentFeature = results.GetItem(0);
                }
            }

            try
            {
                QuadriFeatureSet features = m_FeatureQueryTool.Options.RunCurrentQuery(true);

                // The batch update covers the whole progress run, and the finally block ends it
                // even if the calculation throws.
                qModel.BeginBatchUpdate();
                try
                {
                    // StartProgress returns the value the callback returns, which is false when
                    // the user cancelled.
                    success = ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.Cancellable | ProgressFlags.IsIndeterminate | ProgressFlags.ShowProgressWindow,
                                                (progressItem) =>
                                                {
                                                    Log.Debug("End Calculate Volume from Segment List");
                                                    // MethodSelectedGridSize is in centimetres, the same
                                                    // unit as the minimum from ComputeMinimumGridSize,
                                                    // so dividing by 100 gives metres. For example, 50
                                                    // becomes 0.5.
                                                    return CreateVolumes(resultVolumes, features,
                                                               Options.MethodSelectedGridSize / 100.0,
                                                               Options.MethodSurfaceGeometryType == SurfaceGeometryType.Grid,
                                                               filename,
                                                               m_VolumeDefinitions,
                                                               segmentationAlignmentFeature,
                                                               segmentationStep,
                                                               Options.SegmentationDoUse,
                                                               doCreateGeometry,
                                                               doCreateFeatures,
                                                               progressItem);
                                                }
                        );


                }
                finally
                {
                    qModel.EndBatchUpdate();
                }

                if (success)
                {
                    // Opens the CSV report with the application that Windows associates with the
                    // file type (where none opens it, a message names the report).
                    try
                    {
                        Process.Start(filename);
                    }
                    catch (System.ComponentModel.Win32Exception ex)
                    {
                        Log.Warn("No program opens the volume report " + filename, ex);
                        VnMessageBox.Show($"The volume report is written to '{filename}'.", "Volume", MessageBoxButtons.OK);
                    }
                }

                return success;

            }

            finally
            {
                // The finally block puts back the cursor saved before the wait cursor was set.
                Log.Debug("End Computing Volumes");
                Cursor.Current = prevCursor;
            }

        }


        /// <summary>
        /// Searches the task tree depth first and returns the first task definition whose
        /// TaskTypeID equals taskId or its negation. For example, a taskId of 7 matches either 7 or
        /// -7. Returns null when nothing in the tree matches.
        /// </summary>
        private QuadriTaskDefinition FindTask(ITaskFolder taskFolder, int taskId)
        {
            QuadriTaskDefinition result = null;
            foreach (ITaskType taskType in taskFolder.SubTaskTypes)
            {
                var task = taskType as QuadriTaskDefinition;

                if ((task != null) && ((task.TaskTypeID == (taskId)) || (task.TaskTypeID == (-taskId))))
                    return task;

                var folder = taskType as ITaskFolder;

                if (folder != null)
                {
                    result = FindTask(folder, taskId);
                    if (result != null)
                        return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs the result query of the task's last execution against that execution's model.
        /// Returns null for a null task, a missing execution, a missing model or query, or a result
        /// that is not a QuadriFeatureSet.
        /// </summary>
        private static QuadriFeatureSet GetResult(QuadriTaskDefinition task)
        {

            if (task == null)
                return null;

            QuadriTaskExecution execution = task.LastExecution;
            if ((execution != null) && (execution.Model != null))
            {
                QuadriFeatureQuery query = execution.ResultQuery;
                if (query != null)
                {
                    // Points the stored query at the model of the execution before it is run in
                    // memory.
                    query.ModelId = execution.Model.ModelId;
                    IObjectSet resultSet = execution.Model.RunQueryInMemory(query);
                    if (resultSet != null)
                        return resultSet as QuadriFeatureSet;
                }
            }

            return null;
        }

        /// <summary>
        /// Fills ComputeVolumeOptions from the arguments and passes them, with the volume
        /// definitions, to VolumeServiceWrapper. The computed segment volumes are added to
        /// resultVolumes, and the method returns false if cancellation was requested during the
        /// run.
        /// </summary>
        protected bool CreateVolumes(List<SegmentVolumes> resultVolumes, QuadriFeatureSet features, double gridsize, bool isUsingGridMethod, string filename, List<VolumeDefinition> volumesToCompute, QuadriFeatureItem segmentationAlignmentFeature, double segmentationStep, bool isUseSegmentation, bool doCreateGeometry, bool doCreateFeature, IProgressItem progress )
        {
            progress.SetMessage("Computing Volumes");

            ComputeVolumeOptions volumneOptions = new ComputeVolumeOptions();
            
            volumneOptions.InterestFeatures = features;
            volumneOptions.SegmentationAlignmentFeature = segmentationAlignmentFeature;
            volumneOptions.SegmentLength = segmentationStep; // meters
            volumneOptions.UseSegmentation = isUseSegmentation;
            volumneOptions.GridSize = gridsize;
            volumneOptions.UseGridMethod = isUsingGridMethod;
            volumneOptions.CreateGeometry = doCreateGeometry;
            volumneOptions.CreateFeature = doCreateFeature;
            volumneOptions.ReportFilename = filename;

            // Only in user-defined mode are explicit from/to segments passed on, one
            // AlignmentSegment for each stored SegmentInfo in the same order.
            if ( Options.MethodSegmentationType == SegmentationType.UserDefined )
            {
                volumneOptions.AlignmentSegments = new List<AlignmentSegment>();

                foreach ( var seg in Options.UserDefinedSegments )
                {
                    volumneOptions.AlignmentSegments.Add( new AlignmentSegment( seg.From, seg.To ) );
                }
            }


            // The results are added even when the run is cancelled, so the caller's list can hold
            // partial results while the method returns false.
            resultVolumes.AddRange( VolumeServiceWrapper.ComputeVolumes(
                volumesToCompute,
                volumneOptions,
                progress,
                LogInformation
                ));

            if (progress.CancellationPending)
                    return false;

            return true;

        }

        /// <summary>
        /// Callback for messages from the volume service. The info type picks the message text, and
        /// the level picks the user log method. Each of the three logged levels uses error code
        /// VolumeTool_FailedToStartProcess (1002); any other level writes nothing.
        /// </summary>
        private static void LogInformation(LogInformationWrapper logInfo)
        {
            string message;
            switch (logInfo.InfoType)
            {
                case LogInformationWrapper.LogType.MESHSTATUS_ERR:
                    message = "Corrupted TIN";
                    break;
                case LogInformationWrapper.LogType.MESHSTATUS_FEATURETYPE_ERR:

                    message = "Feature type " + logInfo.Value + " not exist";
                    break;
                case LogInformationWrapper.LogType.MESHSTATUS_SPTYPE_ERR:
                    message = "Spatial attribute type " + logInfo.Value + " not exist";
                    break;
                case LogInformationWrapper.LogType.MESHSTATUS_ATTYPE_ERR:
                    message = "Attribute type " + logInfo.Value + " not exist";
                    break;
                default:
                    message = Resources.UserLogMessageUnknownError;
                    break;
            }

            switch ( logInfo.LogLevel )
            {
                case LogInformationWrapper.Level.LOG_LEVEL_WARNING:
                    UserLog.Warn(UserCodeMessage(message, (int)ErrorCode.VolumeTool_FailedToStartProcess));
                    break;
                case LogInformationWrapper.Level.LOG_LEVEL_INFORMATION:
                    UserLog.Info(UserCodeMessage(message, (int)ErrorCode.VolumeTool_FailedToStartProcess));
                    break;
                case LogInformationWrapper.Level.LOG_LEVEL_ERROR:
                    UserLog.Error(UserCodeMessage(message, (int)ErrorCode.VolumeTool_FailedToStartProcess));
                    break;
            }
            return;
        }

 
        /// <summary>
        /// Computes and returns the minimum grid size allowed by features and volume definition types in 
        /// Cm.
        /// </summary>
        public int ComputeMinimumGridSize(QuadriFeatureSet features, uint maxNumberOfRays)
        {
            // Reads the definition file again on every call and replaces m_VolumeDefinitions. With
            // no definitions the minimum falls back to 10 cm.
            XmlVolumeDefinitionReader vdfReader = new XmlVolumeDefinitionReader();

            m_VolumeDefinitions = vdfReader.CreateVolumeDefinitions(Options.DefinitionFile);

            if (m_VolumeDefinitions == null || m_VolumeDefinitions.Count == 0)
                return 10;

            int minimumSize = VolumeServiceWrapper.ComputeMinimumGridSizeCm(features, m_VolumeDefinitions, maxNumberOfRays);

            Log.Debug("Computed minimum size: " + minimumSize + " cm");

            return minimumSize;
        }

        /// <summary>
        /// Confirm is allowed only when the query has features and the definition file exists. With
        /// the grid method, the selected grid size must also be at least the computed minimum; for
        /// example, a selection of 20 against a minimum of 25 blocks it.
        /// </summary>
        protected override bool CanConfirm()
        {
            if (m_FeatureQueryTool.Options.FeatureCount == 0)
                return false;

            if (String.IsNullOrEmpty(Options.DefinitionFile) || !File.Exists(Options.DefinitionFile))
                return false;

            if (Options.MethodSurfaceGeometryType == SurfaceGeometryType.Grid)
            {
                if (Options.MethodSelectedGridSize < Options.MethodMinimumGridSize)
                    return false;
            }

            return true;
        }


        /// <summary>
        /// The base class is asked first; the transaction helper is asked only if the base allows
        /// cancelling.
        /// </summary>
        protected override bool QueryCancel()
        {
            if (!base.QueryCancel())
                return false;

            return m_ToolTransactionHelper.QueryCancel(UserLog);
        }

        [ActionMethod(DefaultText = "Edit VDF", AllowedToRunMethodName = "CanStartEditVdfAction")]
        public void EditVdfAction()
        {
            try
            {
            }
            catch (FileNotFoundException ex)
            {
                Log.Error("No Volume Definition Files were found. Exception message:" + ex.Message);
                UserLog.Error("No Volume Definition Files were found.");
            }
        }
            
        /// <summary>
        /// Builds a file name from the feature catalogue of the current project, in the form
        /// Name_PersistentId_Version.dat.
        /// </summary>
        private string GetFeatureCatalogueVersionFromModel()
        {
            FeatureCatalogueInfo catInfo = Helper.GetCurrentModel().Project.FeatureCatalogue;
            string vdfCatName = catInfo.Name;
            vdfCatName += "_";
            vdfCatName += catInfo.PersistentId.ToString();
            vdfCatName += "_";
            vdfCatName += catInfo.Version;
            vdfCatName += ".dat";

            return vdfCatName;
        }
        
        public bool CanStartEditVdfAction()
        {
            return true;
        }
 
        /// <summary>
        /// Shows a plain message box with the method name.
        /// </summary>
        [ActionMethod(DefaultText = "Edit VDF", AllowedToRunMethodName = "CanStartVolumeCalculationInput")]
        public void VolumeCalculationInput()
        {
            MessageBox.Show("VolumeCalculationInput");
        }

        public bool CanStartVolumeCalculationInput()
        {
            return true;
        }

        /// <summary>
        /// Runs the calculation without creating geometry or features. The result list is dropped,
        /// so the only output is the CSV report, opened on success.
        /// </summary>
        [ActionMethod( DefaultText = "Calculate", AllowedToRunMethodName = "CanCalculate" )]
        public void Calculate()
        {
            var resultVolumes = new List<SegmentVolumes>();
            CreateVolumes( resultVolumes, false, false );
        }

        /// <summary>
        /// Uses the same conditions as Confirm.
        /// </summary>
        public bool CanCalculate()
        {
            return CanConfirm();
        }

        /// <summary>
        /// Shows every feature of the current task in a 3D window. The window is reused and
        /// refreshed while it is still registered with the window manager; otherwise a new one is
        /// opened. Failures go to the debug log and the user log with code 14205, and the options
        /// are dumped to the user log afterwards.
        /// </summary>
        [ActionMethod( DefaultText = "Preview", AllowedToRunMethodName = "CanPreview" )]
        public void Preview()
        {
            try
            {
                // The selection covers all features, limited to the task definition of the current
                // tool.
                var sel = new QuadriSelection( Helper.EnsureCurrentModel().ModelId );
                sel.FeatureQuery.SelectAll = true;
                sel.ChoosenTaskDefinitionIds.Add(Helper.CurrentTaskDefinition.TaskTypeID);

                string typeName = "Cyvovo.Novapoint.Core.UI.OSG.Window3D";

                List<UiWindowBase> wb = ApplicationBase.Instance.UI.WindowManager.FindAllWindowsByType(typeName);
                if(!isExistingWindow(m_wb))
                    m_wb = OpenNewWindowForQuery(sel, typeName, "Preview");
                else
                    m_wb.Refresh();
            }
            catch (Exception e)
            {
                Log.DebugFormat("Failed to open 3D window: " + e.Message);
                UserLog.Error(UserCodeMessage(Resources.RoadDesignTool_FailedToOpen3dWindow, 14205));
            }

            DebugLogToolOptions();
        }

        public bool CanPreview()
        {

            return true;
        }

        /// <summary>
        /// Check to see whether the specified winodw is constructed and still part of the system (i.e. has not been closed)
        /// </summary>
        protected bool isExistingWindow(UiWindowBase window)
        {
            if (window == null)
                return false;

            return ApplicationBase.Instance.UI.WindowManager.Windows.Contains(window);
        }
        
        /// <summary>
        /// Throws for a null query, looks up the window definition registered for the type name,
        /// and opens a new window showing the query under the given title.
        /// </summary>
        private UiWindowBase OpenNewWindowForQuery(IQuery query, String windowType, String text)
        {
            if (query == null)
                throw new ArgumentNullException("query");

            UiWindowManager wm = ApplicationBase.Instance.UI.WindowManager;
            UiWindowDefinition wd = wm.FindWindowDefinitionByType(windowType);

            return NovapointCreator.Instance.OpenNewWindow(wd, query, text);
        }

        /// <summary>
        /// Wraps a message and a numeric code in one user log item.
        /// </summary>
        public static UserLogItem UserCodeMessage(string message, int errorCode)
        {
            var ulItem = new UserLogItem(errorCode, message);
            return ulItem;
        }

        

        /// <summary>
        /// Writes the current settings to the user log, one line per option.
        /// </summary>
        public void DebugLogToolOptions( )
        {
            UserLog.Info( "*** TEMP - Volume Tool Options dump ***" );
            UserLog.Info("VolumeDefinitionFile -          " + Options.DefinitionFile);
            UserLog.Info("MethodGeometryType     -        " + Options.MethodSurfaceGeometryType.ToString());
            UserLog.Info("MethodSelectedGridSize -        " + Options.MethodSelectedGridSize.ToString());
            UserLog.Info("MethodMinimumGridSize -         " + Options.MethodMinimumGridSize.ToString());
            UserLog.Info("SegmentationDoUse -             " + Options.SegmentationDoUse.ToString());
            UserLog.Info("SegmentationAlignmentTaskId -   " + Options.AlignmentTaskId.ToString());
            UserLog.Info("StartChainage -                 " + Options.StartChainage.ToString());
            UserLog.Info("SegmentationToStation -         " + Options.EndChainage.ToString());
            UserLog.Info("SegmentationStep -              " + Options.SegmentationStep.ToString());
        }

        private static ILog Log
        {
            // Created on first use; the declaring type of this getter is VolumeTool, so the logger
            // is named after this class.
            get { return m_Log ?? (m_Log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType)); }
        }

        private static IUserLog UserLog
        {
            // Created on first use, named after VolumeTool in the same way as Log.
            get { return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType)); }
        }

        /// <summary>
        /// Group keys used by m_ToolTypes and by the two group-name mappings.
        /// </summary>
        public static string GroupRoad = "Road";
        public static string GroupRailway = "Railway";
        public static string GroupWS = "WS";

        /// <summary>
        /// Numeric codes attached to user log items; LogInformation uses
        /// VolumeTool_FailedToStartProcess for every message it logs.
        /// </summary>
        public enum ErrorCode
        {
            VolumeTool_ProcessRunning                = 1001,
            VolumeTool_FailedToStartProcess          = 1002,
            VolumeTool_AlignmentValuesOutsideBoundary = 1003,
            VolumeTool_ExitFromExeError              = 1004,
            RoadDesignTool_TaskIsReadOnly = 1008,
        }

     }


}
