/*
 * Exports the current model to a DWG file, with an optional preview and an optional upload to a
 * connected file service. The data comes either from a selected plan-view task or from the active
 * graphical window. ValidateSelection records that source in m_ExportFrom, and ExportFile then
 * writes the drawing to m_outputDwg. A preview exports to a temporary path and shows it in a CAD
 * window. A later confirm copies that file to the chosen destination instead of exporting again.
 * ConfirmAsync finishes by copying every option back into the task serializer so the task can be
 * re-run; InitializeOptions reverses that copy.
 */
using DevExpress.Utils;
using DevExpress.Utils.Frames;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.PresentAs.ResourceFiles;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.UI.ODA;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Beldalio.Core.PresentAs;

namespace Cyvovo.Novapoint.Core.PresentAs
{
  #region DWGTool
  /// <summary>
  /// Coordinates four sub-tools, which are created in SetupSubTools and read throughout. It keeps
  /// preview and re-export state in fields that Enter, Exit, InitializeOptions and the preview
  /// window's Closed handler set and clear.
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506: Avoid excessive class coupling", Justification =
    "Agreed.")]
  public class DwgTool : TaskPerformerComprehensiveTool
  {
    /// <summary>
    /// True while ConfirmAsync is running; CanPreview and CanConfirm then return false, so neither
    /// action can start until the confirm finishes.
    /// </summary>
    private bool IsAsyncConfirmInAction { get; set; }

    /// <summary>
    /// The DWG task performer is registered with the global registry whenever an instance is built,
    /// so DWG tasks can be executed.
    /// </summary>
    public DwgTool()
      : base(new PresentAsDwgToolOptions())
    {
      var taskPerformer = new PresentAsDwgTaskPerformer(new PresentAsDwgTaskSerializer());
      Novapoint.TaskPerformerRegistry.Register(taskPerformer);
    }

    /// <summary>
    /// Activation only needs an open model; whether there is anything to export is checked later,
    /// by CanPreview and CanConfirm.
    /// </summary>
    public override bool CanActivate(ToolActivationArgs args)
    {
      return Helper.GetCurrentModel() != null;
    }

    public override bool IsAsyncEnabled
    {
      get
      {
        return true;
      }
    }

    protected override TaskSerializerBase CreateTaskSerializer()
    {
      return new PresentAsDwgTaskSerializer();
    }

    /// <summary>
    /// Filter passed to the connection-service export options; the local save dialog builds its own
    /// filter with a DXF entry.
    /// </summary>
    private static readonly string dwgFilter = "(DWG file|*.dwg)";
    /// <summary>
    /// Identify the Verb this Tool will initiate.
    /// </summary>
    public override TaskPerformerVerb Verb
    {
      get
      {
        return TaskPerformerVerb.Output;
      }
    }

    #region Dialog's Options
    /// <summary>
    /// Holds the export options: colours, naming, units, sampling and the save file name.
    /// </summary>
    private PublicDwgOptionsTool m_publicOptionsTool;
    /// <summary>
    /// Holds the selected plan-view task ID, where 0 means no task, and the section index.
    /// </summary>
    private SelectPlanViewOptionsTool m_selPlanViewTool;
    /// <summary>
    /// Supplies the boundary selection query used to limit what is exported.
    /// </summary>
    private FeatureQueryTool m_boudaryTool;
    #endregion

    /// <summary>
    /// Path the exporter writes to. It is a temporary file during preview, the chosen save path for
    /// a local save, or the service's local output name for an upload.
    /// </summary>
    private string m_outputDwg;
    private ExternalDeliveryTool m_ExternalDeliveryTool = null;
    /// <summary>
    /// Created in DoCreateOutputFileName on the connection path and used afterwards by ConfirmAsync
    /// to upload the file, so it is only valid once that method has returned true.
    /// </summary>
    private ConnectAccessController m_ConnectAccessController = null;
    private UiWindowBase m_PreviewWindow;
    /// <summary>
    /// Set by ValidateSelection and read by ExportFile, so ValidateSelection must run first on
    /// every export.
    /// </summary>
    private ExportFrom m_ExportFrom;
    /// <summary>
    /// Set by Enter and cleared by Exit; InitializeOptions reads it to tell a restore from a stored
    /// task apart from a normal session.
    /// </summary>
    private bool m_IsInitialized;
    /// <summary>
    /// True when options were restored from a serializer while the tool was not entered. It then
    /// picks the reselect-or-reuse upload path in DoCreateOutputFileName.
    /// </summary>
    private bool m_IsReImport;
    /// <summary>
    /// True from ShowPreview until the preview window closes. While it is set, a confirm reuses the
    /// preview file rather than exporting again.
    /// </summary>
    private bool m_IsPreviewing;
    /// <summary>
    /// Connector state captured at re-import, so IsConnectorChanged can tell whether the user
    /// switched service provider afterwards.
    /// </summary>
    private bool m_PrevExportToConnector;
    private string m_PrevExConnectorUsed = string.Empty;

    /// <summary>
    /// Preview needs no running confirm, no open preview, and either a selected task or a valid
    /// active window; the task ID is tested first, so the window lookup only runs when no task is
    /// chosen.
    /// </summary>
    public bool CanPreview()
    {
      if (IsAsyncConfirmInAction)
      {
        return false;
      }

      if (m_IsPreviewing)
      {
        return false;
      }

      if (m_selPlanViewTool.Options.TaskTypeID != 0)
      {
        return true;
      }

      GraphicalWindow activeWnd;

      if (!CreateFileHelper.HasValidActiveWindow(out activeWnd))
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Allow Confirming when a valid window is activated.
    /// </summary>
    /// <returns><c>True</c> if the tool can confirm, <c>false</c> otherwise.</returns>
    protected override bool CanConfirm()
    {
      if (!base.CanConfirm())
      {
        return false;
      }

      if (IsAsyncConfirmInAction)
      {
        return false;
      }

      // An existing preview file can be saved as it is, so no selection check is needed.
      if (m_IsPreviewing)
      {
        return true;
      }

      //Get valid selection(Task or windows)
      if (m_selPlanViewTool.Options.TaskTypeID != 0)
      {
        return true;
      }

      GraphicalWindow activeWnd;
      if (CreateFileHelper.HasValidActiveWindow(out activeWnd))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// The order of the four sub-tools in the list is the order in which they are registered with
    /// the base class.
    /// </summary>
    protected override void SetupSubTools(IList<ToolBase> subTools)
    {
      m_selPlanViewTool = new SelectPlanViewOptionsTool();
      // The options tool gets the plan-view options object, so it sees the current task selection.
      m_publicOptionsTool = new PublicDwgOptionsTool(m_selPlanViewTool.Options);
      m_boudaryTool = new FeatureQueryTool("BoundarySelector");
      m_ExternalDeliveryTool = new ExternalDeliveryTool();
      subTools.Add(m_selPlanViewTool);
      subTools.Add(m_publicOptionsTool);
      subTools.Add(m_boudaryTool);
      subTools.Add(m_ExternalDeliveryTool);
    }

    /// <summary>
    /// Copies stored task settings onto the live options. Integer fields are cast back to enums,
    /// and field codes and attribute formats are rebuilt from XML. ConfirmAsync writes the same
    /// fields in the opposite direction.
    /// </summary>
    public static void InitializeOptions(PresentAsDwgTaskSerializer ts, PresentAsDwgOptions opts, QuadriModel model)
    {
      opts.DrawIn3D = ts.DrawIn3D;
      opts.UseGlobalColor = ts.UseGlobalColor;
      opts.GlobalColor = ts.Color;
      opts.UseByLayerColor = ts.UseByLayerColor;
      opts.PrefixOption = (PrefixOptionEnum)ts.PrefixOption;
      opts.UseGeometryTypeAsSuffix = ts.UseGeoTypeAsSurfix;
      opts.NameSchema = ts.NameSchema;
      opts.Unit = (LinearUnits)ts.Unit;      
      opts.MeasurementName = ts.MeasurementName;
      // Restoring field codes needs the model, which is presumably used to resolve the stored
      // codes against it.
      opts.RestoreFieldCodeFromXml(model, ts.FielCode);
      opts.RestoreAttributeFormatFromXml(ts.AttributeCodes);
      opts.DoesNotExportUnClassifiedObject = ts.DoesnotExportUnclassifiedObj;
      SamplingParameter sampling = opts.Sampling;
      sampling.Step = ts.Step;
      sampling.Tessellation = ts.Tessellation;
      sampling.NumSeg = ts.NumSeg;
    }

    /// <summary>
    /// A serializer of any other type is ignored and leaves the current options unchanged.
    /// </summary>
    protected override void InitializeOptions(TaskSerializerBase taskSerializer)
    {
      var ts = taskSerializer as PresentAsDwgTaskSerializer;
      if (ts == null)
      {
        return;
      }
      m_selPlanViewTool.Options.TaskTypeID = ts.PlanViewTaskID;
      // SectionIndex is stored unsigned and cast to int here; ConfirmAsync casts it back.
      m_selPlanViewTool.Options.CurSecIndex = (int)ts.SectionIndex;

      PresentAsDwgOptions opts = m_publicOptionsTool.Options.Options;
      InitializeOptions(ts, opts, Helper.EnsureCurrentModel());
      m_outputDwg = ts.OutputDwgFile;
      m_publicOptionsTool.Options.SaveFileName = ts.OutputDwgFile;
      // Connection settings are only restored when the delivery tool exists and has options.
      if (null != m_ExternalDeliveryTool?.Options)
      {

        m_ExternalDeliveryTool.Options.ConnectedServiceProvider = ts.ConnectedServiceProvider;
        m_ExternalDeliveryTool.Options.ConnectedProject = ts.ConnectedProject;
        m_ExternalDeliveryTool.Options.ConnectedRepositoryId = ts.ConnectedRepositoryId;

        // Stored connected objects and ID paths are serialized strings that the toolkit expands
        // into these lists.
        List<string> tempConnectedObject = new List<string>();
        ExportSerializeDeserializeToolkit.DeserializeConnectedObjects(ts.ConnectedObjectPath, ref tempConnectedObject);
        m_ExternalDeliveryTool.Options.ConnectedObjects = tempConnectedObject;

        List<string> tempConnectedObjectIdPath = new List<string>();
        ExportSerializeDeserializeToolkit.DeserializeSelectedObjectIdList(ts.ConnectedObjectIdPath, ref tempConnectedObjectIdPath);
        m_ExternalDeliveryTool.Options.ConnectedSelectionIdPathList = tempConnectedObjectIdPath;

        m_ExternalDeliveryTool.Options.DoExportToConnection = ts.DoExportToConnection;

        // Restoring while the tool has not been entered counts as a re-import. Only then is the
        // connector checkbox shown and the previous connector remembered.
        m_IsReImport = !m_IsInitialized;
        m_ExternalDeliveryTool.Options.ShowConnectorUiCheckbox = m_IsReImport;
        if (m_IsReImport)
        {
          // An empty string records that no connector was used before.
          m_PrevExConnectorUsed = m_ExternalDeliveryTool.Options.DoExportToConnection ? m_ExternalDeliveryTool.Options.ConnectedServiceProvider : string.Empty;
          m_PrevExportToConnector = m_ExternalDeliveryTool.Options.DoExportToConnection;
        }

      }
      // Restores the boundary query against the current model and task definition.
      SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(ts.Boundary, m_boudaryTool.Options, Helper.EnsureCurrentModel(), Helper.CurrentTaskDefinition);
    }

    [ActionMethod("Preview", AllowedToRunMethodName = "CanPreview")]
    public void Preview()
    {
      GraphicalWindow presentedWnd = null;
      QuadriTaskDefinition taskDefinition = null;
      if (!ValidateSelection(out presentedWnd, out taskDefinition))
      {
        return;
      }

      // Path.GetTempFileName creates a temporary file; the ".dwg" suffix gives the exporter a
      // separate path with the right extension.
      m_outputDwg = Path.GetTempFileName() + ".dwg";

      if (ExportFile(presentedWnd, taskDefinition))
      {
        // Options are locked while the preview is open, because a later confirm saves this exact
        // file and any edits would not be reflected in it.
        EnableOptionTools(false);
        ShowPreview(m_outputDwg);
      }
    }

    /// <summary>
    /// Reuses the preview window if the window manager still holds it; otherwise it opens a new CAD
    /// window and hooks Closed so the preview state resets.
    /// </summary>
    private void ShowPreview(string dwgFileName)
    {
      m_IsPreviewing = true;
      if (!isExistingWindow(m_PreviewWindow))
      {
        GetWindowDefinition();
        m_PreviewWindow = OpenNewWindow(GetWindowDefinition());
        m_PreviewWindow.Closed += PreviewWindow_Closed;
      }

      // Only a CADWindow can load the file; any other window type just stays open.
      var cadWindow = m_PreviewWindow as CADWindow;
      if (cadWindow != null)
      {
        cadWindow.OpenFile(dwgFileName);
      }
    }

    /// <summary>
    /// Closing the preview unlocks the options, and the next confirm exports again.
    /// </summary>
    private void PreviewWindow_Closed(object sender, EventArgs e)
    {
      m_IsPreviewing = false;
      EnableOptionTools(true);
    }

    private void EnableOptionTools(bool enable)
    {
      m_publicOptionsTool.Options.Enabled = enable;
      m_selPlanViewTool.Options.Enabled = enable;
      m_boudaryTool.Enabled = enable;
      m_ExternalDeliveryTool.Options.Enabled = enable;
    }

    /// <summary>
    /// Looks the definition up by the CADWindow type name and throws if the CAD view is not
    /// registered.
    /// </summary>
    private UiWindowDefinition GetWindowDefinition()
    {
      var winDefClass = typeof(CADWindow).ToString();
      var winDef = ApplicationBase.Instance.UI.WindowManager.FindWindowDefinitionByType(winDefClass);
      if (winDef == null)
      {
        throw new InvalidOperationException("Window definition for CADView not found (" + winDefClass + ")");
      }
      return winDef;
    }

    /// <summary>
    /// A window the user has closed is dropped from the window manager's list, so a stale reference
    /// counts as not existing.
    /// </summary>
    private bool isExistingWindow(UiWindowBase window)
    {
      if (window == null)
      {
        return false;
      }
      return ApplicationBase.Instance.UI.WindowManager.Windows.Contains(window);
    }

    /// <summary>
    /// The preview window gets a query over the project's complete feature set and uses the DWG
    /// preview title resource.
    /// </summary>
    private UiWindowBase OpenNewWindow(UiWindowDefinition windef)
    {
      QuadriFeatureQuery query = QuadriFeatureQuery.CreateInstanceQuery(Helper.EnsureCurrentModel().Project.GetCompleteFeatureSet());
      return NovapointCreator.Instance.OpenNewWindow(windef,
                                                     new[] { new SourceDisplayDataPair(new QueryObjectSetPair(query)) },
                                                     Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.DWGPreview, "");

    }

    /// <summary>
    /// Writes the file through DoCreateOutputFile, uploads it if connection export is on, then
    /// stores all settings in the task serializer. The in-action flag is cleared on every return
    /// path except the one where the serializer is not a DWG serializer.
    /// </summary>
    [ActionMethod("ConfirmAsync", AllowedToRunMethodName = "CanConfirm")]
    protected override async Task<bool> ConfirmAsync()
    {
      PresentAsDwgOptions options = m_publicOptionsTool.Options.Options;
      IsAsyncConfirmInAction = true;
      // Falls back to the task name when no save file name is set yet.
      SetSuggestedFilename();
      if (await DoCreateOutputFile())
      {
        bool succeeded = true;
        if (null != m_ExternalDeliveryTool?.Options && m_ExternalDeliveryTool.Options.DoExportToConnection)
        {
          // Uploads the file through the controller that DoCreateOutputFileName prepared. On
          // success the save name becomes the name reported by the service.
          var uploadedFileInfo = await m_ConnectAccessController.UploadFile();
          succeeded = uploadedFileInfo.UploadedSuccessfully;
          if (succeeded)
          {
            m_publicOptionsTool.Options.SaveFileName = uploadedFileInfo.Filename;
          }
        }

        if (!succeeded)
        {
          IsAsyncConfirmInAction = false;
          MessageBox.Show(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.SaveDWGError);
          return false;
        }

        // Ensures task execution before the task serializer is read and filled.
        Helper.EnsureTaskExecution(true);
        var ts = Helper.TaskSerializer as PresentAsDwgTaskSerializer;
        if (ts == null)
        {
          return false;
        }

        ts.DrawIn3D = options.DrawIn3D;
        ts.UseGlobalColor = options.UseGlobalColor;
        ts.Color = options.GlobalColor;
        ts.UseByLayerColor = options.UseByLayerColor;
        ts.PrefixOption = (int)options.PrefixOption;
        ts.UseGeoTypeAsSurfix = options.UseGeometryTypeAsSuffix;
        ts.NameSchema = options.NameSchema;
        ts.PlanViewTaskID = m_selPlanViewTool.Options.TaskTypeID;
        ts.FielCode = options.FieldCodeToXml();
        ts.AttributeCodes = options.AttributeFormatToXml();
        ts.NumSeg = options.Sampling.NumSeg;
        ts.Step = options.Sampling.Step;
        ts.Tessellation = options.Sampling.Tessellation;
        ts.SectionIndex = (uint)m_selPlanViewTool.Options.CurSecIndex;
        ts.Boundary = m_boudaryTool.Options.SelectionQuery;
        ts.Unit = (int)options.Unit;
        ts.MeasurementName = options.MeasurementName;
        ts.DoesnotExportUnclassifiedObj = options.DoesNotExportUnClassifiedObject;
        // An upload stores the service-side file name and the connection details. A local save
        // stores the local path and turns connection export off, while leaving any earlier
        // connection fields in place.
        if (m_ExternalDeliveryTool?.Options != null && m_ExternalDeliveryTool.Options.DoExportToConnection)
        {
          ts.OutputDwgFile = m_publicOptionsTool.Options.SaveFileName;
          ts.DoExportToConnection = true;
          ts.ConnectedServiceProvider = m_ExternalDeliveryTool.Options.ConnectedServiceProvider;
          ts.ConnectedRepositoryId = m_ExternalDeliveryTool.Options.ConnectedRepositoryId;
          ts.ConnectedProject = m_ExternalDeliveryTool.Options.ConnectedProject;

          // The connected object lists are flattened into strings that InitializeOptions can
          // expand again.
          string tempConnectedObjectPath = string.Empty;
          ExportSerializeDeserializeToolkit.SerializeConnectedObjects(ref tempConnectedObjectPath, m_ExternalDeliveryTool.Options.ConnectedObjects);
          ts.ConnectedObjectPath = tempConnectedObjectPath;

          string tempConnectedObjectIdPath = string.Empty;
          ExportSerializeDeserializeToolkit.SerializeConnectedIdObjects(ref tempConnectedObjectIdPath, m_ExternalDeliveryTool.Options.ConnectedSelectionIdPathList);
          ts.ConnectedObjectIdPath = tempConnectedObjectIdPath;

        }
        else
        {
          ts.OutputDwgFile = m_outputDwg;
          ts.DoExportToConnection = false;
        }
      }
      else
      {
        IsAsyncConfirmInAction = false;
        return false;
      }

      IsAsyncConfirmInAction = false;
      return true;
    }

    /// <summary>
    /// With a preview open, it asks for a destination and copies the preview file there,
    /// overwriting any existing file. Otherwise it validates the selection, asks for a destination
    /// and then exports.
    /// </summary>
    private async Task<bool> DoCreateOutputFile()
    {
      if (m_IsPreviewing)
      {
        // DoCreateOutputFileName overwrites m_outputDwg, so the preview path is saved here first.
        string tempFile = m_outputDwg;
        if (await DoCreateOutputFileName())
        {
          File.Copy(tempFile, m_outputDwg, true);
          return true;
        }
        else
        {
          return false;
        }

      }

      GraphicalWindow presentedWnd = null;
      QuadriTaskDefinition taskDefinition = null;
      if (!ValidateSelection(out presentedWnd, out taskDefinition))
      {
        return false;
      }

      if (!await DoCreateOutputFileName())
      {
        return false;
      }

      return ExportFile(presentedWnd, taskDefinition);
    }

    /// <summary>
    /// A selected plan-view task wins over the active window. A deleted task, a missing model or
    /// definition, or no source at all returns false; the deleted-task and no-source cases also log
    /// an error.
    /// </summary>
    private bool ValidateSelection(out GraphicalWindow presentedWnd,
                                  out QuadriTaskDefinition taskDefinition)
    {
      presentedWnd = null;
      taskDefinition = null;
      if (CreateFileHelper.HasValidTaskSelected(m_selPlanViewTool.Options.TaskTypeID))
      {
        m_ExportFrom = ExportFrom.Task;

        var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;

        if (model == null)
        {
          return false;
        }

        // The task ID comes from the plan-view sub-tool; an ID not found in the task index returns
        // false.
        taskDefinition = model.TaskTree.TaskIndex.FindTaskDefinition(m_selPlanViewTool.Options.TaskTypeID);
        if (taskDefinition == null)
        {
          return false;
        }

        if (taskDefinition.IsDeleted)
        {
          UserLogManager.GetLogger("PresentAsDWG").Error(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.TaskDeleted);
          return false;
        }
      }
      else if (CreateFileHelper.HasValidActiveWindow(out presentedWnd))
      {
        m_ExportFrom = ExportFrom.ActiveWindow;
      }
      else
      {
        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.NoSelectionNorWindow);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Dispatches on m_ExportFrom; any other value leaves done false. A task export may build a
    /// temporary drawing-rule file, which is deleted after use.
    /// </summary>
    private bool ExportFile(GraphicalWindow presentedWnd,
                            QuadriTaskDefinition taskDefinition)
    {
      bool done = false;
      switch (m_ExportFrom)
      {
        case ExportFrom.ActiveWindow:
          done = DoCreateFileFromActiveWindow(presentedWnd);
          break;
        case ExportFrom.Task:
          PresentationTaskSerializerBase serializer = null;
          bool isTemp = false;
          string path = "";
          // The bool that GetTaskParameters returns is not checked; the serializer and path go
          // straight to the helper.
          GetTaskParameters(taskDefinition,
                            out serializer,
                            out path,
                            out isTemp);
          done = DoCreateFileFromSelectedTask(taskDefinition, serializer, path);
          if (isTemp)
          {
            File.Delete(path);
          }
          break;
        default:
          break;
      }
      return done;
    }

    /// <summary>
    /// Exports the active window using the current options and boundary, writing to m_outputDwg.
    /// </summary>
    private bool DoCreateFileFromActiveWindow(GraphicalWindow activeWnd)
    {
      PresentAsDwgOptions options = m_publicOptionsTool.Options.Options;
      return CreateFileHelper.DoCreateFileFromActiveWindow(activeWnd,
                                                           options,
                                                           m_boudaryTool.Options,
                                                           m_outputDwg);
    }

    /// <summary>
    /// Exports the task through its serializer and drawing-rule file, using the current options and
    /// boundary.
    /// </summary>
    private bool DoCreateFileFromSelectedTask(QuadriTaskDefinition taskDefinition,
                                              PresentationTaskSerializerBase taskSerializer,
                                              string drawingRulePath)
    {
      PresentAsDwgOptions pluginOptions = m_publicOptionsTool.Options.Options;
      return CreateFileHelper.DoCreateFileFromSelectedTask(taskDefinition,
                                                           taskSerializer,
                                                           drawingRulePath,
                                                           pluginOptions,
                                                           m_boudaryTool.Options,
                                                           m_outputDwg);
    }

    /// <summary>
    /// Chooses where the file goes. On the connection path it sets up the access controller and
    /// copies the chosen location back into the delivery options; otherwise it shows a local save
    /// dialog. A cancel in either returns false.
    /// </summary>
    private async Task<bool> DoCreateOutputFileName()
    {
      var options = m_publicOptionsTool.Options;
      string suggestedFilename = options?.SaveFileName;

      if (null != m_ExternalDeliveryTool?.Options && m_ExternalDeliveryTool.Options.DoExportToConnection)
      {
        ConnectAccessControllerOptions exportOptions = ConnectOptionsHelper.SetAccessControllerExportOptions(
          dwgFilter, m_ExternalDeliveryTool.Options,
          suggestedFilename);

        // The provider's client must support file access; if it does not, the failure is logged
        // and no controller is created.
        if (!(ApplicationBase.DataManager.GetConnectionServiceClient(m_ExternalDeliveryTool.Options.ConnectedServiceProvider) is IFileConnectionServiceClient fileConnection))
        {
          ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(
            Properties.Resources.UnableToGetConnection, m_ExternalDeliveryTool.Options.ConnectedServiceProvider);
          return false;
        }

        m_ConnectAccessController = new ConnectAccessController(fileConnection, exportOptions);
        string pathSelectedInUi;
        // On a re-import with the same connector, the stored location can be reused or reselected;
        // any other case always prompts for a location.
        if (m_IsReImport && !m_ExternalDeliveryTool.Options.IsConnectorChanged(m_PrevExConnectorUsed))
        {
          pathSelectedInUi = (await m_ConnectAccessController.GetOrReselectFileAndLocation(m_ExternalDeliveryTool.Options.ShowConnectorUiAtReExport));
        }
        else
        {
          pathSelectedInUi = (await m_ConnectAccessController.SelectFileAndLocation());
        }

        if (string.IsNullOrEmpty(pathSelectedInUi))
        {
          return false;
        }

        // The controller's selection is written back so ConfirmAsync can serialize it with the
        // task.
        m_ExternalDeliveryTool.Options.ConnectedProject = m_ConnectAccessController.GetFirstPathListFirstName();
        m_ExternalDeliveryTool.Options.ConnectedObjects = m_ConnectAccessController.GetObjectPathListFromSecond();
        m_ExternalDeliveryTool.Options.ConnectedSelectionIdPathList = m_ConnectAccessController.GetIdPathList();
        m_ExternalDeliveryTool.Options.ConnectedServiceProvider = m_ConnectAccessController.GetServiceProvider();
        m_ExternalDeliveryTool.Options.ConnectedRepositoryId = m_ConnectAccessController.GetSelectedRepositoryId();
        // The export writes to the controller's local output name; the path chosen in the UI
        // becomes the save name shown to the user.
        m_outputDwg = exportOptions.OutPutFileName;
        options.SaveFileName = pathSelectedInUi;
        return true;
      }

      // The dialog starts at the suggested name, and whichever path the user picks becomes both
      // the export target and the save name.
      var fileDialog = CreateSaveFileDialog(suggestedFilename);
      if (fileDialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
      {
        m_outputDwg = fileDialog.FileName;
        options.SaveFileName = fileDialog.FileName;
        return true;
      }

      return false;
    }

    private void SetSuggestedFilename()
    {
      if (string.IsNullOrEmpty(m_publicOptionsTool.Options.SaveFileName))
      {
        m_publicOptionsTool.Options.SaveFileName = Helper.TaskName;
      }
    }

    /// <summary>
    /// Builds the task's serializer and drawing-rule path; isTemp tells the caller to delete that
    /// path afterwards. It returns true only when the serializer has a source selection and the
    /// path is not blank.
    /// </summary>
    private bool GetTaskParameters(QuadriTaskDefinition taskDefinition,
                                   out PresentationTaskSerializerBase taskSerializer,
                                   out string drawingRulePath,
                                   out bool isTemp)
    {
      taskSerializer = null;
      drawingRulePath = "";
      isTemp = false;
      QuadriSelection selection = null;
      taskSerializer = TaskUtils.CreateSerializer(taskDefinition, ref drawingRulePath, ref isTemp);
      if (taskSerializer != null)
      {
        selection = taskSerializer.SourceSelection;
      }
      return (selection != null && !string.IsNullOrWhiteSpace(drawingRulePath));
    }

    /// <summary>
    /// Succeeds only when the window manager's active window is a GraphicalWindow.
    /// </summary>
    private bool HasValidActiveWindow(out GraphicalWindow presentedWnd)
    {
      UiWindowBase activeWnd = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
      presentedWnd = activeWnd as GraphicalWindow;
      return (presentedWnd != null);
    }
    #region DWG

    /// <summary>
    /// Unlike the connection filter, the local dialog also offers DXF, with DWG as the default
    /// extension.
    /// </summary>
    private SaveFileDialog CreateSaveFileDialog(string suggestedFilename = "")
    {
      return new SaveFileDialog
      {
        DefaultExt = "dwg",
        Filter = "DWG file|*.dwg|DXF file|*.dxf",
        Title = Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.SaveAsDWG,
        FileName = suggestedFilename
      };
    }

    #region Override

    /// <summary>
    /// Binds the boundary tool to the current model and marks the tool as entered. Without a model
    /// it returns early, and m_IsInitialized stays false.
    /// </summary>
    protected override void Enter()
    {
      base.Enter();
      QuadriModel model = Helper.EnsureCurrentModel();
      if (model == null)
      {
        return;
      }
      m_boudaryTool.Options.CurrentModel = model;
      m_IsInitialized = true;
    }

    /// <summary>
    /// Closes any open preview before the base class exits, then clears the session and re-import
    /// flags so the next restore is judged again.
    /// </summary>
    protected override void Exit()
    {
      if (isExistingWindow(m_PreviewWindow))
      {
        m_PreviewWindow.Close();
      }
      base.Exit();
      m_IsInitialized = false;
      m_IsReImport = false;
    }
    #endregion
    #endregion
  }
  #endregion
}
