using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM;
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    /// <summary>
    /// FSMInteractionHandler for Locating objects on refLink
    /// </summary>
    public class LocateObjectOnRefLinkFSMInteractionHandler : ProjectBasedFSMInteractionHandlerBase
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
                return typeof(LocateObjectOnRefLinkInteractionController);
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
            LocateObjectOnRefLinkInteractionController controller = interactionController as LocateObjectOnRefLinkInteractionController;
            int? refrenceFeatureType = controller.ReferenceFeatureTypeId;
            QuadriDateTime dateTime = controller.CurrentDate;

            // The objects list and locational attribute type are passed as they are; Validate has
            // already required at least one object.
            return new Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM.FSM(
                controller.CurrentModel,
                controller.Objects,
                controller.LocationalAttributeType,
                dateTime,
                refrenceFeatureType);
        }
        #endregion
    }  // class LocateObjectOnRefLinkFSMInteractionHandler
}
