using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.SplitRefLinkPartFSM
{
    /// <summary>
    /// Takes the first ref link (or part of one) the pick hit, and the point it hit it at, as the link and point to
    /// split a part at; a pick that hits none leaves the machine waiting for the next.
    /// </summary>
    class CatchingPointState : FSMRegularState
    {
        public CatchingPointState()
            : base("CatchingPointState") { }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs osgArgs = args as OSGParamArgs;
            if (null == fsm || null == osgArgs)
                return;
            foreach (IntersectionData hit in osgArgs.IntersectionInfo.IntersectedFeatures)
            {
                QuadriRefLink refLink = Helper.ExtractRefLink(hit.ObjectItem as Cyvovo.Core.Model.IObjectBase, true);
                if (null != refLink)
                {
                    fsm.RefLink = refLink;
                    fsm.SplitPoint = hit.IntersectionPoint;
                    fsm.Consume("CheckSplitPoint", args);
                    return;
                }
            }
        }
    }
}
