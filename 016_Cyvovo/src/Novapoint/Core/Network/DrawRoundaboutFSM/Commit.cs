/*
 * Final state that creates the roundabout ref link from the settings held on the FSM, then shows
 * the finishing tooltip.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.DrawRoundaboutFSM
{
    public class Commit : FSMFinalState
    {
        public Commit() : base("Commit")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM FSMInst = FSM as FSM;
            if (FSMInst != null)
            {
                // CreateRoundaboutRefLink returns early and creates nothing if the centre or the
                // start point is still null.
                FSMInst.CreateRoundaboutRefLink((int)FSMInst.GeometryObjectType, FSMInst.RefLinkPartType, FSMInst.QualityMethod, FSMInst.QualityAccuracy);
                FSMInst.ShowToolTip(Resources.FinishCreateRoundabout);
            }
        }
    }
}
