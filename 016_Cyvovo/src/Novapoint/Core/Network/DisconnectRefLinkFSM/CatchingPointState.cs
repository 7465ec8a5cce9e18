/*
 * Handles mouse input in the disconnect machine. It narrows the machine's RefLinks to the links
 * joined at a net node near the cursor and records that node's point as DisconnectPoint. It acts
 * only on OSGParamArgs, and only when the helper reports disconnectable objects within the scaled
 * snap distance. FoundObject fires once at least one link remains.
 */
using System.Collections.Generic;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.DisconnectRefLinkFSM
{
    internal class CatchingPointState : FSMRegularState
    {
        #region Construction & Destruction
        public CatchingPointState()
            : base("CatchingPointState")
        {
        }
        #endregion

        #region Methods
        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.DisconnectRefLinkFSM.FSM disconnectRefLinkFSM = base.FSM as Cyvovo.Novapoint.Core.Network.DisconnectRefLinkFSM.FSM;

            Cyvovo.Novapoint.Core.UI.OSGParamArgs osgArg = args as Cyvovo.Novapoint.Core.UI.OSGParamArgs;
            if (null != disconnectRefLinkFSM && null != osgArg)
            {

                disconnectRefLinkFSM.ShowToolTip(Core.Network.Resources.PickToDisconnect);

                double distance = Cyvovo.Novapoint.Core.Network.OsgEditionHelper.getScaledSnapDistance(osgArg);
                // Without disconnectable objects near the cursor, nothing changes and no event
                // fires, so the state keeps waiting for input.
                if (Cyvovo.Novapoint.Core.Network.OsgEditionHelper.HasDisconnectableObjects(osgArg.IntersectionInfo.IntersectedFeatures, osgArg.MouseWorldCoords, distance))
                {
                    double scaledDistance = Cyvovo.Novapoint.Core.Network.OsgEditionHelper.getScaledSnapDistance(osgArg);
                    int i;
                    System.Collections.Generic.List<Cyvovo.Novapoint.Core.QuadriRefLink> keepRefLinks;
                    keepRefLinks = new System.Collections.Generic.List<Cyvovo.Novapoint.Core.QuadriRefLink>();
                    System.ValueType disconnectPoint = null;
                    for (i = 0; i < disconnectRefLinkFSM.RefLinks.Count; i = i + 1)
                    {
                        Cyvovo.Core.Math.Point3D mouseWorldCoords = osgArg.MouseWorldCoords;
                        // Each link is tested for a net node it connects to within the snap
                        // distance of the mouse position.
                        Cyvovo.Novapoint.Core.QuadriNetNode netNode = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(disconnectRefLinkFSM.RefLinks[i], mouseWorldCoords, scaledDistance);
                        if (null != netNode)
                        {
                            keepRefLinks.Add(disconnectRefLinkFSM.RefLinks[i]);
                            // Only the first node found sets the point. Later links are kept if
                            // they meet any node within reach, not necessarily the same one.
                            if (null == disconnectPoint)
                            {
                                disconnectPoint = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetPoint(netNode);
                            }
                        }
                    }
                    if (null != disconnectPoint)
                    {
                        disconnectRefLinkFSM.DisconnectPoint = disconnectPoint;
                    }
                    // The list is replaced in place only when something was dropped. For example,
                    // three links with two touching a node near the cursor leave those two; when
                    // none touch one, the list ends up empty.
                    if (keepRefLinks.Count != disconnectRefLinkFSM.RefLinks.Count)
                    {
                        disconnectRefLinkFSM.RefLinks.Clear();
                        disconnectRefLinkFSM.RefLinks.AddRange(keepRefLinks);
                    }
                    // With an empty list no event fires; DisconnectPoint keeps its earlier value
                    // if no node was found.
                    if (disconnectRefLinkFSM.RefLinks.Count > 0)
                    {
                        disconnectRefLinkFSM.ShowToolTip(Core.Network.Resources.FoundDisconnectPoint);
                        disconnectRefLinkFSM.Consume("FoundObject", null);
                    }
                }
            }
        }
        #endregion
    }
}
