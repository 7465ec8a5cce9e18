/*
 * Deletion step of the delete machine. It reads the item that the start or object-selection state
 * stored in SelectItem and clears the application selection. It then queues one removal command
 * for that item, runs the queue, and fires continue, which the machine routes to its exit state,
 * even when running the commands throws.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.DeleteObjectFSM
{
    internal class DeleteObjectState : FSMRegularState
    {
        #region Construction & Destruction
        public DeleteObjectState()
            : base("DeleteObjectState")
        {
        }
        #endregion

        #region Methods
        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.DeleteObjectFSM.FSM deleteObjectFSM = base.FSM as Cyvovo.Novapoint.Core.Network.DeleteObjectFSM.FSM;
            // All four must hold; otherwise nothing is queued and no event fires, so the machine
            // stays in this state.
            if (null != deleteObjectFSM && null != args && null != deleteObjectFSM.CurrentState && null != deleteObjectFSM.SelectItem)
            {
                Cyvovo.Novapoint.Core.QuadriRefLinkPart selectRefLinkPart;
                Cyvovo.Novapoint.Core.QuadriFeatureItem selectFeatureItem;
                Cyvovo.Novapoint.Core.QuadriNetElementItem selectNetElementItem;

                selectNetElementItem = deleteObjectFSM.SelectItem as Cyvovo.Novapoint.Core.QuadriNetElementItem;
                selectFeatureItem = deleteObjectFSM.SelectItem as Cyvovo.Novapoint.Core.QuadriFeatureItem;
                selectRefLinkPart = deleteObjectFSM.SelectItem as Cyvovo.Novapoint.Core.QuadriRefLinkPart;

                // Cleared before the commands run, so the selection is empty whether or not the
                // removal succeeds.
                Cyvovo.Core.Selection.SelectManager.Instance.ClearCurrentSelection();
                try
                {

                    // The checks run in this order: feature item, then net element item, then ref
                    // link part, and only the first match is queued. An item of none of these
                    // types queues nothing, and the empty queue still runs.
                    if (null != selectFeatureItem)
                    {
                        deleteObjectFSM.addCommandToExcute(new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.RemoveNetworkObjectCommand(selectFeatureItem as Cyvovo.Novapoint.Core.QuadriFeatureItem));
                    }
                    else if (null != selectNetElementItem)
                    {
                        deleteObjectFSM.addCommandToExcute(new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.RemoveNetworkObjectCommand(selectNetElementItem as Cyvovo.Novapoint.Core.QuadriNetElementItem));
                    }
                    else if (null != selectRefLinkPart)
                    {
                        deleteObjectFSM.addCommandToExcute(new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.RemoveNetworkObjectCommand(selectRefLinkPart as Cyvovo.Novapoint.Core.QuadriRefLinkPart));
                    }
                    deleteObjectFSM.excuteCommands();
                }
                finally
                {
                    // In finally, so the machine reaches the exit state, whose clearEditing drops
                    // queued commands and SelectItem, even when execution throws; the exception
                    // still propagates afterwards.
                    deleteObjectFSM.Consume("continue", null);
                }
            }
        }
        #endregion
    }
}
