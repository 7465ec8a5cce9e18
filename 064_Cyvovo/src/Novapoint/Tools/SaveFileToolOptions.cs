/*
 * Holds the state of one save-to-file export. This includes the source model and the export copy,
 * the chosen adapter and writer options, target file names, source and target CRS, the current
 * selection and query, and run and stakeout flags. Several setters call NotifyChange so listeners
 * can react, some only when the value actually changes. Reset returns most of this state to its
 * defaults. Select-all, preview and CRS setup read the two models, preferring the export copy
 * where both could apply.
 */
namespace Cyvovo.Novapoint.Tools
{
    using Cyvovo.Novapoint.Forms;
    using Cyvovo.Core.Tools;
    using System.Collections.Generic;
    using Cyvovo.Core.Selection;
    using Cyvovo.Novapoint.Core;
    using Cyvovo.Core.Application;
    using System.Windows.Forms;
    using Cyvovo.Novapoint.ImExNovapoint;
    using System.ComponentModel;
    using Cyvovo.Core.Model;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System;
    using System.Collections;
    using Cyvovo.Core.Exceptions;
    using Cyvovo.Novapoint.Toolkits;
    using Cyvovo.Core.Collections;
    using Divelements.SandGrid;
    using Cyvovo.Core.IO;
    using Newtonsoft.Json;
    using AnalyticsReporter;
    using Cyvovo.Core.CoordinateOperations;
    using Cyvovo.Core.UnitTransformation;
    using Cyvovo.Core.UnitTransformationWrapper;
    using Cyvovo.Core.UnitConfiguration;
    using Ionic.Zip;

    /// <summary>
    /// Options class for the SaveFile tool.
    /// </summary>
    public class SaveFileToolOptions : ToolOptions
    {
        /// <summary>
        /// Tells whether the output comes from a stored task or from the user's current selection;
        /// FirstRun before any output was made.
        /// </summary>
        public enum RunEnv { FirstRun, OutputFromTask, OutputSelected };

        #region Fields

        /// <summary>
        /// The source model is the backing field for Model, and the export copy is the backing
        /// field for ExportModel. GetCopyModel and GetCurrentModel fall back from the copy to the
        /// source.
        /// </summary>
        private QuadriModel m_SourceModel;
        private QuadriModel m_CopyModel;

        private ImExNovapointFormatAdapterBase m_SelectedAdapter;

        private string m_Format;
        private ImExNovapointWriterOptions m_WriterOptions;

        private bool m_IsStakeout = false;
        private bool m_EnableFeatureClipping = false;
        private bool m_SaveToTask;
        private bool m_EnableStakeout;
        private string m_TaskName;
        /// <summary>
        /// This stays null until the property getter first runs, which then creates an empty
        /// dictionary. A setter assigning null triggers the same lazy creation on the next read.
        /// </summary>
        private Dictionary<MeasurementType, ValueType> m_SelectedAdapterUnits;
        #endregion

        /// <summary>
        /// Must have filenames in a list, because FileName field is not applicable for multiwriters 
        /// (Has implications for export all functionality and more, but this is not implemented)
        /// </summary>
        public Cyvovo.Core.Collections.ObservableCollection<string> SaveFileName { get; } = new Cyvovo.Core.Collections.ObservableCollection<string>();
        /// <summary>
        /// This starts true, and Reset leaves it untouched.
        /// </summary>
        public bool AutomaticSaveFileDialog { get; set; } = true;
        public string Version { get; set; } = "";

        /// <summary>
        /// Both CRS values start as new CrsData objects. SetTransformationOptionsForConfirm
        /// replaces them with the projects' CRS objects.
        /// </summary>
        public ICrsData ToCrs { get; set; } = new CrsData();

        public ICrsData FromCrs { get; set; } = new CrsData();

        public SaveFileToolOptions()
        {
            // Every change to the file-name list is routed to FileNamesChanged for the lifetime of
            // this options object.
            SaveFileName.Changed += FileNamesChanged;
        }

        /// <summary>
        /// This writes mostly to backing fields, so only the WriterOptions setter raises a change
        /// notification. Some members keep their values across Reset: EnableFeatureClipping,
        /// SelectedAdapterUnits, CurrentRun, LastRun, SerializedAdapterOptions, CurrentQuery,
        /// SelectedTaskIds, the CRS pair and AutomaticSaveFileDialog. Afterwards UseSelection,
        /// NeedToChooseFile and stakeout enabling are true, while IsStakeout is false.
        /// </summary>
        public override void Reset()
        {
            WriterOptions = null;
            SaveFileName.Clear();
            m_Format = string.Empty;
            Version = string.Empty;
            m_SourceModel = null;
            m_CopyModel = null;
            m_SelectedAdapter = null;

            IsTaskReRun = false;
            HasAdapterOptions = false;
            HasCoordinateTransformation = false;

            IsCrsChanged = false;
            IsSelectionChanged = false;
            IsOptionsChanged = false;
            SelectedQuadriFeatures = null;
            UseSelection = true;
            NeedToChooseFile = true;
            m_IsStakeout = false;

            ClippedFeatures = null;
            OriginalSelectedFeatures = null;
            m_SaveToTask = false;
            m_EnableStakeout = true;

            m_TaskName = string.Empty;
        }

        /// <summary>
        /// Only a model in the TemporaryDownload category is removed from the binder and disposed.
        /// Any other category keeps living elsewhere, but in both cases this options object drops
        /// its reference.
        /// </summary>
        public void CleanupModel()
        {
            if (ExportModel == null) {
                return;
            }

            // Only cleanup when it's an temporary model (not from cache but from file)

            if (ExportModel.Category == QuadriModelCategory.TemporaryDownload) {
                Novapoint.CurrentBinder.Models.Remove(ExportModel);
                ExportModel.Dispose();
            }

            ExportModel = null;
        }

        /// <summary>
        /// As this model is the source model for the selection done by the user
        /// Possible only a remote model exist in this scenario
        /// </summary>
        public QuadriModel Model {
            get {
                return m_SourceModel;
            }
            set {
                m_SourceModel = value;
            }
        }

        // By design: whenever a new model is created for exporting, it should also be added to the ModelSet of CurrentBinder so it can be viewed as well
        public QuadriModel ExportModel {
            get {
                return m_CopyModel;
            }
            set {
                m_CopyModel = value;
            }
        }

        public ImExNovapointFormatAdapterBase SelectedAdapter {
            get {
                return m_SelectedAdapter;
            }
            set {
                m_SelectedAdapter = value;
            }
        }

        /// <summary>
        /// Assigning the same string raises no notification. Only a real change calls NotifyChange.
        /// </summary>
        public string Format {
            get { return m_Format; }
            set {
                if (value != m_Format) {
                    m_Format = value;
                    NotifyChange();
                }
            }
        }

        public bool HasCoordinateTransformation { get; set; }

        public bool IsStakeout {
            get { return m_IsStakeout; }
            set {
                if (m_IsStakeout != value) {
                    m_IsStakeout = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// SaveToTask and EnableFeatureClipping notify on every assignment, even when the value is
        /// unchanged, unlike IsStakeout and EnableStakeout.
        /// </summary>
        public bool SaveToTask {
            get { return m_SaveToTask; }
            set {
                m_SaveToTask = value;
                NotifyChange();
            }
        }

        public bool EnableFeatureClipping {
            get { return m_EnableFeatureClipping; }
            set {
                m_EnableFeatureClipping = value;
                NotifyChange();
            }
        }

        public bool EnableStakeout {
            get { return m_EnableStakeout; }
            set {
                if (m_EnableStakeout != value) {
                    m_EnableStakeout = value;
                    NotifyChange();
                }
            }
        }

        public Dictionary<MeasurementType, ValueType> SelectedAdapterUnits {
            get {
                if (m_SelectedAdapterUnits == null) {
                    m_SelectedAdapterUnits = new Dictionary<MeasurementType, ValueType>();
                }
                return m_SelectedAdapterUnits;
            }
            set { m_SelectedAdapterUnits = value; }
        }

        public string TaskName {
            get { return m_TaskName; }
            set {
                if (m_TaskName != value) {
                    m_TaskName = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// The format name is compared exactly. For example, an adapter named "DBS" gets the
        /// geotechnical interpretation rule, while any other name, or no adapter at all, gets
        /// "DrawAll".
        /// </summary>
        public string GetDrawingRuleBasedOnAdapter()
        {
            var drawingRule = "DrawAll";

            if(SelectedAdapter != null && SelectedAdapter.SupportedFormatName == "DBS")
            {
                drawingRule = "Disciplines\\Geotechnical Interpretation";
            }

            return drawingRule;
        }

        /// <summary>
        /// This returns the export copy when one exists, otherwise the source model. For example,
        /// before any copy is made it returns Model, and after ExportModel is set it returns the
        /// copy.
        /// </summary>
        public QuadriModel GetCopyModel()
        {
            return ExportModel ?? Model;
        }

        public QuadriModel GetCurrentModel()
        {
            return ExportModel ?? Model;
        }

        /// <summary>
        /// This does nothing until an export model exists. It then selects everything in that model
        /// through a new query and its complete feature set, and mirrors the selection into the
        /// writer options if they exist. When the adapter exports tasks, it also fills
        /// SelectedTaskIds.
        /// </summary>
        public void UpdateSelectionToSelectAll()
        {
            if(ExportModel == null) {
                return;
            }
            CurrentQuery = new QuadriFeatureQuery(ExportModel.ModelId)
            {
                SelectAll = true,
                SelectAllLocations = true
            };
            SelectedQuadriFeatures = ExportModel.Project.GetCompleteFeatureSet();
            if (WriterOptions != null) {
                WriterOptions.SelectedQuadriFeatures = SelectedQuadriFeatures;
            }
            if (SelectedAdapter.DoExportTasks()) {
                // Transfer all tasks
                SelectedTaskIds = new List<int>();
                foreach(var task in ExportModel.TaskTree.TaskIndex.All) {
                    SelectedTaskIds.Add(task.TaskTypeID);
                }
                if(WriterOptions != null) {
                    WriterOptions.SelectedTaskIds = SelectedTaskIds;
                }
            }
        }

        public bool IsTaskReRun { get; set; }

        public RunEnv CurrentRun { get; set; }
        public RunEnv LastRun { get; set; }

        public string SerializedAdapterOptions { get; set; } // Detatched storage to handle issue when running with task as a service
        public bool HasAdapterOptions { get; set; }

        public bool IsOptionsChanged { get; set; }
        public bool IsCrsChanged { get; set; }
        public bool IsSelectionChanged { get; set; }

        /// <summary>
        /// The selection starts out holding null, and Reset sets it back to null.
        /// </summary>
        public QuadriFeatureSet SelectedQuadriFeatures { get; set; }
        public QuadriFeatureSet OriginalSelectedFeatures { get; set; }
        public QuadriFeatureSet ClippedFeatures { get; set; }
        public List<int> SelectedTaskIds { get; set; }

        public IQuery CurrentQuery { get; set; }
        public bool UseSelection { get; set; }

        public bool NeedToChooseFile { get; set; }

        public ImExNovapointWriterOptions WriterOptions {
            get {
                return m_WriterOptions;
            }
            set {
                m_WriterOptions = value;
                // Every assignment notifies, including Reset setting this to null.
                NotifyChange();
            }
        }

        private void FileNamesChanged(object sender, ObservableCollectionEventArgs<string> e)
        {
        }

        public void OptionsChanged()
        {
            NotifyChange();
        }

        /// <summary>
        /// This overload previews with no queries and an empty drawing rule.
        /// </summary>
        public void PreviewFeaturesIfAvailable()
        {
            if (DoesModelHaveElements()) {
                PreviewFeaturesInConvertedModel(null, string.Empty);
            }
        }

        public void PreviewFeaturesIfAvailable(IEnumerable<IQuery> queries, string drawingRule)
        {
            if (DoesModelHaveElements()) {
                PreviewFeaturesInConvertedModel(queries, drawingRule);
            }
        }

        private bool DoesModelHaveElements()
        {
            // Any one non-zero count is enough. For example, a model with 0 features, 0 net
            // elements and 3 network nodes still counts as having elements.
            return ExportModel != null && (ExportModel.Project.GetFeatureCount() > 0 || ExportModel.Project.GetNetElementCount() > 0 || ExportModel.Project.GetNetworkNodeCount() > 0);
        }

        private void PreviewFeaturesInConvertedModel(IEnumerable<IQuery> queries, string drawingRule)
        {
            // Use the export model for the conversion preview
            var model = ExportModel;

            // Open window
            PreViewControl control = PreViewControl.getInstance();
            control.OpenWindowForConverted(model, queries, drawingRule);
        }
        public void PreviewSelectionFromSourceModel(IEnumerable<IQuery> queries, string drawingRule)
        {
            // Use the source model for the preview
            var model = Model;

            // Open window
            PreViewControl control = PreViewControl.getInstance();
            control.OpenWindowForFiles(model, queries, drawingRule);
        }

        /// <summary>
        /// Both Model and ExportModel must be set before this is called, because the source CRS is
        /// read from Model's project and the target CRS from ExportModel's project.
        /// </summary>
        public void SetTransformationOptionsForConfirm()
        {
            HasCoordinateTransformation = true;
            FromCrs = Model.Project.CRS;
            ToCrs = ExportModel.Project.CRS;
        }
    }
}
