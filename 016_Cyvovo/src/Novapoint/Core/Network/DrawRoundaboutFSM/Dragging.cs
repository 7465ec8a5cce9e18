/*
 * Moves the roundabout preview while the mouse drags. The FSM's DragingIndex selects what moves,
 * and Draw is called after each move. IsDraging is raised for the length of one update, so a call
 * that arrives during that update does nothing.
 */
using System;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Network.DrawRoundaboutFSM
{
    public class Dragging : FSMRegularState
    {
        public Dragging() : base("Dragging")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM FSMInst = FSM as FSM;
            if(FSMInst != null)
            {
                OSGParamArgs args2 = args as OSGParamArgs;

                if (args2 != null && !FSMInst.IsDraging)
                {
                    FSMInst.IsDraging = true;
                    // Index 0 moves the whole roundabout and index 1 moves only the start point,
                    // which changes the radius and the start angle. Any other value, such as the
                    // initial -1, moves nothing.
                    if (FSMInst.DragingIndex == 0)
                    {
                        // The offset is taken before CenterPoint is overwritten. For example,
                        // centre (10,10) and mouse (13,14) give (3,4), and the start point is
                        // shifted by that amount so the radius and angle stay the same.
                        Cyvovo.Core.Math.Vec3D vec = args2.MouseWorldCoords - (Cyvovo.Core.Math.Point3D)FSMInst.CenterPoint;
                        FSMInst.CenterPoint = args2.MouseWorldCoords;
                        FSMInst.StartPoint = (Cyvovo.Core.Math.Point3D)FSMInst.StartPoint + vec;
                        FSMInst.Draw();
                    }
                    else if(FSMInst.DragingIndex == 1)
                    {
                        FSMInst.StartPoint = args2.MouseWorldCoords;
                        FSMInst.Draw();
                    }
                    FSMInst.IsDraging = false;
                }
            }
        }
    }
}
