using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
  /// <summary>
  /// Summary description for EditNetNodeInteractionController.
  /// </summary>
  public class EditNetNodeInteractionController : ModelBasedInteractionControllerBase
  {
    #region Properties

    /// <summary>
    /// Set by the caller before activation; no check in this class keeps it non-null.
    /// </summary>
    private QuadriNetNode m_currentNetNode;

    /// <summary>
    /// Gets or sets the current node.
    /// </summary>
    public QuadriNetNode CurrentNetNode
    {
      get 
      {
	      return m_currentNetNode;
      }
      set 
      {
	      m_currentNetNode = value;
      }
    }

    /// <summary>
    /// Passed on unchanged as the edit date of the point-editing FSM.
    /// </summary>
    private QuadriDateTime m_currentDate;

    /// <summary>
    /// Gets or sets the modification date used when editing.
    /// </summary>
    public QuadriDateTime CurrentDate
    {
      get 
      {
	      return m_currentDate;
      }
      set 
      {
	      m_currentDate = value;
      }
    }
    #endregion
  }
}
