/*
 * Remembers the world position of each pick, keeping only the two most recent, then fires
 * "continue" on the manager's current machine.
 */
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.RoadObjectContextMenuFSM
{
    using Cyvovo.Core.Math;
    using Cyvovo.Core.Model;

    class CollectPickedPositionState : Cyvovo.Core.FSM.FSMRegularState
    {
        public CollectPickedPositionState()
            : base("CollectPickedPositionState")
        {
        }

        override protected void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs osgParams = args as OSGParamArgs;
            if (null != fsm 
                && null != osgParams
                && null != ApplicationBase.Instance.FsmManager.Current)
            {
                // keep post coords
                Point3D wpoint = osgParams.MouseWorldCoords;
                fsm.LastPickedCoords.Enqueue(wpoint);
                // The queue holds at most two points. With [p1, p2], a third pick p3 gives [p1,
                // p2, p3], and the dequeue drops p1 to leave [p2, p3].
                if (fsm.LastPickedCoords.Count > 2)
                {
                    fsm.LastPickedCoords.Dequeue();
                }
                ApplicationBase.Instance.FsmManager.Current.Consume("continue", null);
            }
        }
    }
}
