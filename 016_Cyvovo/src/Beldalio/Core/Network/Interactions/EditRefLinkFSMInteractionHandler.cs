/*
 * Supplies the state machine for reference-link and curve editing when an
 * EditRefLinkInteractionController is active. The base class passes in the model, the item to edit
 * and the modify date. This handler adds the controller's minimum geometric length and its
 * ring-curve setting.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
  /// <summary>
  /// Summary description for EditRefLinkFSMInteractionHandler.
  /// </summary>
  public class EditRefLinkFSMInteractionHandler : RefLinkEditingFSMInteractionHandlerBase
  {
    #region Constructor/destructor
    #endregion

    #region Properties
    /// <summary>
    /// Gets the (expected) type of the controller
    /// </summary>
    public override Type ControllerType
    {
      get
      {
        return typeof (EditRefLinkInteractionController);
      }
    }
    #endregion

    #region Protected member methods
    /// <summary>
    /// Creates a new FSM.
    /// </summary>
    /// <returns>A FSM object.</returns>
    protected override Cyvovo.Core.FSM.FiniteStateMachine CreateFSM(Cyvovo.Core.Model.IModel currentModel, Cyvovo.Core.Model.IObjectItem currentItem, QuadriDateTime modifyDate)
    {
      // The controller comes from the base class's ActiveController rather than from a parameter,
      // and it is used without a null check, so it must be an EditRefLinkInteractionController.
      EditRefLinkInteractionController controller = ActiveController as EditRefLinkInteractionController;

      return new Cyvovo.Novapoint.Core.Network.EditRefLinkFSM.FSM(
        currentModel,
        currentItem,
        modifyDate,
        controller.MinGeometricLength,
        controller.AllowRingCurve,
        false);
    }
    #endregion
  }
}
