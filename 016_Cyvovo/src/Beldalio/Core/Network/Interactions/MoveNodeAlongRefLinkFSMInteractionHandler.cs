using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM;
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
  #region FSMInteractionHandler
  /// <summary>
  /// Summary description for MoveNodeAlongRefLinkFSMInteractionHandler.
  /// </summary>
  public class MoveNodeAlongRefLinkFSMInteractionHandler : ModelBasedFSMInteractionHandlerBase
  {
    #region Constructor/destructor
    /// <summary>
    /// Constructor
    /// </summary>
    public MoveNodeAlongRefLinkFSMInteractionHandler()
    {
    }  // Constructor
    #endregion

    #region Properties
    /// <summary>
    /// Gets the (expected) type of the controller
    /// </summary>
    public override Type ControllerType
    {
      get
      {
        // The base handler uses this type to pair this handler with its controller.
        return typeof(MoveNodeAlongRefLinkInteractionController);
      }
    }
    #endregion

    #region Protected member methods
    /// <summary>
    /// Creates a new FSM.
    /// </summary>
    /// <param name="interactionController">The interaction controller, should be of the type ControllerType.</param>
    /// <returns>A FSM object.</returns>
    protected override FiniteStateMachine CreateFSM(Cyvovo.Core.Interaction.InteractionController interactionController)
    {
      // Assumes the controller matches ControllerType; any other type gives null and the next line
      // throws.
      MoveNodeAlongRefLinkInteractionController controller = interactionController as MoveNodeAlongRefLinkInteractionController;
      QuadriDateTime dateTime = controller.ModifyDate;

      // NetNode is the first selected item, which CanActivate checked to be a QuadriNetNode.
      return new Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM(
        controller.CurrentModel,
        controller.NetNode,
        dateTime);
    }
    #endregion
  }  // class MoveNodeAlongRefLinkFSMInteractionHandler
  #endregion
}
