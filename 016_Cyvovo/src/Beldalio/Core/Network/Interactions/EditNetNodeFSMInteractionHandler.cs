using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Novapoint.Core.Network.EditPointFSM;
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    #region FSMInteractionHandler
    /// <summary>
    /// Summary description for EditNetNodeFSMInteractionHandler.
    /// </summary>
    public class EditNetNodeFSMInteractionHandler : ModelBasedFSMInteractionHandlerBase
    {
        #region Properties
        /// <summary>
        /// Gets the (expected) type of the controller
        /// </summary>
        public override Type ControllerType
        {
            get
            {
                return typeof(EditNetNodeInteractionController);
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
            // Assumes the controller matches ControllerType; any other type gives null and the
            // next line throws.
            EditNetNodeInteractionController controller = interactionController as EditNetNodeInteractionController;
            // CurrentDate and CurrentNetNode are passed on as set; this controller has no Validate
            // override to check them.
            QuadriDateTime dateTime = controller.CurrentDate;

            return new Cyvovo.Novapoint.Core.Network.EditPointFSM.FSM(
                controller.CurrentModel,
                controller.CurrentNetNode,
                dateTime);
        }
        #endregion
    }
    #endregion
}
