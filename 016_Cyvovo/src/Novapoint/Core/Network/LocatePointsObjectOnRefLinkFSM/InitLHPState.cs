/*
 * Acts only for a locate machine given OSGParamArgs and editing a QuadriFeatureItem; otherwise no
 * event is fired. It creates the locational helper if there is none.
 */
using Cyvovo.Core.UI;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;


namespace Cyvovo.Novapoint.Core.Network.LocatePointsObjectOnRefLinkFSM
{
    public class InitLHPState : FSMRegularState
    {
        public InitLHPState()
            : base("InitLHPState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm && null != args as OSGParamArgs && fsm.EditItem is QuadriFeatureItem)
            {
                if (null == fsm.LHP)
                    fsm.createLocationalHelper();
                
                // An inactive helper fires "abort"; an active one shows the locate tooltip and
                // fires "continue".
                if (!fsm.LHP.isActive())
                {
                    fsm.Consume("abort");
                }
                else
                {
                    fsm.ShowToolTip(Resources.LocatePointOnRefLink);
                    fsm.Consume("continue");
                }
            }
        }
    }
}
