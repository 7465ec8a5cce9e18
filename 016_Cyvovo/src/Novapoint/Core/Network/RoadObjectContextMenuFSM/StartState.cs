/*
 * Starts the context menu machine by clearing what the last menu left behind. Only when the click
 * hit at least one feature does it store the arguments, show road reference info and fire
 * "FoundIntersectedFeature"; with no hit it fires nothing.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.RoadObjectContextMenuFSM
{
    using Cyvovo.Core.Math;
    using Cyvovo.Core.Model;

    class StartState : Cyvovo.Core.FSM.FSMStartState
    {
        public StartState()
            : base("RoadObjectContextMenu StartState")
        {
        }

        override protected void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null == fsm)
                return;
            fsm.Clear();
            OSGParamArgs osgParams = args as OSGParamArgs;
            if (null != osgParams
                && osgParams.IntersectedFeatureIDs.Count > 0)
            {
                fsm.ActiveArgs = osgParams;
                fsm.ShowRoadRefInfo(osgParams);

                Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current.Consume("FoundIntersectedFeature", null);
            }
        }
    }
}
