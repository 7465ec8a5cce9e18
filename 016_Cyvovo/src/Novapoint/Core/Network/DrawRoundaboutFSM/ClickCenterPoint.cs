/*
 * State that records a click as the roundabout's centre. It acts only when it belongs to the
 * roundabout FSM and receives OSG mouse arguments. It then shows the creation tooltip, stores the
 * mouse world position as CenterPoint and feeds "CenterClicked" back into the machine.
 */
using System;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.DrawRoundaboutFSM
{
    public class ClickCenterPoint : FSMRegularState
    {
        public ClickCenterPoint() : base("ClickCenterPoint")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM FSMInst = FSM as FSM;
            if (FSMInst != null)
            {
                OSGParamArgs args2 = args as OSGParamArgs;
                if(args2 != null)
                {
                    FSMInst.ShowToolTip(Resources.RoundaboutCreationTip);
                    // A centre that is already set is kept, so entering this state again neither
                    // moves it nor fires the event a second time.
                    if (FSMInst.CenterPoint == null)
                    {
                        Cyvovo.Core.Math.Point3D centerPoint = args2.MouseWorldCoords;
                        FSMInst.CenterPoint = centerPoint;
                        FSMInst.Consume("CenterClicked", args2);
                    }
                }
            }
        }
    }
}
