/*
 * In the route machine, the object-selection step asks for no pick. It shows a first-position
 * tooltip and fires IsLineExtentType. The exception is mouse input arriving while the locational
 * helper is inactive, which fires abort instead.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.CreateRouteFSM
{
    public class SelectObjectState : Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM.SelectObjectState
    {
        public SelectObjectState()
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM.FSM locateObjectOnRefLinkFSM;
            locateObjectOnRefLinkFSM = base.FSM as Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM.FSM;
            if (null != locateObjectOnRefLinkFSM)
            {
                // Args that are not OSGParamArgs, null included, always take the else branch,
                // whatever state the helper is in.
                if (null != (args as OSGParamArgs) && !locateObjectOnRefLinkFSM.LHP.isActive())
                {
                    locateObjectOnRefLinkFSM.Consume("abort", args);
                }
                else
                {
                    locateObjectOnRefLinkFSM.ShowToolTip(Core.Network.Resources.SelectFirstPosition);
                    locateObjectOnRefLinkFSM.Consume("IsLineExtentType", args);
                }
            }
        }
    }
}
