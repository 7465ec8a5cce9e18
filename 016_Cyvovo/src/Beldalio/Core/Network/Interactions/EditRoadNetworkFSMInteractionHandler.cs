using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Novapoint.Core.Network.EditRoadNetworkFSM;
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    #region FSM Interaction handler for roadnetwork editing
    /// <summary>
    /// Summary description for EditRoadNetworkFSMInteractionHandler.
    /// </summary>
    public class EditRoadNetworkFSMInteractionHandler : ModelBasedFSMInteractionHandlerBase
    {

        /// <summary>
        /// Gets the (expected) type of the controller
        /// </summary>
        public override Type ControllerType
        {
            get
            {
                // The base handler uses this type to pair this handler with its controller.
                return typeof(EditRoadNetworkInteractionController);
            }
        }


        /// <summary>
        /// Creates a new FSM.
        /// </summary>
        /// <param name="interactionController">The interaction controller, should be of the type ControllerType.</param>
        /// <returns>A FSM object.</returns>
        protected override FiniteStateMachine CreateFSM(Cyvovo.Core.Interaction.InteractionController interactionController)
        {
            EditRoadNetworkInteractionController controller = interactionController as EditRoadNetworkInteractionController;
            // A null reference type id is passed to the FSM as false; any value, even 0, gives
            // true.
            int? referenceFeatureType = controller.ReferenceFeatureTypeId;
            QuadriDateTime dateTime = controller.CurrentDate;

            return new Cyvovo.Novapoint.Core.Network.EditRoadNetworkFSM.FSM(
                controller.CurrentModel,
                controller.CurrentItem,
                dateTime,
                controller.MinGeometricLength,
                controller.AllowRingCurve,
                (referenceFeatureType != null));
        }
    }
    #endregion
}
