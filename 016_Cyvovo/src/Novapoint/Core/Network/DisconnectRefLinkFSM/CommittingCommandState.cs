/*
 * Commit step of the disconnect machine. It queues a disconnect command for every link in RefLinks
 * that may be edited at DisconnectPoint and warns once if any link was refused. It then runs the
 * queue and fires continue with null args.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.DisconnectRefLinkFSM
{
    internal class CommittingCommandState : FSMRegularState
    {
        #region Construction & Destruction
        public CommittingCommandState()
            : base("CommittingCommandState")
        {
        }
        #endregion

        #region Methods
        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.DisconnectRefLinkFSM.FSM disconnectRefLinkFSM = base.FSM as Cyvovo.Novapoint.Core.Network.DisconnectRefLinkFSM.FSM;
            if (null != disconnectRefLinkFSM)
            {
                Cyvovo.Core.Selection.SelectManager.Instance.ClearCurrentSelection();
                bool disconnect = false;
                bool notAllowDisconnect = false;
                int i;
                for (i = 0; i < disconnectRefLinkFSM.RefLinks.Count; i = i + 1)
                {
                    // The cast unboxes DisconnectPoint, so it must hold a Point3D, as set by the
                    // catching state; a null makes the cast throw.
                    if (Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.IsAbleToEdit(disconnectRefLinkFSM.RefLinks[i], (Cyvovo.Core.Math.Point3D)disconnectRefLinkFSM.DisconnectPoint))
                    {
                        disconnectRefLinkFSM.addCommandToExcute(new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.DisconnectRefLinkCommand(disconnectRefLinkFSM.RefLinks[i], disconnectRefLinkFSM.DisconnectPoint));
                        disconnect = true;
                    }
                    else
                    {
                        notAllowDisconnect = true;
                    }
                }
                // One message covers all refused links and is shown after the loop; links that
                // passed the check are still disconnected.
                if (notAllowDisconnect)
                {
                    System.Windows.Forms.MessageBox.Show(Core.Network.Resources.NotAllowInCompleteNetElement);
                }
                // Runs even when nothing was queued.
                disconnectRefLinkFSM.excuteCommands();
                // The finish tooltip and sleep happen only when at least one command was queued.
                if (disconnect)
                {
                    disconnectRefLinkFSM.ShowToolTip(Core.Network.Resources.FinishDisconnect);
                    disconnectRefLinkFSM.sleep();

                }
                disconnectRefLinkFSM.Consume("continue", null);
            }
        }
        #endregion
    }
}
