/*
 * Picks the reference link or link part the user clicked in the 3D view for reversing its
 * direction. It reports the result to the state machine as the event "FoundObject" or
 * "NotFoundObject". A target already held by the machine is reused; otherwise the features hit by
 * the click are scanned. A candidate is refused, with the pick-again tooltip, when its link's
 * NetElementId is zero or above, so only links with a negative id go on. An accepted whole link
 * also stores the mouse world position as the picked point.
 */
using System;

using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Selection;
namespace Cyvovo.Novapoint.Core.Network.ReverseLineDirectionFSM
{
	using NetworkResMgr = Cyvovo.Novapoint.Core.Network.Resources;

    class CatchPointState : FSMRegularState
    {
        public CatchPointState()
            :
            base("CatchPointState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            Cyvovo.Novapoint.Core.UI.OSGParamArgs OSGArgs = args as Cyvovo.Novapoint.Core.UI.OSGParamArgs;

            if (null != fsm && null != OSGArgs)
            {
                QuadriRefLink RefLin				= fsm.RefLink;
                QuadriRefLinkPart pRefLinkPart		= fsm.RefLinkPart;

                if (null == RefLin)
                {
                    // The click's intersection data is read only when the machine holds neither a
                    // link nor a part; a stored part skips the scan and goes straight to the id
                    // check.
                    if (null == pRefLinkPart && null != OSGArgs.IntersectionInfo)
                    {
                        if (null != OSGArgs.IntersectionInfo.IntersectedFeatures)
	                    {
		                    // Each pass overwrites both candidates, so only the last intersected
		                    // feature decides. If that feature is neither type, both end up null
		                    // even when an earlier feature matched.
		                    for(int i=0;i<OSGArgs.IntersectionInfo.IntersectedFeatures.Count;i++)
		                    {
			                    Cyvovo.Novapoint.Core.UI.IntersectionData data = OSGArgs.IntersectionInfo.IntersectedFeatures[i];
			                    RefLin			= data.ObjectItem as QuadriRefLink;
			                    pRefLinkPart	= data.ObjectItem as QuadriRefLinkPart;
		                    }
	                    }
                    }

                    if (null == RefLin && null == pRefLinkPart)
                    {
                        fsm.ShowToolTip(NetworkResMgr.PickOnLinkAgain);
                        fsm.Consume("NotFoundObject");
                        return;
                    }
                }

                ValueType pickedPoint	= OSGArgs.MouseWorldCoords;

                if (null != RefLin)
                {
                    // This also runs for a link that was already stored on the machine, so a
                    // stored link is checked again here.
                    if (((QuadriNetElementItem)RefLin).NetElementId >= 0)
                    {
                        fsm.ShowToolTip(NetworkResMgr.PickOnLinkAgain);
                        fsm.Consume("NotFoundObject");
                        return;
                    }
                    
                    fsm.RefLink			= RefLin;
                    fsm.PickedPoint		= pickedPoint;
                }
                else if (null != pRefLinkPart)
                {
                    if (((QuadriNetElementItem)pRefLinkPart.RefLink).NetElementId >= 0)
                    {
                        fsm.ShowToolTip(NetworkResMgr.PickOnLinkAgain);
                        fsm.Consume("NotFoundObject");
                        return;
                    }
                    
                    // A part keeps no picked point; the commit state builds its command from the
                    // part alone.
                    fsm.RefLinkPart		= pRefLinkPart;
                }

                fsm.Consume("FoundObject");
            }
        }
    }
}
