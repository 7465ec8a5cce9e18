/*
 * Holds the state of a file-open and import tool: chosen files, format and adapter, reader
 * options, coordinate reference systems, selection, connection details and many flags that steer
 * reading, re-reading, preview and task handling. Most stateful properties call NotifyChange from
 * the ToolOptions base when their value changes, while the reset methods write backing fields
 * directly and, in Reset, raise one notification at the end. Reset clears everything and detaches
 * the read model from the current binder; ResetOptionsForReRead and
 * ResetOptionsForReImportAndFileChanged clear only the subset a repeated or changed import needs.
 * CRS handling flows from UserDefinedCrsData through ResetTransformationParameters into FromCrs,
 * ToCrs and the transformation flags, always measured against the project CRS of DestinationModel,
 * so DestinationModel must be set before those paths run. Preview methods show the read model in a
 * preview window only when it holds features, network links or network nodes.
 */
using System;
using Cyvovo.Beldalio.Tools;
using System.Collections.ObjectModel;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Forms;
using System.Collections.Generic;
using log4net;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Core.IO.ConnectionModel;
using System.Linq;
using Cyvovo.Novapoint.DoubletChecker;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Options object shared between the open-file tool and its UI; changes made through most
    /// setters are announced with NotifyChange, so listeners see updates without polling individual
    /// fields.
    /// </summary>
    public class OpenFileToolOptions : ToolOptions, ICrsImportOptions, ISelectionOption
    {
        public OpenFileToolOptions() { }

        /// <summary>
        /// How a repeated read combines with what was read before; ResetAll sets Add, while a
        /// freshly constructed instance holds the enum default NoRead until a reset runs.
        /// </summary>
        public enum ReadRepeatMethod
        {
            NoRead,
            Add,
            Replace,
            Merge
        }

        #region Properties

        /// <summary>
        /// Backing store for Filenames; Reset clears it in place rather than replacing it, so any
        /// holder of the same collection sees it emptied.
        /// </summary>
        private Cyvovo.Core.Collections.ObservableCollection<string> m_FileNames = new Cyvovo.Core.Collections.ObservableCollection<string>();

        /// <summary>
        /// Backing store for FilesReadForCurrentExecution, cleared in place by ResetAll.
        /// </summary>
        private Cyvovo.Core.Collections.ObservableCollection<string> m_FilesReadForCurrentExecution = new Cyvovo.Core.Collections.ObservableCollection<string>();

        /// <summary>
        /// Starts true; when false, Reset drops its reference to the model but leaves the model
        /// registered in the current binder.
        /// </summary>
        private bool m_AllowResetBinder = true;

        private ObjectModel m_Model;
        private bool m_IsOriginalFilesChanged;
        private bool m_AllowCopyFromFilesModel;
        private bool m_IsTransformationNeeded;
        private bool m_IsTransformationAvailable;
        private bool m_AreFilesRead;
        private string m_Format;
        private ICrsData m_CrsData;
        private ICrsData m_UserDefinedCrsData;
        private bool m_TransformToUserDefinedCrs;
        private QuadriSelection m_Selection;
        private bool m_IsTaskReRun;
        private bool m_HasUserDefinedCrs;
        private bool m_IsFilesChanged;
        private bool m_SplitImportTaskFromTaskTree;
        private Dictionary<MeasurementType, ValueType> m_SelectedAdapterUnits;
        private ReadOptionsBase m_ReaderOptions;

        public bool AutomaticOpenFileDialog { get; set; } = true;

        public ObjectModel Model
        {
            get { return m_Model; }
            set
            {
                // Only a different value raises a notification; assigning the same model again is
                // silent.
                if (value != Model)
                {
                    m_Model = value;
                    NotifyChange();
                }
            }
        }

        public QuadriModel DestinationModel { get; set; }

        /// <summary>
        /// True if user has typed in new filename, controls is suggestedfilename thould be served
        /// </summary>
        public bool SuggestedFilenameSet { get; set; }

        public bool DeferredAreaOfInterestEvaluation { get; set; }

        public bool IsAoiEvaluated { get; set; }

        public bool IncFiles { get; set; }

        public bool IsFormatChanged { get; set; }

        public bool PreviewButtonClicked { get; set; }

        public bool IsExternalIdsApproved { get; set; }
        public bool IsZipped { get; set; }

        public string ZipFilename { get; set; }

        /// <summary>
        /// Used for file adapters that has been imported from extension or plugging-in and are allowed for multi import from origin
        /// </summary>
        public bool IsMultiImportFromOrigin { get; set; }

        public bool AreFilesRead
        {
            get { return m_AreFilesRead; }
            set
            {
                // Skips the notification when the value is unchanged.
                if (value == AreFilesRead)
                    return;
                m_AreFilesRead = value;
                NotifyChange();
            }
        }

        public bool IsOriginalFilesChanged
        {
            get { return m_IsOriginalFilesChanged; }
            set
            {
                // The stored value is set to false again right after a true assignment, so a true
                // write only triggers NotifyChange and the getter then reads false.
                m_IsOriginalFilesChanged = value;
                if (!m_IsOriginalFilesChanged)
                    return;
                m_IsOriginalFilesChanged = false;
                NotifyChange();
            }
        }

        private UiWindowBase m_CreatedWindow;

        public bool HasUserDefinedCrs
        {
            get { return m_HasUserDefinedCrs; }
            set
            {
                // A notification is raised only when the flag changes to true; clearing it is
                // silent. Reset paths write the field directly, which also skips this setter.
                if (value != m_HasUserDefinedCrs)
                {
                    m_HasUserDefinedCrs = value;
                    if (m_HasUserDefinedCrs)
                        NotifyChange();
                }
            }
        }

        public bool HasUserDefinedOptions { get; set; }

        public bool AnyImportFeaturesWithExternalId { get; set; }

        public bool IsShowReaderUIActivated { get; set; }

        public bool IsPreviewedAfterRead { get; set; }

        public bool IsOptionsChanged { get; set; }

        public bool IsCrsChanged { get; set; }

        public bool IsSelectionChanged { get; set; }

        public bool IsFilesChanged
        {
            get { return m_IsFilesChanged; }
            set
            {
                // As with HasUserDefinedCrs, only a change to true notifies; ResetOptionsForReRead
                // clears the field directly.
                if (value != m_IsFilesChanged)
                {
                    m_IsFilesChanged = value;
                    if (m_IsFilesChanged)
                        NotifyChange();
                }
            }
        }

        public bool SelectAllFromFolder { get; set; }

        public Collection<string> Filenames
        {
            get => m_FileNames;
            // The as cast stores null for any value that is not the Cyvovo ObservableCollection
            // type, so later reads and Reset would meet a null collection.
            set => m_FileNames = value as Cyvovo.Core.Collections.ObservableCollection<string>;
        }

        public Collection<string> FilesReadForCurrentExecution
        {
            get => m_FilesReadForCurrentExecution;
            // Same as cast as Filenames: an instance of another collection type becomes null, and
            // ResetAll would then fail when it calls Clear.
            set => m_FilesReadForCurrentExecution = value as Cyvovo.Core.Collections.ObservableCollection<string>;
        }

        public bool FatalError { get; set; }

        public bool EnableTaskCheckBox { get; set; }

        public bool SplitImportTaskFromTaskTree
        {
            get => m_SplitImportTaskFromTaskTree;
            set
            {
                // Unchanged values return early without a notification.
                if (value == m_SplitImportTaskFromTaskTree)
                    return;
                m_SplitImportTaskFromTaskTree = value;
                NotifyChange();
            }
        }

        public ICollection<int> PreviousSelectedTaskIds { get; set; }

        internal List<int> TasksToBeUpdated { get; set; } = new List<int>();

        internal List<int> TasksToBeDeleted { get; set; } = new List<int>();

        public bool ImportFromConnection { get; set; }
        
        public string ConnectedServiceProvider { get; set; }

        public string ConnectedProject { get; set; }

        public ConnectedRoot SelectedRoot { get; set; }

        /// <summary>
        /// Internal support, is it posibble to select a general destination folder
        /// for a import of a folder in connection mode
        /// </summary>
        public string ConnectedFolder { get; set; }
        
        public List<int> FeaturesOutside { get; set; } = new List<int>();

        public List<int> NetElementsOutside { get; set; } = new List<int>();

        public List<string> VersionForFilenames { get; set; } = new List<string>();

        public List<string> FilesToBeReLocated { get; set; } = new List<string>();

        /// <summary>
        /// Selected folder path/files in connection mode
        /// </summary>
        public List<string> ConnectedObjects { get; set; }

        public List<string> ConnectedSelectionIdPathList { get; set; }

        public string ConnectedRepositoryId { get; set; }

        public string ConnectedEnterprise { get; set; }

        public List<SelectedFileInfo> SelectedFilesInfo { get; set; }

        public List<string> OriginalFiles { get; set; } = new List<string>();

        public Collection<string> FilesToBeDeleted { get; set; } = new Collection<string>();

        public List<string> RepeatedFiles { get; set; } = new List<string>();

        public string Version { get; set; }

        Cyvovo.Novapoint.ImExNovapoint.ImExNovapointFormatAdapterBase m_Adapter;

        public string Format
        {
            get
            {
                return m_Format;
            }
            set
            {
                // A real change both marks IsFormatChanged and notifies; the flag stays true until
                // a reset clears it.
                if (value != m_Format)
                {
                    m_Format = value;

                    IsFormatChanged = true;
                    NotifyChange();
                }
            }
        }

        public ICrsData UserDefinedCrsData
        {
            get => m_UserDefinedCrsData;
            set
            {
                // When either side is null the value is stored with no equality check. Otherwise
                // IsEqual decides, and an equal CRS leaves the existing reference in place. No
                // notification is raised in any case.
                if (m_UserDefinedCrsData == null || value == null)
                {
                    m_UserDefinedCrsData = value;
                    return;
                }

                if (!m_UserDefinedCrsData.IsEqual(value))
                {
                    m_UserDefinedCrsData = value;
                }
            }
        }

        public bool TransformToUserDefinedCrs
        {
            get => m_TransformToUserDefinedCrs;
            set => m_TransformToUserDefinedCrs = value;
        }

        public ICrsData CrsData
        {
            get
            {
                return m_CrsData;
            }
            set
            {
                // Null on either side assigns without notifying; only a replacement between two
                // non-null, unequal CRS values calls NotifyChange. Example: swapping one defined
                // CRS for a different one notifies, while setting null and then a value notifies
                // neither time.
                if (m_CrsData == null || value == null)
                {
                    m_CrsData = value;
                    return;
                }

                if (!value.IsEqual(m_CrsData))
                {
                    m_CrsData = value;
                    NotifyChange();
                }
            }
        }

        public UiWindowBase CreatedWindow
        {
            get => m_CreatedWindow;
            set
            {
                // Every assignment notifies, including setting the same window again.
                m_CreatedWindow = value;
                NotifyChange();
            }
        }

        public bool IsTransformationNeeded
        {
            get
            {
                return m_IsTransformationNeeded;
            }
            set
            {
                // Notifies on every write, even when the value is the same;
                // IsTransformationRequired writes here on each call.
                m_IsTransformationNeeded = value;
                NotifyChange();
            }
        }

        public bool IsTransformationAvailable
        {
            get
            {
                return m_IsTransformationAvailable;
            }
            set
            {
                if (value != m_IsTransformationAvailable)
                {
                    m_IsTransformationAvailable = value;
                    NotifyChange();
                }
            }
        }

        public ICrsData ToCrs { get; set; }

        public ICrsData FromCrs { get; set; }

        public bool HasCoordinateTransformation { get; set; }

        public bool IsRepeatRead { get; set; }

        public ReadRepeatMethod RepeatMethod { get; set; }

        public bool AllowCopyFromFilesModel
        {
            get
            {
                return m_AllowCopyFromFilesModel;
            }
            set
            {
                if (value != m_AllowCopyFromFilesModel)
                {
                    m_AllowCopyFromFilesModel = value;
                    NotifyChange();
                }
            }
        }

        public bool ReadyToOpen()
        {
            return true;
        }

        public bool DoConfirm { get; set; }

        public ImExNovapointFormatAdapterBase Adapter
        {
            get { return m_Adapter; }
            set
            {
                // A different adapter replaces the current one and notifies; Reset clears the
                // field directly, so that clearing is silent.
                if (value != m_Adapter)
                {
                    m_Adapter = value;

                    NotifyChange();
                }
            }
        }

        public string TemplateFilter { get; set; }

        public string SerializedAdapterOptions { get; set; }

        public bool HasAdapterOptions { get; set; }

        public Dictionary<string, string> SerializedSubToolOptionsFromExtension { get; set; }

        public Dictionary<int, DoubletFeatures> DoubletsByType { get; set; }

        public Dictionary<int, DoubletChecker.DoubletFeatures> DbsDoubletsByType { get; set; }

        public ReadOptionsBase ReaderOptions
        {
            get { return m_ReaderOptions; }
            set
            {
                // Only a new reader options instance notifies; ResetAll nulls the field without a
                // notification.
                if (value != m_ReaderOptions)
                {
                    m_ReaderOptions = value;

                    NotifyChange();
                }
            }
        }

        public QuadriSelection Selection
        {
            get { return m_Selection; }
            set
            {
                // Only a different selection notifies; Reset and ResetAll null the field directly.
                if (value != m_Selection)
                {
                    m_Selection = value;

                    NotifyChange();
                }
            }
        }

        public bool IsTaskReRun
        {
            get { return m_IsTaskReRun; }
            set
            {
                if (value != m_IsTaskReRun)
                {
                    m_IsTaskReRun = value;
                    NotifyChange();
                }
            }
        }

        public bool IsTemplate { get; set; }
        
        public bool IsFetchedFromExternal { get; set; }

        public bool IsFeatureService { get; set; }
        
        /// <summary>
        /// Read-only reference; callers fill or clear the same collection, and none of the reset
        /// methods touch it.
        /// </summary>
        public ICollection<int> FeatureTypesOfInterest { get; } = new Collection<int>();

        public string SchemaFile { get; set; }

        public bool HasRelocatedFiles { get; set; }

        public bool RemoveFeaturesOutsideAoi { get; set; }

        public Dictionary<MeasurementType, ValueType> SelectedAdapterUnits
        {
            get
            {
                // Created on first read, so the getter never returns null unless null was assigned
                // and then read again, which creates a new empty dictionary.
                if (m_SelectedAdapterUnits == null)
                {
                    m_SelectedAdapterUnits = new Dictionary<MeasurementType, ValueType>();
                }

                return m_SelectedAdapterUnits;
            }

            set => m_SelectedAdapterUnits = value;
        }

        public bool AllowResetBinder
        {
            get => m_AllowResetBinder;
            set => m_AllowResetBinder = value;
        }
        #endregion
        #region Public Methods

        public string GetDrawingRuleBasedOnAdapter()
        {
            // Returns an empty string unless an adapter is set and its SupportedFormatName is
            // exactly "DBS", compared case-sensitively.
            string DrawingRule = string.Empty;
            if (Adapter == null)
                return DrawingRule;
            if (Adapter.SupportedFormatName == "DBS")
            {
                DrawingRule = "Disciplines\\Geotechnical Interpretation";
            }
            return DrawingRule;
        }

        public override void Reset()
        {
            // Fields are written directly throughout so property setters don't raise one
            // notification per change; a single NotifyChange follows at the end.
            m_FileNames.Clear();
            OriginalFiles.Clear();
            VersionForFilenames.Clear();
            m_Adapter = null;
            // The model leaves the binder only when AllowResetBinder is true; in both cases this
            // object drops its reference. It is not disposed here, unlike CleanupModel.
            if (m_Model != null)
            {
                if(m_AllowResetBinder)
                    Novapoint.CurrentBinder.Models.Remove(m_Model);
                m_Model = null;
            }
            m_AllowCopyFromFilesModel = false;
            FeaturesOutside.Clear();
            m_Selection = null;

            // ResetAll clears the rest of the flags, CRS data and connection settings after the
            // file list, adapter and model are gone.
            ResetAll();

            NotifyChange();
        }

        private void ResetAll()
        {
            // Brings every read, CRS, preview, task and connection flag back to its starting
            // value. CrsData and UserDefinedCrsData get fresh CrsData instances instead of null,
            // so CrsData and UserDefinedCrsData are non-null right after a reset.
            m_ReaderOptions = null;
            HasAdapterOptions = false;
            m_IsTransformationNeeded = false;
            m_IsTransformationAvailable = false;
            IsRepeatRead = false;
            m_AreFilesRead = false;
            RepeatMethod = ReadRepeatMethod.Add;
            Version = "";
            m_CrsData = new CrsData();
            FatalError = false;
            IsFormatChanged = false;
            Format = "";
            SuggestedFilenameSet = false;
            IncFiles = false;
            DestinationModel = null;
            HasCoordinateTransformation = false;
            DeferredAreaOfInterestEvaluation = false;
            IsAoiEvaluated = false;
            m_HasUserDefinedCrs = false;
            HasUserDefinedOptions = false;
            IsShowReaderUIActivated = false;
            IsCrsChanged = false;
            IsOptionsChanged = false;
            // Goes through the setter, but clearing never notifies there.
            IsFilesChanged = false;
            IsSelectionChanged = false;
            m_UserDefinedCrsData = new CrsData();
            m_TransformToUserDefinedCrs = false;
            m_IsOriginalFilesChanged = false;
            m_Selection = null;
            DoConfirm = false;
            IsPreviewedAfterRead = false;
            IsTemplate = false;
            m_SplitImportTaskFromTaskTree = false;
            EnableTaskCheckBox = false;
            RemoveFeaturesOutsideAoi = false;
            PreviewButtonClicked = false;
            SelectAllFromFolder = false;
            HasRelocatedFiles = false;
            AnyImportFeaturesWithExternalId = false;
            TasksToBeUpdated.Clear();
            TasksToBeDeleted.Clear();
            // Clear on these collections would throw if a null was stored through the as-casting
            // setter.
            FilesReadForCurrentExecution.Clear();
            FilesToBeReLocated.Clear();
            IsExternalIdsApproved = false;
            RemoveFeaturesOutsideAoi = false;
            IsZipped = false;
            ZipFilename = string.Empty;
            IsMultiImportFromOrigin = false;
            SerializedSubToolOptionsFromExtension = null;
            IsFeatureService = false;
            IsFetchedFromExternal = false;
            ConnectedFolder = string.Empty;
            ConnectedObjects = null;
            ConnectedProject = string.Empty;
            SelectedRoot = null;
            SelectedFilesInfo = null;
            ConnectedSelectionIdPathList = null;
        }

        public void ResetTemplateFilter()
        {
            // TemplateFilter is kept by Reset and cleared only here.
            TemplateFilter = null;
        }

        /// <summary>
        /// Reset options necessary for re-read of same method.
        /// </summary>
        /// <remarks>Some options i.e. CRS data set by user should not be reset.</remarks>
        public void ResetOptionsForReRead()
        {           
            // Clears per-read results while keeping user-chosen settings such as the adapter,
            // files and user CRS.
            m_AreFilesRead = false;
            // When the user changed the CRS, the active CRS takes the user-defined CRS object
            // itself (the same reference) and the transformation is recomputed. IsCrsChanged stays
            // set.
            if (IsCrsChanged)
            {
                m_CrsData = m_UserDefinedCrsData;
                ResetTransformationParameters();
            }

            m_IsFilesChanged = false;
            FatalError = false;
            IsPreviewedAfterRead = false;
            IsAoiEvaluated = false;
            DeferredAreaOfInterestEvaluation = false;
            IsExternalIdsApproved = false;
        }

        public void ResetOptionsForReImportAndFileChanged()
        {
            // Clears the user CRS marker, the AOI evaluation state and the external-fetch flag,
            // then lets the reader options reset their own file-dependent settings; null reader
            // options are skipped.
            m_HasUserDefinedCrs = false;
            IsAoiEvaluated = false;
            DeferredAreaOfInterestEvaluation = false;
            IsFetchedFromExternal = false;
            ReaderOptions?.ResetAdapterOptionsFileChanged();
        }

        /// <summary>
        /// Check if CrsData have been set by user or if format import defines CrsData.
        /// </summary>
        public bool IsCrsDataSet()
        {
            // A user-defined CRS counts as set even if CrsData is undefined. Otherwise CrsData
            // must be non-null and not flagged IsUndefined; for example, a null CrsData with no
            // user CRS gives false.
            if (m_HasUserDefinedCrs)
                return true;

            if (CrsData == null)
                return false;

            if (!CrsData.IsUndefined)
                return true;

            return false;
        }

        public void PreviewFeaturesIfRequested()
        {
            // Needs both the reader's Preview option and a non-empty model; the overload with no
            // arguments previews with no queries and no drawing rule.
            if (IsPreviewRequested() && IsElementsInModel())
            {
                PreviewFeaturesInFilesModel(null, string.Empty);
                IsPreviewedAfterRead = true;
            }
        }

        public void PreviewFeaturesIfRequested(IEnumerable<IQuery> queries, string drawingRule)
        {
            if (IsPreviewRequested() && IsElementsInModel())
            {
                PreviewFeaturesInFilesModel(queries, drawingRule);
                IsPreviewedAfterRead = true;
            }
        }

        public void PreviewFeaturesIfAvailable(IEnumerable<IQuery> queries)
        {
            // Unlike PreviewFeaturesIfRequested, ignores the reader's Preview option and previews
            // whenever the model has content.
            if (IsElementsInModel())
            {
                PreviewFeaturesInFilesModel(queries, string.Empty);
                IsPreviewedAfterRead = true;
            }
        }

        public void PreviewFeaturesIfAvailable(IEnumerable<IQuery> queries, string drawingRule)
        {
            if (IsElementsInModel())
            {
                PreviewFeaturesInFilesModel(queries, drawingRule);
                IsPreviewedAfterRead = true;
            }
        }

        public void PreviewFeaturesIfAvailable()
        {
            if (IsElementsInModel())
            {
                PreviewFeaturesInFilesModel(null, string.Empty);
                IsPreviewedAfterRead = true;
            }
        }
        
        /// <summary>
        /// Check if the selected format is a geotechnical format
        /// </summary>
        public bool IsGeotechnicalFormat()
        {
            // Case-insensitive match after upper-casing, so "dbs cloud" or "QuadriDcm" count as
            // geotechnical; null or empty format gives false.
            if (string.IsNullOrEmpty(Format))
                return false;
            string format = Format.ToUpper();
            return format == "DBS" || format == "DBS CLOUD" || format== "QUADRIDCM";
        }

        public bool IsTransformationRequired()
        {
            // Needs non-null FromCrs and DestinationModel. Going through the property raises a
            // notification on every call, even when the result is unchanged.
            IsTransformationNeeded = FromCrs.RequiresTransformation(DestinationModel.Project.CRS);
            return IsTransformationNeeded;
        }

        public void SetToCrs()
        {
            // Copies the destination project CRS reference; DestinationModel must already be set.
            ToCrs = DestinationModel.Project.CRS;
        }

        public void CleanupModel()
        {
            // Null or already disposed models are left alone, so calling this twice is harmless.
            if (Model == null || Model.IsDisposed)
                return;

            // Sub-models of a QuadriModel's project are disposed first, before the model itself.
            if (Model is QuadriModel quadriModel)
            {
                var allSubModels = quadriModel.Project.GetAllSubModels();
                foreach (var subModel in allSubModels)
                {
                    subModel.Dispose();
                }
            }
            // Unregisters the model from the current binder only when it is present, unlike Reset,
            // which depends on AllowResetBinder.
            if (Novapoint.CurrentBinder.Models.Contains(Model))
            {
                Novapoint.CurrentBinder.Models.Remove(Model);
            }
            Model.Dispose();
            // Assigning through the property notifies listeners that the model is gone.
            Model = null;
        }

        public void ResetTransformationParameters()
        {
            // With no user-defined CRS a fatal message is logged to the user logger, the user CRS
            // marker is cleared, and the transformation state is left as it was.
            if (UserDefinedCrsData == null)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                            .Fatal(Resources.NoUserDefinedCrs);
                m_HasUserDefinedCrs = false;
                return;
            }

            ICrsData toCrs = DestinationModel.Project.CRS;

            // A different user CRS marks a transformation as needed and asks CrsImportSetting
            // whether one exists. From, To and HasCoordinateTransformation are set only when it
            // does; otherwise they keep their earlier values.
            if (!UserDefinedCrsData.IsEqual(DestinationModel.Project.CRS))
            {
                m_IsTransformationNeeded = true;
                m_IsTransformationAvailable = CrsImportSetting.IsTransformationAvailable(UserDefinedCrsData, toCrs);
                if (m_IsTransformationNeeded && m_IsTransformationAvailable)
                {
                    HasCoordinateTransformation = true;
                    FromCrs = UserDefinedCrsData;
                    ToCrs = DestinationModel.Project.CRS;
                }
            }
            else
            {
                // Matching CRS: no transformation, but FromCrs still records the user CRS. The
                // availability flag and ToCrs are not changed in this branch.
                m_IsTransformationNeeded = false;
                HasCoordinateTransformation = false;
                FromCrs = UserDefinedCrsData;
            }
        }
        
        #endregion
        #region Private Methods

        private bool IsPreviewRequested()
        {
            // Null reader options mean no preview was requested.
            if (ReaderOptions == null)
                return false;
            return ReaderOptions.Preview;
        }
        
        private bool IsElementsInModel()
        {
            // Only a QuadriModel can count as non-empty; any other model type, or null, gives
            // false. One feature, network link or network node is enough.
            if (Model is QuadriModel model)
            {
                if (model.Project.GetFeatureCount() > 0
                    || model.Project.GetNetworkLinkCount() > 0
                    || model.Project.GetNetworkNodeCount() > 0)
                    return true;
            }

            return false;
        }

        private void PreviewFeaturesInFilesModel(IEnumerable<IQuery> queries, string drawingRule)
        {
            // A model that is not a QuadriModel reaches the preview window as null.
            QuadriModel fileModel = Model as QuadriModel;
            PreViewControl previewControl = PreViewControl.getInstance();
            previewControl.OpenWindowForFiles(fileModel, queries, drawingRule);
            // Sets the preview flag itself, so every preview path records that a preview happened
            // after the read.
            IsPreviewedAfterRead = true;
        }

        #endregion Private Methods
    }
}
