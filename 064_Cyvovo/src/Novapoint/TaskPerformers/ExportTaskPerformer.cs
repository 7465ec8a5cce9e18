/*
 * Replays a stored export task as a batch run. PerformTask passes the task definition to the
 * serializer and builds fresh option objects, which InitializeOptions fills from the serialized
 * task. RunExportTask then takes those options through selection, conversion rules, clipping,
 * model conversion, CRS handling, writing the output file and, if configured, uploading it to an
 * external connection. The options are instance fields shared by the private methods, and several
 * helpers receive them by ref and may replace them, so each run must follow this order on one
 * thread. After a successful run on a task that is not read-only, the last execution time and the
 * output file name are written back through the serializer.
 */
using System;
using System.Reflection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Novapoint.Toolkits;
using System.Threading.Tasks;
using Cyvovo.Core.Log;
using Cyvovo.Core.CoordinateOperations;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.ImExNovapoint;

namespace Cyvovo.Novapoint.TaskPerformers {
  /// <summary>
  /// Per-run state is kept in fields, so two PerformTask calls on one instance must not overlap.
  /// </summary>
  internal class ExportTaskPerformer : ITaskPerformer {
    private static readonly ILog m_Log =
      LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private QuadriTaskDefinition m_TaskDefinition;
    private ExportProcessTaskSerializer m_TaskSerializer;
    private SaveFileToolOptions m_SaveFileOptions;
    private ConvertModelToolOptions m_ConvertModelOptions;
    private SetCrsToolOptions m_SetCrsOptions;
    private FeatureQueryToolOptions m_FeatureQueryOptions;
    /// <summary>
    /// Separate query options, filled from the serializer's SegmentationQuery; they are used only
    /// when preparing conversion.
    /// </summary>
    private FeatureQueryToolOptions m_SegmentationQueryOptions;

    /// <summary>
    /// When DoExportToConnection is set, the file is written to a local path supplied by the
    /// connect controller and then uploaded.
    /// </summary>
    private ExternalDeliveryToolOptions m_ExternalDeliveryOptions;
    /// <summary>
    /// Set only by NeedPrepareExternalConnection; RunExportTask later uses it for the upload.
    /// </summary>
    private ConnectAccessController m_ConnectAccessController;
    /// <summary>
    /// Local output path for a connected export; ExchangeExtensionIfZip may replace it before
    /// writing.
    /// </summary>
    private string m_OutputFile;

    public ExportTaskPerformer(ExportProcessTaskSerializer taskSerializer) {
      if (taskSerializer == null) {
        throw new ArgumentNullException(nameof(taskSerializer));
      }

      m_TaskSerializer = taskSerializer;
    }

    /// <summary>
    /// Definitions that were never executed are rejected, because PerformTask reads LastExecution
    /// without checking it for null.
    /// </summary>
    public bool CanPerformTask(QuadriTaskDefinition taskDefinition) {
      if (taskDefinition == null)
        return false;
      return taskDefinition.LastExecution != null && taskDefinition.TaskTypeTag == Tag;
    }

    /// <summary>
    /// Always returns false, whatever the mode.
    /// </summary>
    public bool Prepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition) {
      return false;
    }

    public void PerformTask(QuadriTaskDefinition taskDefinition) {
      IUserLog userLog =
        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
      userLog.Info(Properties.Resources.RunTaskAsBatch);

      // Stored before the null check, so a null call also clears the task used by later helper
      // calls.
      m_TaskDefinition = taskDefinition;
      if (taskDefinition == null) {
        return;
      }

      m_TaskSerializer.InitializeNormal(taskDefinition);

      InitializeOptions();

      QuadriFeatureQuery prevQuery = taskDefinition.LastExecution.ResultQuery;
      QuadriNetElementQuery prevNetElements = taskDefinition.LastExecution.NetElementResultQuery;

      userLog.Silent(true);
      RunExportTask(userLog);
      userLog.Silent(false);
    }

    /// <summary>
    /// Creates new option instances on each run, so values from an earlier run cannot carry over
    /// into this one.
    /// </summary>
    private void InitializeOptions() {
      m_SaveFileOptions = new SaveFileToolOptions();
      m_ConvertModelOptions = new ConvertModelToolOptions();
      m_SetCrsOptions = new SetCrsToolOptions();
      m_FeatureQueryOptions = new FeatureQueryToolOptions();
      m_SegmentationQueryOptions = new FeatureQueryToolOptions();
      m_ExternalDeliveryOptions = new ExternalDeliveryToolOptions();

      m_SaveFileOptions.IsTaskReRun = true;
      m_SaveFileOptions.AutomaticSaveFileDialog = false;

      InitializeOptionsFromSerializer();

      // WriterOptions need SelectedAdapter and SerializedAdapterOptions, which
      // InitializeOptionsFromSerializer sets, so this block must stay after that call.
      m_SaveFileOptions.LastRun = SaveFileToolOptions.RunEnv.OutputFromTask;
      m_SaveFileOptions.Model = m_TaskDefinition.Model;
      m_SaveFileOptions.LastRun = SaveFileToolOptions.RunEnv.OutputFromTask;
      m_SaveFileOptions.WriterOptions =
        m_SaveFileOptions.SelectedAdapter.CreateWriterOptions(
          m_SaveFileOptions.SerializedAdapterOptions);
      // The conversion source is described by the task model's project feature catalogue, and
      // conversion starts out marked as not completed.
      m_ConvertModelOptions.SourceFormat = m_TaskDefinition.Model.Project.FeatureCatalogue.Standard;
      m_ConvertModelOptions.SourceVersion = m_TaskDefinition.Model.Project.FeatureCatalogue.Version;
      m_ConvertModelOptions.SourceFeatureCatalogue =
        m_TaskDefinition.Model.Project.FeatureCatalogue;
      m_ConvertModelOptions.ConversionCompleted = false;
      m_ConvertModelOptions.Model = m_SaveFileOptions.Model;

      // The CRS step targets the CRS that was deserialized into the save options.
      m_SetCrsOptions.ToCrs = m_SaveFileOptions.ToCrs;
    }

    /// <summary>
    /// Resets each set of options, fills them from the serializer, then finds the adapter by the
    /// deserialized Format name. The adapter is null if none matches or if it is not an
    /// ImExNovapointFormatAdapterBase. Conversion uses the same adapter.
    /// </summary>
    private void InitializeOptionsFromSerializer() {
      m_SaveFileOptions.Reset();
      m_ConvertModelOptions.Reset();
      m_FeatureQueryOptions.Reset();
      m_SegmentationQueryOptions.Reset();
      m_ExternalDeliveryOptions.Reset();

      Deserialize();
      var fileHandlingPolicies = new FileHandlingPolicies(Cyvovo.Core.ServiceManager.Instance);
      FileHandlingToolkit fileToolkit = fileHandlingPolicies.FileToolkit;
      m_SaveFileOptions.SelectedAdapter =
        fileToolkit.AdapterManager.FindAdapterWithSupportedFormatName(m_SaveFileOptions.Format) as ImExNovapointFormatAdapterBase;
      m_ConvertModelOptions.Adapter = m_SaveFileOptions.SelectedAdapter;
    }

    private void Deserialize() {
      ExportSerializeDeserializeToolkit.DeserializeFilename(m_TaskSerializer, m_SaveFileOptions);
      ExportSerializeDeserializeToolkit.DeserializeConversionfileNames(m_TaskSerializer, m_ConvertModelOptions);
      DeserializeSelection(m_TaskSerializer, m_FeatureQueryOptions);
      // Unlike the selection query, the segmentation query is applied without a null check.
      m_TaskSerializer.SegmentationQuery.ApplyQueryToFeatureQueryToolOptions(m_SegmentationQueryOptions, m_TaskDefinition.Model, m_TaskDefinition);
      ExportSerializeDeserializeToolkit.DeserializeAdapterOptions(m_TaskSerializer, m_SaveFileOptions);
      // The format is deserialized into both the conversion and the save options.
      ExportSerializeDeserializeToolkit.DeserializeFormat(m_TaskSerializer, m_ConvertModelOptions);
      ExportSerializeDeserializeToolkit.DeserializeFormat(m_TaskSerializer, m_SaveFileOptions);
      ExportSerializeDeserializeToolkit.DeserializeCrsOptions(m_TaskSerializer, m_SaveFileOptions);

      ExportSerializeDeserializeToolkit.DeserializeConnectedProject(m_TaskSerializer, m_ExternalDeliveryOptions);
      ExportSerializeDeserializeToolkit.DeserializeConnectedObjects(m_TaskSerializer, m_ExternalDeliveryOptions);
      ExportSerializeDeserializeToolkit.DeserializeConnectedServiceProvider(m_TaskSerializer, m_ExternalDeliveryOptions);
      ExportSerializeDeserializeToolkit.DeserializeConnectedRepositoryId(m_TaskSerializer, m_ExternalDeliveryOptions);
      ExportSerializeDeserializeToolkit.DeserializeConnectedSelectionIdPathList(m_TaskSerializer, m_ExternalDeliveryOptions);
      ExportSerializeDeserializeToolkit.DeserializeDoExportToConnection(m_TaskSerializer, m_ExternalDeliveryOptions);

      ExportSerializeDeserializeToolkit.DeserializeDoExportAsStakeout(m_TaskSerializer, m_SaveFileOptions);
      ExportSerializeDeserializeToolkit.DeserializeUnitOptions(m_TaskSerializer, m_SaveFileOptions);
    }

    /// <summary>
    /// If the serializer, the options or the selection query is null, nothing is applied and
    /// queryOptions keeps its reset values.
    /// </summary>
    private void DeserializeSelection(ExportProcessTaskSerializer serializer, FeatureQueryToolOptions queryOptions) {
      if (serializer == null || queryOptions == null)
        return;

      if (serializer.SelectionQuery == null)
        return;

      serializer.SelectionQuery.ApplyQueryToFeatureQueryToolOptions(queryOptions, m_TaskDefinition.Model, m_TaskDefinition);
    }

    /// <summary>
    /// Stops early when the selection is empty, when the conversion-rule check fails, or when the
    /// CRS transformation does not complete.
    /// </summary>
    private void RunExportTask(IUserLog userLog) {
      m_Log.Info("Run Export as Batch started");
      // Builds the save options' CurrentQuery from the deserialized feature query; the emptiness
      // check that follows depends on it.
      SaveFileHelper.DoHandleSelection(ref m_SaveFileOptions, m_FeatureQueryOptions);

      if (SaveFileHelper.IsSelectionEmpty(m_SaveFileOptions.CurrentQuery)) {
        m_Log.Info("Empty selection,  batch run cannot complete");
        return;
      }

      // Check if rules should be used or not.
      if (!ConvertHelper.DoesHaveConversionRules(m_SaveFileOptions, m_ConvertModelOptions)) {
        return;
      }

      if (SaveFileHelper.HasClippingFeatures(m_FeatureQueryOptions, m_SaveFileOptions))
        SaveFileHelper.DoClippingFeatures(ref m_SaveFileOptions, m_FeatureQueryOptions, m_ConvertModelOptions);

      // Do Transformsation. If not need to convert file, then export the file
      if (ConvertHelper.DoConversion(m_SaveFileOptions, m_ConvertModelOptions)) {
        ConvertHelper.PrepareOptionsForConvert(m_SaveFileOptions, m_FeatureQueryOptions, m_SegmentationQueryOptions, ref m_ConvertModelOptions);

        // A failed conversion is reported only when conversion files were selected, naming the
        // model and the first file. The run then continues with the export.
        if (!ConvertHelper.DoConvertSuccessfully(ref m_SaveFileOptions, ref m_ConvertModelOptions)
            && m_ConvertModelOptions.SelectedConversionFiles.Count > 0) {
          userLog.ErrorFormat(Properties.Resources.NoFeaturesConvertedForExport, m_ConvertModelOptions.Model, m_ConvertModelOptions.SelectedConversionFiles[0]);
        }
      }

      SaveFileHelper.DoHandleCrsChanged(ref m_SaveFileOptions, ref m_SetCrsOptions);

      bool transformWasCompleted = CrsTransformationHelper.DoTransformSuccessfully(m_ConvertModelOptions, m_SetCrsOptions, ref m_SaveFileOptions);
      if (!transformWasCompleted)
        return;
      SetTransformationOptionsForConfirm();

      QuadriModel currentModel = m_SaveFileOptions.Model;
      bool success = false;
      // Connected export writes to the controller's local path. Otherwise the file goes to
      // SaveFileName[0], and the run returns after a successful write.
      if (NeedPrepareExternalConnection(m_SaveFileOptions.SaveFileName[0])) {
        // An empty or null result keeps the current path.
        string newFileName = SaveFileHelper.ExchangeExtensionIfZip(m_OutputFile);
        if (!string.IsNullOrEmpty(newFileName)) {
          m_OutputFile = newFileName;
        }
        success = SaveFileHelper.DoCreateOutputFile(m_OutputFile, m_SaveFileOptions, m_SetCrsOptions, m_ConvertModelOptions);
        // The model is cleaned up in this branch whether or not the write succeeded.
        m_SaveFileOptions.CleanupModel();
      } else {
        success = SaveFileHelper.DoCreateOutputFile(m_SaveFileOptions.SaveFileName[0], m_SaveFileOptions, m_SetCrsOptions, m_ConvertModelOptions);
        if (success) {
          if (!m_TaskDefinition.ReadOnly) {
            m_TaskDefinition.LastExecution.Time = DateTime.Now;
            ExportSerializeDeserializeToolkit.SerializeFilename(m_TaskSerializer, m_SaveFileOptions);
          }

          userLog.Info(Properties.Resources.RunTaskAsBatchCompleted);
          m_SaveFileOptions.CleanupModel();
          return;
        }
      }
      // Only a successful connected export gets past this point, because the non-connected success
      // case has already returned.
      if (!success)
        return;
      AnalyticsHelper.InitiateExportFormatReport(m_SaveFileOptions.Format);
      if (m_ExternalDeliveryOptions != null && m_ExternalDeliveryOptions.DoExportToConnection) {
        // Blocks the calling thread until the upload finishes; a failing upload surfaces here as
        // an AggregateException from Result.
        var uploadedFileInfo = Task.Run(m_ConnectAccessController.UploadFileAsBatch).Result;
        bool uploadSuccess = uploadedFileInfo.UploadedSuccessfully;
        if (uploadSuccess) {
          if (!m_TaskDefinition.ReadOnly) {
            // The uploaded file name replaces the local name before serializing, so the task
            // records the name used by the connection.
            m_SaveFileOptions.SaveFileName[0] = uploadedFileInfo.Filename;
            m_TaskDefinition.LastExecution.Time = DateTime.Now;
            ExportSerializeDeserializeToolkit.SerializeFilename(m_TaskSerializer, m_SaveFileOptions);
          }
          userLog.Info(Properties.Resources.RunTaskAsBatchCompleted);
        }

        // The connector report is sent whether or not the upload succeeded.
        AnalyticsHelper.InitiateExportConnectorReport(m_ExternalDeliveryOptions.ConnectedServiceProvider, m_SaveFileOptions.Format);

        CleanupConnectedTempFiles();
      }
    }

    /// <summary>
    /// If the CRS transformation completed, the save options handle the confirmation. Otherwise,
    /// when the model and the export model both have a CRS and the two differ, ToCrs becomes the
    /// export model's CRS. If either model is null, ToCrs is left unchanged.
    /// </summary>
    private void SetTransformationOptionsForConfirm() {
      if (m_SetCrsOptions.TransformationCompleted) {
        m_SaveFileOptions.SetTransformationOptionsForConfirm();
        return;
      }
      var modelCrs = m_SaveFileOptions.Model?.Project.CRS;
      var exportModelCrs = m_SaveFileOptions.ExportModel?.Project.CRS;

      if ((modelCrs != null) && (exportModelCrs != null) && !modelCrs.IsEqual(exportModelCrs))
        m_SaveFileOptions.ToCrs = exportModelCrs;
    }

    /// <summary>
    /// Besides answering the question, this creates the connect controller and sets m_OutputFile,
    /// so it must run before the output file is written.
    /// </summary>
    private bool NeedPrepareExternalConnection(string selectedFileName) {
      if (m_ExternalDeliveryOptions != null && m_ExternalDeliveryOptions.DoExportToConnection) {
        m_ConnectAccessController = ExternalConnectionHelper.GetConnectAccessController(m_SaveFileOptions.SelectedAdapter.Filter, m_ExternalDeliveryOptions, selectedFileName);
        m_OutputFile = m_ConnectAccessController.GetSelectedFullPathOutputFileFromOptions();
        return true;
      }
      return false;
    }

    /// <summary>
    /// Deletes the shared export base directory only when a service provider name is set and the
    /// directory exists.
    /// </summary>
    private void CleanupConnectedTempFiles() {
      if (string.IsNullOrEmpty(m_ExternalDeliveryOptions.ConnectedServiceProvider))
        return;
      var exportPath = ConnectAccessController.GetExportPathBase();
      if (System.IO.Directory.Exists(exportPath)) {
        ZippedFileUtilities.RemoveDirectory(exportPath);
      }
    }

    #region ITaskPerformer Members

    /// <summary>
    /// Always null, even while PerformTask is running.
    /// </summary>
    public QuadriTaskDefinition TaskBeingPerformed {
      get {
        return null;
      }
    }

    public TaskPerformerVerb Verb {
      get {
        return TaskPerformerVerb.Export;
      }
    }

    public TaskTypeDefinition Definition {
      get {
        // Forwarded from the serializer, just like Tag, which CanPerformTask matches against.
        return m_TaskSerializer.Definition;
      }
    }

    public string Tag {
      get {
        return m_TaskSerializer.Tag;
      }
    }
    #endregion
  }
}
