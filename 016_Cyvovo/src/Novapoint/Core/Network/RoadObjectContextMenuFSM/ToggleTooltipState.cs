/*
 * Flips whether tooltips are enabled. Then, when both the machine and OSG arguments are present,
 * it shows road reference info for those arguments again.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.RoadObjectContextMenuFSM
{
    using Cyvovo.Core.Math;
    using Cyvovo.Core.Model;

    class ToggleTooltipState : Cyvovo.Core.FSM.FSMRegularState
    {
        public ToggleTooltipState()
            : base("RoadObjectContextMenu ToggleTooltipState")
        {
        }

        override protected void ExecuteAction(FSMStateArgs args)
        {
            OsgEditionHelper.ToggleTooltipEnabled();
            FSM fsm = FSM as FSM;
            OSGParamArgs osgParams = args as OSGParamArgs;
            if (null != fsm
                && null != osgParams)
            {
                fsm.ShowRoadRefInfo(osgParams);
            }
        }
    }
}
