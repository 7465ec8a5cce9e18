using System;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
  /// <summary>
  /// Summary description for MoveNodeAlongRefLinkInteractionController.
  /// </summary>
  public class MoveNodeAlongRefLinkInteractionController : ModelBasedInteractionControllerBase
  {
    #region Constructor/destructor
    /// <summary>
    /// Constructor with a specific startdate for the refLink.
    /// </summary>
    /// <param name="modifyDate"></param>
    public MoveNodeAlongRefLinkInteractionController(QuadriDateTime modifyDate)
    {
      ModifyDate = modifyDate;

      // The node stays null until a caller sets it; CanActivate checks the selection, not this
      // property.
      NetNode = null;
    }  // Constructor

    #endregion

    #region Properties

    private IObjectItem m_NetNode;

    /// <summary>
    /// Gets or sets the net node to move
    /// </summary>
    public IObjectItem NetNode
    {
      get
      {
        return m_NetNode;
      }
      set
      {
        m_NetNode = value;
      }
    }

    private QuadriDateTime m_ModifyDate;

    /// <summary>
    /// Gets or sets the modification date used when editing.
    /// </summary>
    public QuadriDateTime ModifyDate
    {
      get
      {
	      return m_ModifyDate;
      }
      set
      {
	      m_ModifyDate = value;
      }
    }
    #endregion

    #region operations

    /// <summary>
    /// Validates the state of the controller, considering all it's parameters
    /// and other states.  Valid states must be valid in their own right,
    /// and also together. Valid states allows the controller to 
    /// successfully create a dialog and run the entire operation.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// If the controller is in an invalid state.
    /// </exception>
    /// <see cref="InteractionController.CanActivate"/>
    public override void Validate()
    {
      // Adds no checks of its own; ModifyDate is not required to have a value here.
      base.Validate ();
    }
    
    /// <summary>
    /// Can activate the controller?
    /// </summary>
    /// <returns>True if controller can be activated, false otherwise.</returns>
    public override bool CanActivate()
    {
      if (false == base.CanActivate())
        return false;

      if (null == Cyvovo.Core.Application.ApplicationBase.Instance.InteractionManager.ActiveController)
      {
        return false;
      }

      IObjectItem    feature2Edit = null;
      // Only the first selected item is considered.
      feature2Edit  = SelectManager.Instance.CurrentSelection.FirstObjectItem as IObjectItem;;
    
      if (null == feature2Edit)
      {
        return false;
      }

      // Only a net node may be moved along its ref links.
      return feature2Edit is QuadriNetNode;
    }
    #endregion
  }
}
