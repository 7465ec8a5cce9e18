/*
 * State that takes the mouse world position as the roundabout's start point and redraws the
 * preview. Unlike the centre click, it overwrites any earlier start point each time it runs.
 */
using System;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.DrawRoundaboutFSM
{
    public class ClickStartPoint : FSMRegularState
    {
        public ClickStartPoint() : base("ClickStartPoint")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM FSMInst = FSM as FSM;
            if (FSMInst != null)
            {
                OSGParamArgs args2 = args as OSGParamArgs;
                if (args2 != null)
                {
                    Cyvovo.Core.Math.Point3D startPoint = args2.MouseWorldCoords;
                    FSMInst.StartPoint = startPoint;
                    // Draw returns without drawing while CenterPoint is still null.
                    FSMInst.Draw();
                }
            }
        }
    }
}
