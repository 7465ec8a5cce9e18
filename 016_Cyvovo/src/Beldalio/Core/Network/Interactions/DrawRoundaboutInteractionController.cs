using System;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Tools.Interactions;


namespace Cyvovo.Novapoint.Core.Network.Interactions
{
  /// <summary>
  /// Summary description for DrawRoundaboutInteractionController.
  /// </summary>
  /// <remarks>
  /// Controller for roundabout drawing
  /// </remarks>
  public class DrawRoundaboutInteractionController : DrawRefLinkInteractionController
  {
    #region Constructor/destructor
    /// <summary>
    /// Constructor
    /// </summary>
    public DrawRoundaboutInteractionController()
    {
    }  // Constructor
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
      // Run the base checks first so their exceptions come before the date check.
      base.Validate ();

      QuadriDateTime v = StartDate;

      // The roundabout FSM is built with StartDate as its date, so a missing date is refused here,
      // before activation, rather than inside the FSM.
      if(!v.HasValue) {
        throw new InvalidOperationException("No StartDate set");
      }
    }  // Validate
    #endregion
  }  // class DrawRoundaboutInteractionController
}
