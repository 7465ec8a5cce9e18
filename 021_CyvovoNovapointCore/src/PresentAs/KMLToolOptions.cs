/*
 * Holds the state KMLTool reads and writes: plan view name, model, feature set, drawing rule name
 * and path, and save file name. The setters raise no change notice, so UpdateUI calls NotifyChange
 * to push one.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.PresentAs
{
  /// <summary>
  /// This class contains options for the KMLTool.
  /// </summary>
  public class KMLToolOptions : ToolOptions
  {
    #region Fields
    private QuadriFeatureSet m_PresentationTaskFeatures = null;
    private string m_DrawingRule;
    private string m_selectedPlanView;
    private QuadriModel m_CurrentModel = null;
    private string m_XMLFileDrawingRulePath;
    private bool m_CanComfirm = false;
    private bool m_hasStoredPlanWindowTask;
    #endregion Fields

    #region Public methods

    /// <summary>
    /// Clears within BeginUpdate and EndUpdate, and finally makes sure EndUpdate runs even on a
    /// throw. HasStoredPlanWindowTask is not reset here.
    /// </summary>
    public override void Reset()
    {
      try
      {
        BeginUpdate();
        m_selectedPlanView = "";
        m_CurrentModel = null;
        m_PresentationTaskFeatures = null;
        m_DrawingRule = "";
        m_XMLFileDrawingRulePath = "";
        m_CanComfirm = false;
        SaveFileName = "";
      }
      finally
      {
        EndUpdate();
      }
    }

    public void UpdateUI()
    {
        NotifyChange();
    }
    #endregion Public methods
    #region Public properties

    public bool HasStoredPlanWindowTask
    {
      get { return m_hasStoredPlanWindowTask; }
      set {  m_hasStoredPlanWindowTask = value; }
    }

    /// <summary>
    /// Empty means no plan view; "Active view" is written by Enter and treated as empty when a task
    /// is loaded.
    /// </summary>
    public string SelectedPlanView
    {
      get { return m_selectedPlanView; }
      set { m_selectedPlanView =  value; }
    }

    public QuadriModel CurrentModel
    {
      get { return m_CurrentModel; }
      set { m_CurrentModel = value; }
    }

    public string DrawingRule
    {
      get { return m_DrawingRule; }
      set { m_DrawingRule = value; }
    }

    public bool CanComfirm
    {
      get { return m_CanComfirm; }
      set { m_CanComfirm = value; }
    }

    /// <summary>
    /// The file read for drawing rules at confirm; a missing file cancels the export.
    /// </summary>
    public string XMLFileDrawingRulePath
    {
      get { return m_XMLFileDrawingRulePath; }
      set { m_XMLFileDrawingRulePath = value; }
    }
    public QuadriFeatureSet PresentationTaskFeatures
    {
      get { return m_PresentationTaskFeatures; }
      set { m_PresentationTaskFeatures = value; }
    }

    public string SaveFileName { get; set; }    

    #endregion Public properties
  }
}
