/*
 * Exports model features to a KML file by rendering them through a drawing rule, and can also
 * upload the result to a connected service through the external delivery subtool. Enter takes the
 * active 2D plan window when no plan view is stored, and InitializeOptions restores stored task
 * values instead. ConfirmAsync calls DoCreateOutputFile, which picks the destination and renders.
 * It then uploads if connection export is on and writes the outcome into the task serializer.
 * IsAsyncConfirmInAction is shared with CanConfirm and CanPreview, so both are blocked while a
 * confirm runs, and Preview shows the filtered features in a new 2D window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.Core.PresentAs.RibbonUI;
using Cyvovo.Core.Tools;
using Cyvovo.Core.IO;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;

using Cyvovo.Core.Actions;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Toolkits;

namespace Cyvovo.Novapoint.Core.PresentAs
{
  /// <summary>
  /// This class represent the present as KML tool.
  /// </summary>
  public class KMLTool : TaskPerformerComprehensiveTool
  {

    #region Fields
    /// <summary>
    /// Filter handed to ConnectOptionsHelper on the connection path; its form differs from
    /// kmlSaveFileFilter, which feeds the local save dialog.
    /// </summary>
    private static readonly string kmlFilter = "(KML file|*.kml)";
    private static readonly string kmlSaveFileFilter = "KML file|*.kml";
    /// <summary>
    /// Window found or opened by Enter, EnsureActiveWindow or Preview;
    /// GetDisplayFeatureQueryFromActiveWindow reads its data pairs.
    /// </summary>
    private UiWindowBase m_activeWnd;

    /// <summary>
    /// Null until SetupSubTools runs, hence the null-conditional checks on it; its Options carry
    /// the connection provider, project, object paths and export flag.
    /// </summary>
    private ExternalDeliveryTool m_ExternalDeliveryTool;
    /// <summary>
    /// Created anew on each connection-path DoCreateOutputFile, then used by ConfirmAsync for the
    /// upload, so that upload depends on the earlier call.
    /// </summary>
    private ConnectAccessController m_ConnectAccessController;

    /// <summary>
    /// Path the renderer writes to: the dialog's file name locally, or OutPutFileName from the
    /// access options on the connection path; also stored as OutputKmlFile for local exports.
    /// </summary>
    private string m_OutputFileName;
    #endregion    

    #region Constructors
    public KMLTool() : base(new KMLToolOptions()) 
    {
    }
    #endregion

    #region public overrides
    public override bool IsAsyncEnabled => true;
    public override string ModusText => KMLResources.KML_Tool_Active;
    #endregion
  

    #region protected overrides
    /// <summary>
    /// InitializeOptions, Confirm and ConfirmAsync cast the serializer to KMLTaskSerializer, which
    /// relies on this factory.
    /// </summary>
    protected override TaskSerializerBase CreateTaskSerializer()
    {
      return new KMLTaskSerializer();
    }

    /// <summary>
    /// Copies stored task values into the options between BeginUpdate and EndUpdate, so they are
    /// applied as one change.
    /// </summary>
    protected override void InitializeOptions(TaskSerializerBase taskSerializer)
    {
      QuadriModel t_model = Helper.EnsureCurrentModel();
      KMLTaskSerializer taskSer = (KMLTaskSerializer)taskSerializer;
      Options.BeginUpdate();


      // An empty name and the literal "Active view" written by Enter both mean no stored plan
      // window; blanking it lets Enter, which acts only on an empty name, pick the active window
      // again.
      if (taskSer.PlanView == "" || taskSer.PlanView == "Active view")
      {
        Options.HasStoredPlanWindowTask = false;
        taskSer.PlanView = "";
      }
      else
      {
        Options.HasStoredPlanWindowTask = true;
      }
      
      Options.SelectedPlanView = taskSer.PlanView;
      Options.SaveFileName = taskSer.OutputKmlFile;

      // The not-null test only checks that the subtool and its options exist, because the lifted
      // flag is null only then; stored connection settings are restored whatever the flag's value.
      if (m_ExternalDeliveryTool?.Options?.DoExportToConnection is not null)
      {
        m_ExternalDeliveryTool.Options.ConnectedServiceProvider = taskSer.ConnectedServiceProvider;
        m_ExternalDeliveryTool.Options.ConnectedProject = taskSer.ConnectedProject;

        List<string> pathList = new List<string>();
        // Expands the stored path string into a list; SerializeConnectedObjects in ConfirmAsync
        // produces that string.
        ExportSerializeDeserializeToolkit.DeserializeConnectedObjects(taskSer.ConnectedObjectPath, ref pathList);
        m_ExternalDeliveryTool.Options.ConnectedObjects = pathList;

        m_ExternalDeliveryTool.Options.DoExportToConnection = taskSer.DoExportToConnection;
      }

      Options.CurrentModel = t_model;
      Options.EndUpdate();
    }

    /// <summary>
    /// Synchronous confirm: renders straight to the file picked in a dialog, then records CRS and
    /// plan view; setting doConfirm to false cancels.
    /// </summary>
    protected override void Confirm(ref bool doConfirm)
    {
      QuadriModel t_model = Helper.EnsureCurrentModel();
      if (Options.SelectedPlanView == "")
      {
        System.Windows.Forms.MessageBox.Show(KMLResources.PleaseCreateAPlanViewToExport);
        doConfirm = false;
        return;
      }

      System.Windows.Forms.SaveFileDialog saveKMLWindow = new System.Windows.Forms.SaveFileDialog();
      saveKMLWindow.DefaultExt = "kml";
      saveKMLWindow.Filter = "KML file|*.kml";
      saveKMLWindow.Title = KMLResources.SaveAsKML;
      if (saveKMLWindow.ShowDialog(ApplicationBase.Instance.MainForm) == System.Windows.Forms.DialogResult.OK)
      {
        Helper.EnsureTaskExecution(true);
        KMLRenderTarget KMLTarget = new KMLRenderTarget();
        KMLTarget.FilePath = saveKMLWindow.FileName;

        RenderManager renderManager = new RenderManager();
        DrawingRuleTreeReadArgs reader = DrawingRuleToolkit.CreateDrawingRuleTreeReadArgs(DrawingRuleType.Render);
        reader.FactoryRegistry = renderManager.RenderFactoryRegistry;
        // Checked only after a target file is chosen, so a deleted rule file cancels after the
        // dialog rather than before it.
        if (!File.Exists(Options.XMLFileDrawingRulePath))
        {
          System.Windows.Forms.MessageBox.Show(KMLResources.DrawingRuleHaveBeenRemoved);
          doConfirm = false;
          return;
        }
        renderManager.DrawingRuleTree.ReadFromXML(Options.XMLFileDrawingRulePath, reader);
        // Rules must be read before BuildDrawing, and the drawing built before Render writes to
        // the target.
        renderManager.BuildDrawing(Options.PresentationTaskFeatures, true);
        renderManager.Render(KMLTarget);
      }
      else
      {
        System.Windows.Forms.MessageBox.Show(KMLResources.SaveKMLError);
        doConfirm = false;
        return;
      }

      KMLTaskSerializer taskSer = (KMLTaskSerializer)Helper.TaskSerializer;
      taskSer.CRS = t_model.Project.CRS;
      taskSer.PlanView = Options.SelectedPlanView;
    }


    /// <summary>
    /// Gated by CanConfirm, which returns false while IsAsyncConfirmInAction is set, so a second
    /// confirm cannot start during the awaits below.
    /// </summary>
    [ActionMethod("ConfirmAsync", AllowedToRunMethodName = "CanConfirm")]
    protected override async Task<bool> ConfirmAsync()
    {
      QuadriModel t_model;
      try
      {
        // Set first; each early return below clears it again so confirm and preview become
        // available.
        IsAsyncConfirmInAction = true;
        // An empty save name becomes the task name, which then serves as the dialog default or the
        // connection file suggestion.
        SetSuggestedFilename();
        t_model = Helper.EnsureCurrentModel();

        if (Options.SelectedPlanView == "")
        {
          System.Windows.Forms.MessageBox.Show(KMLResources.PleaseCreateAPlanViewToExport);
          IsAsyncConfirmInAction = false;
          return false;
        }

        // False covers a cancelled dialog or selection, a missing connection and a missing rule
        // file; the serializer is then left untouched.
        if (! await DoCreateOutputFile()) 
        {
          IsAsyncConfirmInAction = false;
          return false; // Cancel the confirm.
        }

        if (m_ExternalDeliveryTool?.Options?.DoExportToConnection is not null && 
          m_ExternalDeliveryTool.Options.DoExportToConnection)
        {
          // The upload runs after the render. On success, SaveFileName takes the uploaded name,
          // which is stored below as OutputKmlFile.
          var uploadedFile = await m_ConnectAccessController.UploadFile();
          if (uploadedFile.UploadedSuccessfully)
          {
            Options.SaveFileName = uploadedFile.Filename;
          }
          else
          {
            IsAsyncConfirmInAction = false;
            return false;
          }
        }

        KMLTaskSerializer taskSer = (KMLTaskSerializer)Helper.TaskSerializer;
        taskSer.CRS = t_model.Project.CRS;
        taskSer.PlanView = Options.SelectedPlanView;

        // Connection exports store the remote name plus provider, project and serialized object
        // paths. Local exports store the rendered path and clear the flag.
        if (m_ExternalDeliveryTool?.Options?.DoExportToConnection is not null &&
          m_ExternalDeliveryTool.Options.DoExportToConnection)
        {
          taskSer.OutputKmlFile = Options.SaveFileName;
          taskSer.DoExportToConnection = true;
          taskSer.ConnectedServiceProvider = m_ExternalDeliveryTool.Options.ConnectedServiceProvider;
          taskSer.ConnectedProject = m_ExternalDeliveryTool.Options.ConnectedProject;

          string tempFile = string.Empty;
          ExportSerializeDeserializeToolkit.SerializeConnectedObjects(ref tempFile, m_ExternalDeliveryTool.Options.ConnectedObjects);
          taskSer.ConnectedObjectPath = tempFile;
        }
        else
        {
          taskSer.OutputKmlFile = m_OutputFileName;
          taskSer.DoExportToConnection = false;
        }

        IsAsyncConfirmInAction = false;
        return true;
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Chooses the destination, then renders. On the connection path it builds access options from
    /// the filter, subtool options and suggested name, then gets a client for the provider. It then
    /// selects or reselects a location and copies the chosen project, objects and provider back
    /// into the subtool options.
    /// </summary>
    private async Task<bool> DoCreateOutputFile()
    {
      try
      {
        string saveFileName = Options.SaveFileName;
      
        if (m_ExternalDeliveryTool?.Options?.DoExportToConnection is not null && 
          m_ExternalDeliveryTool.Options.DoExportToConnection)
        {
          ConnectAccessControllerOptions accessControllerOptions = ConnectOptionsHelper.SetAccessControllerExportOptions(kmlFilter, m_ExternalDeliveryTool.Options, saveFileName);

          var conn = ApplicationBase.DataManager.GetConnectionServiceClient(m_ExternalDeliveryTool.Options.ConnectedServiceProvider);
          // With no client for the provider, the error is logged and the export is cancelled.
          if (conn == null)
          {
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Cyvovo.Novapoint.Properties.Resources.UnableToGetConnection, m_ExternalDeliveryTool.Options.ConnectedServiceProvider);
            return false;
          }
          
          m_ConnectAccessController = new ConnectAccessController(conn, accessControllerOptions);

          string file;
          // A true result means a project and file name are already set, so the controller may
          // reuse that location instead of starting a fresh selection.
          if (!HasConnectedOutputFile())
          {
            file = await m_ConnectAccessController.SelectFileAndLocation();
          }
          else
          {
            file = await m_ConnectAccessController.GetOrReselectFileAndLocation();
          }
          // Null or empty means no file was chosen, which cancels the export.
          if (string.IsNullOrEmpty(file))
          {
            return false;
          }

          m_ExternalDeliveryTool.Options.ConnectedProject = m_ConnectAccessController.GetSelectedProjectName();
          m_ExternalDeliveryTool.Options.ConnectedObjects = m_ConnectAccessController.GetObjectPathListFromSecond();
          m_ExternalDeliveryTool.Options.ConnectedServiceProvider = m_ConnectAccessController.GetServiceProvider();

          // The render target is the access options' OutPutFileName, while the selected file goes
          // into SaveFileName for the upload and the serializer.
          m_OutputFileName = accessControllerOptions.OutPutFileName;
          Options.SaveFileName = file;
          accessControllerOptions = null;
        }
        else
        {
          System.Windows.Forms.SaveFileDialog saveKMLWindow = CreateSaveFileDialog(saveFileName);

          if (saveKMLWindow.ShowDialog(ApplicationBase.Instance.MainForm) == System.Windows.Forms.DialogResult.OK)
          {
            m_OutputFileName = saveKMLWindow.FileName;
            Options.SaveFileName = saveKMLWindow.FileName;
          }
          else
          {
            System.Windows.Forms.MessageBox.Show(KMLResources.SaveKMLError);
            return false;
          }
        }

        // Shared by both branches: whichever path was chosen, the render writes to
        // m_OutputFileName.
        Helper.EnsureTaskExecution(true);
        KMLRenderTarget KMLTarget = new KMLRenderTarget();
        KMLTarget.FilePath = m_OutputFileName;

        RenderManager renderManager = new RenderManager();
        DrawingRuleTreeReadArgs reader = DrawingRuleToolkit.CreateDrawingRuleTreeReadArgs(DrawingRuleType.Render);
        reader.FactoryRegistry = renderManager.RenderFactoryRegistry;
        if (!File.Exists(Options.XMLFileDrawingRulePath))
        {
          System.Windows.Forms.MessageBox.Show(KMLResources.DrawingRuleHaveBeenRemoved);
          return false;
        }
        renderManager.DrawingRuleTree.ReadFromXML(Options.XMLFileDrawingRulePath, reader);
        renderManager.BuildDrawing(Options.PresentationTaskFeatures, true);
        renderManager.Render(KMLTarget);
      }
      catch
      {
        throw;
      }

      return true;
    }

    private void SetSuggestedFilename()
    {
      // Only an empty name is replaced, so a name restored from the task or set by an earlier
      // confirm is kept.
      if (string.IsNullOrEmpty(Options.SaveFileName))
      {
        Options.SaveFileName = this.Helper.TaskName;
      }
    }

    /// <summary>
    /// Reads m_ExternalDeliveryTool without a null check; its only caller here reaches it after
    /// confirming that the subtool and its options exist.
    /// </summary>
    public bool HasConnectedOutputFile()
    {
      if (!m_ExternalDeliveryTool.Options.DoExportToConnection)
      { // No Connect Output.
        return false;
      }
      if (string.IsNullOrEmpty(m_ExternalDeliveryTool.Options.ConnectedProject))
      { // Has no Connect Project.
        return false;
      }
      
      if (string.IsNullOrEmpty(Options?.SaveFileName))
      { // No use suggested filename.
        return false;
      }

      return true;
    }

    private System.Windows.Forms.SaveFileDialog CreateSaveFileDialog(string suggestedFilename = "")
    {
        System.Windows.Forms.SaveFileDialog saveKMLWindow = new System.Windows.Forms.SaveFileDialog();
          saveKMLWindow.DefaultExt = "kml";
          saveKMLWindow.Filter = kmlSaveFileFilter;
          saveKMLWindow.Title = Cyvovo.Novapoint.Properties.Resources.SaveAsDgn;
          saveKMLWindow.FileName = suggestedFilename;
        return saveKMLWindow;
    }
    #endregion

    #region Confirmation actions
    public bool CanPreview()
    {
      return CanConfirm();
    }

    /// <summary>
    /// CanPreview mirrors this, so preview is also blocked during an async confirm.
    /// </summary>
    protected override bool CanConfirm()
    {
      if (IsAsyncConfirmInAction)
      {
        return false;
      }
      return true;
    }

    [ActionMethod("Preview", AllowedToRunMethodName = "CanPreview")]
    public void Preview()
    {
      // Preview can run before any confirm, so the model is filled in here if needed.
      if (Options.CurrentModel == null)
        Options.CurrentModel = Helper.EnsureCurrentModel();

      DiplayResultFeaturesIn2DWindow();
    }

    /// <summary>
    /// The loop returns on its first pair, so only the first source query of a DataWindow is used,
    /// and the as-cast yields null for other query types. With no DataWindow or no pairs, a
    /// selection over the whole model is returned.
    /// </summary>
    private QuadriSelection GetDisplayFeatureQueryFromActiveWindow()
    {
      if (m_activeWnd is DataWindow)
      {
        DataWindow activeWindow = m_activeWnd as DataWindow;
        foreach (SourceDisplayDataPair sdp in activeWindow.Data)
        {
          return sdp.Source.Query as QuadriSelection;
        }
      }
      return new QuadriSelection(Options.CurrentModel.ModelId);
    }

    /// <summary>
    /// Reuses the active window unless it is missing or is not a Window2D, and in those cases opens
    /// a new 2D window over the project's complete feature set.
    /// </summary>
    private void EnsureActiveWindow()
    {
      QuadriModel model = Helper.EnsureCurrentModel();

      UiWindowManager wndMgr = ApplicationBase.Instance.UI.WindowManager;
      if (wndMgr == null)
      {
        return;
      }

      if (model == null)
      {
        return;
      }

      QuadriFeatureSet features = model.Project.GetCompleteFeatureSet();
      QuadriFeatureQuery ftQuery = QuadriFeatureQuery.CreateInstanceQuery(features);

      m_activeWnd = wndMgr.FindActiveWindow();
      if (m_activeWnd == null)
      {
        UiWindowDefinition windef = wndMgr.FindWindowDefinitionByType("Cyvovo.Novapoint.Core.UI.OSG.Window2D");
        m_activeWnd = DrawWindow(windef, ftQuery);
      }
      else
      {
        // Relies on ToString returning the full type name, which is what object.ToString does
        // unless it is overridden.
        if (m_activeWnd.ToString() != "Cyvovo.Novapoint.Core.UI.OSG.Window2D")
        {
          UiWindowDefinition windef = wndMgr.FindWindowDefinitionByType("Cyvovo.Novapoint.Core.UI.OSG.Window2D");
          m_activeWnd = DrawWindow(windef, ftQuery);
        }
      }
      // Keeps the feature set reachable until here, since only the query built from it is passed
      // on.
      GC.KeepAlive(features);
    }

    /// <summary>
    /// Opens one window with a single source pair over the query, titled with the KML result text
    /// and using Options.DrawingRule.
    /// </summary>
    private UiWindowBase DrawWindow(UiWindowDefinition windef, QuadriFeatureQuery ftQuery)
    {
      return NovapointCreator.Instance.OpenNewWindow(windef,
        new SourceDisplayDataPair[] { new SourceDisplayDataPair(new QueryObjectSetPair(ftQuery)) },
        KMLResources.PresentAsKMLResult,
        Options.DrawingRule) as UiWindowBase;
    }

    /// <summary>
    /// Keeps only the presentation features whose type is among the model's types of the listed
    /// spatial kinds, then shows them in a new 2D window. An empty plan view shows a message
    /// instead.
    /// </summary>
    private void DiplayResultFeaturesIn2DWindow()
    {
      if(Options.SelectedPlanView != null && Options.SelectedPlanView != "")
      {
        UiWindowManager m_windowManager = ApplicationBase.Instance.UI.WindowManager;
        if (m_windowManager == null)
        {
          System.Windows.Forms.MessageBox.Show(KMLResources.PleaseCreateAPlanViewToExport);
          return;
        }
        IDataManager dataManager = ApplicationBase.DataManager;
        if (Options.CurrentModel != null)
        {
          QuadriFeatureTypeQuery modelQuery = new QuadriFeatureTypeQuery(Options.CurrentModel.ModelId);
          modelQuery.SpatialTypeFilter.Add(QuadriSpatialType.Geometry);
          modelQuery.SpatialTypeFilter.Add(QuadriSpatialType.Point);
          modelQuery.SpatialTypeFilter.Add(QuadriSpatialType.Curve);
          modelQuery.SpatialTypeFilter.Add(QuadriSpatialType.Surface);
          modelQuery.SpatialTypeFilter.Add(QuadriSpatialType.Solid);
          modelQuery.SpatialTypeFilter.Add(QuadriSpatialType.NonSpatial);

          QuadriFeatureTypeSet activeFeatures = Options.CurrentModel.Project.GetFeatureTypes(modelQuery);
          QuadriFeatureSet finalSet = Options.CurrentModel.Project.GetEmptyFeatureSet();

          // For example, with 5 presentation features, 2 of them of types missing from
          // activeFeatures, finalSet gets 3 items.
          for (int i = 0; i < Options.PresentationTaskFeatures.Count; i++)
          {
            QuadriFeatureItem QuadriFeatureItem = Options.PresentationTaskFeatures.GetItem(i);
            if (activeFeatures.ContainsItem(QuadriFeatureItem.FeatureType))
            {
              finalSet.AddItem(QuadriFeatureItem);
            }
          }

          UiWindowDefinition windef = m_windowManager.FindWindowDefinitionByType("Cyvovo.Novapoint.Core.UI.OSG.Window2D");
          m_activeWnd = DrawWindow(windef, QuadriFeatureQuery.CreateInstanceQuery(finalSet));
        }
      }
      else
      {
        System.Windows.Forms.MessageBox.Show(KMLResources.PleaseCreateAPlanViewToExport);
      }
    }
    #endregion


    #region Subtool handling
    protected override void Enter()
    {
      base.Enter();
      // No stored plan view (a new task, or one stored as "Active view"): the active plan window
      // is presented, its features through its drawing rule; with none, the confirm asks for one.
      if (string.IsNullOrEmpty(Options.SelectedPlanView) && ApplicationBase.Instance.UI?.WindowManager?.FindActiveWindow() is Window2D planWindow)
      {
        m_activeWnd = planWindow;
        Options.CurrentModel = Helper.EnsureCurrentModel();
        Options.SelectedPlanView = "Active view";
        // With no drawing rule the path is null, File.Exists then returns false, and confirm
        // reports the rule as removed.
        Options.XMLFileDrawingRulePath = planWindow.CurrentDrawingRule?.FileName.FullName;
        // Features come from the plan window's first source query; the as-cast leaves null if the
        // result is not a QuadriFeatureSet.
        Options.PresentationTaskFeatures = Options.CurrentModel.RunQueryInMemory(GetDisplayFeatureQueryFromActiveWindow()) as QuadriFeatureSet;
      }
    }

    protected override void SetupSubTools(IList<ToolBase> subTools)
    {

      // The null-conditional checks on this field cover the time before this runs.
      this.m_ExternalDeliveryTool = new ExternalDeliveryTool();
      subTools.Add(m_ExternalDeliveryTool);
    }

    public override TaskPerformerVerb Verb
    {
      get
      {
        return TaskPerformerVerb.Create;
      }
    }

    #endregion
 
    #region properties
    public KMLToolOptions Options
    {
      get { return (KMLToolOptions)base.Options; }
    }

    /// <summary>
    /// Read by CanConfirm and written only by ConfirmAsync.
    /// </summary>
    private bool IsAsyncConfirmInAction
    {
      get; set;
    } = false;

    #endregion
  }
}
