/*
 * Commits through the locate machine's locational helper. On failure it fires "CommitFail" and
 * then shows the CannotModifyLockSection message. On success it forces the interaction result out,
 * then fires "EditRoadObject" when EditAfterFinish is set, or "exit" otherwise, passing the
 * arguments along.
 */
using System.Windows.Forms;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;


namespace Cyvovo.Novapoint.Core.Network.LocatePointsObjectOnRefLinkFSM
{
    /// <summary>
    /// The committing state of LocatePointsObjectOnRefLinkFSM.
    /// </summary>
    public class CommitState : FSMRegularState
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommitState()
            :
            base("CommitState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                IObjectItem objItem = fsm.EditItem as IObjectItem;

                if (!fsm.LHP.commit())
                {
                    fsm.Consume("CommitFail");
                    MessageBox.Show(Resources.CannotModifyLockSection);
                    return;
                }
                // The result is sent before the next event fires, so it goes out on both the
                // edit-after-finish path and the exit path.
                fsm.forceSendInteractionResult();
                if (fsm.EditAfterFinish)
                    fsm.Consume("EditRoadObject", args);
                else
                    fsm.Consume("exit", args);
            }
        }
    }
}
