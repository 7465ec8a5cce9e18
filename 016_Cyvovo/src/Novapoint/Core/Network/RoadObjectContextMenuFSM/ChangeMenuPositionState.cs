/*
 * Follows the pointer while the context menu machine is active. It stores the latest arguments as
 * ActiveArgs, shows road reference info for them and fires "continue" on the manager's current
 * machine. If the machine, the OSG arguments or the current machine is null, it does nothing and
 * fires no event.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.RoadObjectContextMenuFSM
{
    using Cyvovo.Core.Math;
    using Cyvovo.Core.Model;

    class ChangeMenuPositionState : Cyvovo.Core.FSM.FSMRegularState
    {
        public ChangeMenuPositionState()
            : base("ChangeMenuPositionState")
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
                fsm.ActiveArgs = osgParams;
                fsm.ShowRoadRefInfo(osgParams);
                ApplicationBase.Instance.FsmManager.Current.Consume("continue", null);
            }
        }
    }
}
