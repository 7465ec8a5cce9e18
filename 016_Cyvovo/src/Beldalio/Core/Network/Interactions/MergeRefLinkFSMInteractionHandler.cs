using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Novapoint.Core.Network.MergeRefLinkFSM;
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
  #region FSMInteractionHandler
  /// <summary>
  /// Summary description for MergeRefLinkFSMInteractionHandler.
  /// </summary>
  public class MergeRefLinkFSMInteractionHandler : RefLinkEditingFSMInteractionHandlerBase
  {
    #region Properties
    /// <summary>
    /// Gets the (expected) type of the controller
    /// </summary>
    public override Type ControllerType
    {
      get
      {
        // The base handler uses this type to pair this handler with its controller.
        return typeof(MergeRefLinkInteractionController);
      }
    }
    #endregion

    #region Protected member methods
    /// <summary>
    /// Creates a new FSM.
    /// </summary>
    /// <returns>A FSM object.</returns>
    protected override FiniteStateMachine CreateFSM(Cyvovo.Core.Model.IModel currentModel, Cyvovo.Core.Model.IObjectItem currentItem, QuadriDateTime currentDate)
    {
      return new Cyvovo.Novapoint.Core.Network.MergeRefLinkFSM.FSM(
        currentModel,
        currentItem,
        currentDate);
    }
    #endregion
  }
  #endregion
}
