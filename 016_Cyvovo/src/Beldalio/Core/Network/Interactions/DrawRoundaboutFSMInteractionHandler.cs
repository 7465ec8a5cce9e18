/*
 * Builds the roundabout-drawing state machine from the settings held on a
 * DrawRoundaboutInteractionController. ControllerType tells the base handler which controller to
 * expect. CreateFSM then copies that controller's model, start date, geometry type, reference link
 * part type, quality method and accuracy, detail level and category into the FSM from the
 * DrawRoundaboutFSM namespace.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Novapoint.Core.Network.DrawRoundaboutFSM;
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    #region FSMInteractionHandler
    /// <summary>
    /// FSMInteractionHandler for drawing roundabout
    /// </summary>
    public class DrawRoundaboutFSMInteractionHandler : ModelBasedFSMInteractionHandlerBase
    {
        #region Fields
        private bool m_gotSelection;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the (expected) type of the controller
        /// </summary>
        public override Type ControllerType
        {
            get
            {
                return typeof(Cyvovo.Novapoint.Core.Network.Interactions.DrawRoundaboutInteractionController);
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
            // The result of the cast is used with no null check, so the controller passed in must
            // be a DrawRoundaboutInteractionController.
            DrawRoundaboutInteractionController controller = interactionController as DrawRoundaboutInteractionController;
            // DrawRoundaboutInteractionController.Validate throws when StartDate has no value.
            QuadriDateTime dateTime = controller.StartDate;

            return new FSM(
                controller.CurrentModel,
                dateTime,
                controller.GeometryObjectType,
                controller.RefLinkPartType,
                controller.QualityMethod,
                controller.QualityAccuracy,
                controller.DetailedLevelTypeId,
                controller.CategoryTypeId);
        }
        #endregion
    }
    #endregion
}
