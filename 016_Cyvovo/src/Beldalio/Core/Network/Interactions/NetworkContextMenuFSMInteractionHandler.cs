/*
 * Builds the network context-menu state machine and gives it the set of tools held by the
 * controller. CreateFSM creates the FSM from the controller's model and operate date. It then
 * copies each tool reference from the NetworkContextMenuInteractionController onto the FSM
 * property of the same name. The MergeRefLinkInteractionController checks for this FSM being
 * current before it allows activation.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Network.NetworkContextMenuFSM;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    /// <summary>
    /// FSMInteractionHandler for the network context menu.
    /// </summary>
    public class NetworkContextMenuFSMInteractionHandler : Cyvovo.Core.Interaction.FSMInteractionHandlerBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NetworkContextMenuFSMInteractionHandler()
        {

        }  // Constructor
        #region Properties
        /// <summary>
        /// This handler derives directly from FSMInteractionHandlerBase, not from the model- or
        /// project-based handler bases used by the other handlers here.
        /// </summary>
        public override Type ControllerType
        {
            get
            {
                return typeof(Cyvovo.Novapoint.Core.Network.Interactions.NetworkContextMenuInteractionController);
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
            // be a NetworkContextMenuInteractionController.
            NetworkContextMenuInteractionController controller = interactionController as NetworkContextMenuInteractionController;

            FSM fsm = new Cyvovo.Novapoint.Core.Network.NetworkContextMenuFSM.FSM(
                controller.CurrentModel,
                controller.OperateDate);

            
            // Tools are copied one by one after construction. Any change made to the controller's
            // tool properties after this method runs is not picked up by this FSM.
            fsm.EditNetworkTool = controller.EditNetworkTool;

            fsm.EditLocationalTool = controller.EditLocationalTool;

            fsm.MoveNodeTool = controller.MoveNodeTool;
            fsm.ConnectNetworkTool = controller.ConnectNetworkTool;
            fsm.DisconnectNetworkTool = controller.DisconnectNetworkTool;


            fsm.MergeRefLinkTool = controller.MergeRefLinkTool;

            fsm.SewRefLinksTool = controller.SewRefLinksTool;
            fsm.SewRefLinkPartsTool = controller.SewRefLinkPartsTool;

            fsm.SplitRefLinkTool = controller.SplitRefLinkTool;
            fsm.SplitRefLinkPartTool = controller.SplitRefLinkPartTool;

            fsm.ReverseDirectionTool = controller.ReverseDirectionTool;
            fsm.PutHistoryTool = controller.PutHistoryTool;
            fsm.RevertReflinkTool = controller.RevertReflinkTool;
            fsm.NewObjectTools = controller.NewObjectTools;
            return fsm;
        }
        #endregion

    }
}
