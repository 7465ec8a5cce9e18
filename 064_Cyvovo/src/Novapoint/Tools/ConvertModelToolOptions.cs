/*
 * Holds the state of a model conversion tool while it runs. That state includes the source model
 * and selections, the source and destination format, version and catalogue, the conversion rule
 * files, the transformation and completion flags, and the intermediate and result models. Most
 * flag and format setters call NotifyChange only when the value really changes, and the selected
 * conversion files collection forwards its Changed events to NotifyChange as well. Reset returns
 * the options to a fresh state, ResetOptionsForReRead clears only the per-run result flags, and
 * CleanupModels detaches and disposes the generated models. The preview methods open the result
 * model only when it holds content, and UpdateSelectedTasks derives task type ids from the
 * selected features.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyvovo.Core;
using Cyvovo.Novapoint;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using System.Windows.Forms;
using System.Reflection;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Collections;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Beldalio.ImExBeldalio;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Tools
{
    public class ConvertModelToolOptions : ToolOptions
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private QuadriModel m_Model;
        private QuadriFeatureSet m_SelectedQuadriFeatures;
        private QuadriSelection m_SelectedLocationQuery;
        private QuadriSelection m_SelectedSegmentationQuery;
        private bool m_UseSelection;
        /// <summary>
        /// Typed as Collection but created as the observable collection; no Changed handler is
        /// attached here, so edits to the available files do not notify by themselves.
        /// </summary>
        private readonly Collection<string> m_AvailableConversionFiles = new Cyvovo.Core.Collections.ObservableCollection<string>();
        /// <summary>
        /// Its Changed event is wired to NotifyChange in the constructor, so adding, removing or
        /// clearing selected files can notify listeners without going through a property setter.
        /// </summary>
        private readonly Cyvovo.Core.Collections.ObservableCollection<string> m_SelectedConversionFiles = new Cyvovo.Core.Collections.ObservableCollection<string>();
        private string m_Version;
        /// <summary>
        /// A mutable struct held in non-readonly fields, so Reset and the Source/Destination
        /// property setters change the stored copy in place rather than a temporary.
        /// </summary>
        private struct FormatInfo
        {
            public string Format;
            public string Version;
            public FeatureCatalogueInfo FeatureCatalogue;

            /// <summary>
            /// Clears only Format and Version, so FeatureCatalogue keeps its value through a full
            /// options Reset.
            /// </summary>
            public void Reset()
            {
                Format = String.Empty;
                Version = String.Empty;
            }
        }
        private FormatInfo m_sourceFormatInfo = new FormatInfo();
        private FormatInfo m_destinationFormatInfo = new FormatInfo();
        private string m_Format;
        private QuadriModel m_ResultModel;
        private QuadriModel m_stakeoutModel;
        private QuadriModel m_segmentationModel;
        private QuadriModel m_ClippedModel;
        private QuadriFeatureQuery m_SourceFeaturesResultQuery;

        private bool m_EnableConversion;
        private bool m_ConversionCompleted;
        private bool m_ReadyToChange;
        private bool m_IsTransformationNeeded;
        private bool m_IsTransformationAvailable;
        private string m_SelectedConversionFile;
        private ImExNovapointFormatAdapterBase m_Adapter;

        private bool m_RulesChanged;
        private bool m_RulesChangedForReRead;
        public enum ConversionMode
        {
            Import,
            Export
        }
        private ConversionMode m_Mode;
        private bool m_FatalError;
        private bool m_CreateConvertedModelInToCrs;

        public ConvertModelToolOptions()
        {
            // Routes every collection change to NotifyChange so that UI state bound to these
            // options can refresh when the rule file selection changes.
            m_SelectedConversionFiles.Changed += new EventHandler<ObservableCollectionEventArgs<string>>(SelectedConversionFilesChanged);
        }
        void SelectedConversionFilesChanged(object sender, ObservableCollectionEventArgs<string> e)
        {
            NotifyChange();
        }

        /// <summary>
        /// Most fields are written directly, so they do not notify, while EnableConversion goes
        /// through its property and notifies if it was true. Mode, SelectedConversionFile,
        /// FieldCodeOptions, ToCrs, HasInputFiles and the two feature catalogues are not touched.
        /// Models are only dropped, not disposed or removed from their containers, so call
        /// CleanupModels first if they must be released.
        /// </summary>
        public override void Reset()
        {
            m_AvailableConversionFiles.Clear();
            m_IsTransformationAvailable = false;
            m_IsTransformationNeeded = false;
            m_Model = null;
            m_Adapter = null;
            m_ResultModel = null;
            m_stakeoutModel = null;
            m_ClippedModel = null;
            m_segmentationModel = null;
            DidLastConversionProdAnyFeatures = false;
            LastConversionFeaturesCreated = 0;
            m_SelectedQuadriFeatures = null;
            m_SourceFeaturesResultQuery = null;
            m_UseSelection = false;
            m_SelectedConversionFiles.Clear();
            m_Version = String.Empty;
            m_Format = String.Empty;
            m_sourceFormatInfo.Reset();
            m_destinationFormatInfo.Reset();
            m_ReadyToChange = false;
            m_ConversionCompleted = false;
            // Set to true so that after a reset the rules count as changed, which means the next
            // check treats the conversion as needing to run again.
            m_RulesChanged = true;
            m_RulesChangedForReRead = false;
            EnableConversion = false;
            m_FatalError = false;
            m_SelectedLocationQuery = null;
            m_SelectedSegmentationQuery = null;
            SelectedTaskIds = null;
            ImportTasksToFolder = false;
            ParallelFolderName = String.Empty;
            IsSourceSelectionModel = false;
            m_CreateConvertedModelInToCrs = false;
        }

        /// <summary>
        /// Clears only the flags that describe the outcome of a run: transformation state, feature
        /// counts, ready and completed. The model, adapter, selections, formats and rule files stay
        /// in place so the same input can be read again. Fields are written directly, so no change
        /// notification is raised.
        /// </summary>
        public void ResetOptionsForReRead()
        {
            m_IsTransformationAvailable = false;
            m_IsTransformationNeeded = false;
            DidLastConversionProdAnyFeatures = false;
            LastConversionFeaturesCreated = 0;
            m_ReadyToChange = false;
            m_ConversionCompleted = false;
            m_RulesChangedForReRead = false;
        }

        /// <summary>
        /// Detaches and disposes the models this tool produced. The result model is taken out of
        /// the application's current model set, while the stakeout, segmentation and clipped models
        /// are removed from the current binder and disposed only when their category is Sampled.
        /// Models of any other category are simply no longer referenced. The source Model is
        /// dropped without being disposed.
        /// </summary>
        public void CleanupModels()
        {
            if (ResultModel != null)
            {
                ApplicationBase.DataManager.CurrentModelSet.Models.Remove(ResultModel);
                ResultModel.Dispose();
                ResultModel = null;
            }
            Model = null;

            if (StakeoutModel != null && StakeoutModel.Category == QuadriModelCategory.Sampled)
            {
                Novapoint.CurrentBinder.Models.Remove(StakeoutModel);
                StakeoutModel.Dispose();
            }
            StakeoutModel = null;

            // Unlike the stakeout and clipped models, this reference is cleared only inside the
            // branch, so a segmentation model of another category stays assigned after cleanup.
            if (m_segmentationModel != null && m_segmentationModel.Category == QuadriModelCategory.Sampled)
            {
                Novapoint.CurrentBinder.Models.Remove(m_segmentationModel);
                m_segmentationModel.Dispose();
                m_segmentationModel = null;
            }

            if (ClippedModel != null && ClippedModel.Category == QuadriModelCategory.Sampled)
            {
                Novapoint.CurrentBinder.Models.Remove(ClippedModel);
                ClippedModel.Dispose();
            }
            ClippedModel = null;
        }

        public QuadriModel Model
        {
            get { return m_Model; }
            set { m_Model = value; }
        }

        /// <summary>
        /// Notifies only on a real change, so setting the same value twice raises NotifyChange once
        /// at most.
        /// </summary>
        public bool RulesChanged
        {
            get
            {
                return m_RulesChanged;
            }
            set
            {
                if (m_RulesChanged != value)
                {
                    m_RulesChanged = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Same change-only notification as RulesChanged, written as an early return.
        /// ResetOptionsForReRead clears the backing field directly and does not notify.
        /// </summary>
        public bool RulesChangedForReRead
        {
            get
            {
                return m_RulesChangedForReRead;
            }
            set
            {
                if (m_RulesChangedForReRead == value)
                {
                    return;
                }
                m_RulesChangedForReRead = value;
                NotifyChange();
            }
        }

        public QuadriFeatureSet SelectedQuadriFeatures
        {
            get { return m_SelectedQuadriFeatures; }
            set { m_SelectedQuadriFeatures = value; }
        }

        /// <summary>
        /// Stays null until UpdateSelectedTasks fills it or a caller assigns it; Reset sets it back
        /// to null.
        /// </summary>
        public List<int> SelectedTaskIds{ get; set; }

        public ConversionMode Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        public bool UseSelection
        {
            get { return m_UseSelection; }
            set { m_UseSelection = value; }
        }

        public bool ImportTasksToFolder { get; set; }

        public bool IsSourceSelectionModel { get; set; }

        public string ParallelFolderName { get; set; }

        /// <summary>
        /// Notifies only when the flag flips, so repeated reports of the same error state cause no
        /// extra notifications.
        /// </summary>
        public bool FatalError
        {
            get { return m_FatalError; }
            set
            {
                if (m_FatalError != value)
                {
                    m_FatalError = value;
                    NotifyChange();
                }
            }
        }

        public QuadriModel ResultModel 
        {
            get { return m_ResultModel; }
            set { m_ResultModel = value; }
        }

        public QuadriModel StakeoutModel
        {
            get { return m_stakeoutModel; }
            set { m_stakeoutModel = value; }
        }

        public QuadriModel SegmentationModel
        {
            get { return m_segmentationModel; }
            set { m_segmentationModel = value; }
        }

        public QuadriModel ClippedModel
        {
            get { return m_ClippedModel; }
            set { m_ClippedModel = value; }
        }
        
        public QuadriFeatureQuery SourceFeaturesResultQuery 
        {
            get { return m_SourceFeaturesResultQuery; }
            set { m_SourceFeaturesResultQuery = value; }
        }

        public string Version
        {
            get { return m_Version; }
            set { m_Version = value; }
        }

        public string Format
        {
            get { return m_Format; }
            set { m_Format = value; }
        }

        /// <summary>
        /// The source format and version setters do not notify, unlike their destination
        /// counterparts, so changing the source alone does not trigger NotifyChange.
        /// </summary>
        public string SourceFormat
        {
            get { return m_sourceFormatInfo.Format; }
            set { m_sourceFormatInfo.Format = value; }
        }

        /// <summary>
        /// Writes into the destination FormatInfo struct field in place and notifies only when the
        /// string differs.
        /// </summary>
        public string DestinationFormat
        {
            get { return m_destinationFormatInfo.Format; }
            set
            {
                if (value != m_destinationFormatInfo.Format)
                {
                    m_destinationFormatInfo.Format = value;
                    NotifyChange();
                }
            }
        }

        public string SourceVersion
        {
            get { return m_sourceFormatInfo.Version; }
            set { m_sourceFormatInfo.Version = value; }
        }

        public string DestinationVersion
        {
            get { return m_destinationFormatInfo.Version; }
            set
            {
                if (value != m_destinationFormatInfo.Version)
                {
                    m_destinationFormatInfo.Version = value;
                    NotifyChange();
                }
            }
        }

        public FeatureCatalogueInfo SourceFeatureCatalogue
        {
            get { return m_sourceFormatInfo.FeatureCatalogue; }
            set { m_sourceFormatInfo.FeatureCatalogue = value; }
        }

        public FeatureCatalogueInfo DestinationFeatureCatalogue
        {
            get { return m_destinationFormatInfo.FeatureCatalogue; }
            set { m_destinationFormatInfo.FeatureCatalogue = value; }
        }

        public IFieldCodeOptions FieldCodeOptions { get; set; }

        public bool DidLastConversionProdAnyFeatures { get; set; }

        public int LastConversionFeaturesCreated { get; set; }
        
        /// <summary>
        /// Compared by reference, so assigning the same adapter instance again does not notify.
        /// </summary>
        public ImExNovapointFormatAdapterBase Adapter
        {
            get { return m_Adapter; }
            set
            {
                if (value != m_Adapter)
                {
                    m_Adapter = value;
                    NotifyChange();
                }
            }
        }

        public bool ConversionCompleted
        {
            get { return m_ConversionCompleted; }
            set
            {
                if (value != m_ConversionCompleted)
                {
                    m_ConversionCompleted = value;
                    NotifyChange();
                }
            }
        }

        public bool EnableConversion
        {
            get { return m_EnableConversion; }
            set
            {
                if (value != m_EnableConversion)
                {
                    m_EnableConversion = value;
                    NotifyChange();
                }
            }
        }

        public bool ReadyToChange
        {
            get { return m_ReadyToChange; }
            set
            {
                if (value != m_ReadyToChange)
                {
                    m_ReadyToChange = value;
                    NotifyChange();
                }
            }
        }

        public string SelectedConversionFile
        {
            get { return m_SelectedConversionFile; }
            set
            {
                if (value != m_SelectedConversionFile)
                {
                    m_SelectedConversionFile = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Exposes the live collection, so callers may add directly; only AddConversionFile skips
        /// duplicates.
        /// </summary>
        public Collection<string> SelectedConversionFiles
        {
            get { return m_SelectedConversionFiles; }
        }

        /// <summary>
        /// Adds a file only if it is not already present. For example, adding "a" twice leaves a
        /// single "a" and raises at most one collection change.
        /// </summary>
        public void AddConversionFile(string conversionFile)
        {
            if (!m_SelectedConversionFiles.Contains(conversionFile))
            {
                m_SelectedConversionFiles.Add(conversionFile);
            }
        }

        public Collection<string> AvailableConversionFiles
        {
            get { return m_AvailableConversionFiles; }
        }

        public bool IsTransformationNeeded
        {
            get{ return m_IsTransformationNeeded; }
            set
            {
                if (value != m_IsTransformationNeeded)
                {
                    m_IsTransformationNeeded = value;
                    NotifyChange();
                }
            }
        }

        public bool IsTransformationAvailable
        {
            get { return m_IsTransformationAvailable; }
            set
            {
                if (value != m_IsTransformationAvailable)
                {
                    m_IsTransformationAvailable = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Starts with a fresh CrsData on construction and is not replaced by Reset, so a target
        /// CRS persists across resets.
        /// </summary>
        public ICrsData ToCrs { get; set; } = new CrsData();

        public bool CreateConvertedModelInToCrs
        {
            get { return m_CreateConvertedModelInToCrs; }
            set { m_CreateConvertedModelInToCrs = value; }
        }

        public bool HasInputFiles { get; set; }


        public QuadriSelection SelectedLocation
        {
            get { return m_SelectedLocationQuery; }
            set { m_SelectedLocationQuery = value; }
        }

        public QuadriSelection SelectedSegmentation
        {
            get { return m_SelectedSegmentationQuery; }
            set { m_SelectedSegmentationQuery = value; }
        }

        /// <summary>
        /// Passes an empty drawing rule, and the preview runs only when the result model has
        /// content.
        /// </summary>
        public void PreviewFeaturesIfAvailable(IEnumerable<IQuery> queries)
        {
            if (IsElementsInModel())
            {
                PreviewFeaturesInConvertedModel(queries, string.Empty);
            }
        }

        public void PreviewFeaturesIfAvailable(IEnumerable<IQuery> queries, string drawingRule)
        {
            if (IsElementsInModel())
            {
                PreviewFeaturesInConvertedModel(queries, drawingRule);
            }
        }


        /// <summary>
        /// Passes null queries and an empty drawing rule to the shared preview path.
        /// </summary>
        public void PreviewFeaturesIfAvailable()
        {
            if (IsElementsInModel())
            {
                    PreviewFeaturesInConvertedModel(null, string.Empty);
            }
        }

        /// <summary>
        /// Always previews ResultModel, never the source Model, through the shared preview control
        /// instance.
        /// </summary>
        private void PreviewFeaturesInConvertedModel(IEnumerable<IQuery> queries, string drawingRule)
        {
            var model = ResultModel;
            PreViewControl.getInstance().OpenWindowForConverted(model, queries, drawingRule);
        }

        /// <summary>
        /// Returns true only when ResultModel exists and its project has at least one feature, net
        /// element or network node. For example, 0 features, 3 net elements and 0 nodes gives true,
        /// while a null model or all counts at 0 gives false.
        /// </summary>
        private bool IsElementsInModel()
        {
            QuadriModel model = ResultModel;
            if (model != null)
            {
                if (model.Project.GetFeatureCount() > 0 || model.Project.GetNetElementCount() > 0 || model.Project.GetNetworkNodeCount() > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills SelectedTaskIds from the selected features only when a source Model is set,
        /// UseSelection is on and no ids are present yet. An existing non-empty list is kept as is,
        /// so set it to null or call Reset to have it recomputed.
        /// </summary>
        public void UpdateSelectedTasks()
        {
            if (Model == null)
            {
                return;
            }
            if (UseSelection)
            {
                if (SelectedTaskIds == null || SelectedTaskIds.Count == 0)
                {
                    // SelectedQuadriFeatures is read without a null check, so it must be assigned
                    // whenever UseSelection is true and no task ids exist. With zero features the
                    // list is left null or empty.
                    if (SelectedQuadriFeatures.Count > 0)
                    {
                        SelectedTaskIds = new List<int>();
                        List<QuadriFeatureItem> featureItems = ImportFileTaskAndFeatureToolkit.FeatureSetToList(SelectedQuadriFeatures);
                        foreach (QuadriFeatureItem featureItem in featureItems)
                        {
                            // Looks up the task definitions attached to each feature in the
                            // model's task tree; a feature with no definitions returns null and is
                            // skipped.
                            List<QuadriTaskDefinition> taskDefinitions = Model.TaskTree.GetTaskDefinitions(featureItem.FeatureId);
                            if (taskDefinitions != null)
                            {
                                foreach (QuadriTaskDefinition taskDef in taskDefinitions)
                                {
                                    // Keeps ids unique. For example, features whose definitions
                                    // carry task types {5, 7} and {7} produce the list [5, 7].
                                    if (!SelectedTaskIds.Contains(taskDef.TaskTypeID))
                                    {
                                        SelectedTaskIds.Add(taskDef.TaskTypeID);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
