/*
 * Decides, on each pointer event, whether the cursor sits at a place where the links being
 * connected can be joined. It counts how many of the machine's ref links the pick hit, and only
 * when at least two are hit does it look for a precomputed crossing point within the scaled snap
 * distance of the cursor in plan. A crossing is accepted when at least one consecutive pair of ref
 * links can be connected there. The point is then stored as the connecting point and
 * "FoundConnectingPosition" is consumed; otherwise "NotFoundConnectingPosition" is consumed with a
 * tool tip telling why.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using OSGEditing;

namespace Cyvovo.Novapoint.Core.Network.ConnectNetworkFSM
{
	internal class SelectConnectingPointState : FSMRegularState
	{
		public SelectConnectingPointState()
            : base("SelectConnectingPointState")
		{
		}

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm && null != args)
            {
                OSGParamArgs osgData = args as OSGParamArgs;
                if (null != osgData)
                {
                    // Only hits on links already in RefLinks count, so another link under the
                    // cursor does not help; for example, hitting two collected links and one
                    // unrelated link gives 2.
                    int nCount = 0;
                    if (null != osgData.IntersectionInfo && null != osgData.IntersectionInfo.IntersectedFeatures)
                    {
                        for (int i = 0; i < osgData.IntersectionInfo.IntersectedFeatures.Count; i++)
                        {
                            QuadriRefLink link = osgData.IntersectionInfo.IntersectedFeatures[i].ObjectItem as QuadriRefLink;
                            if (null != link && fsm.RefLinks.Contains(link))
                            {
                                nCount++;
                            }
                        }
                    }

                    Point3D pos = osgData.MouseWorldCoords;
                    // The mouse position is recorded even when no connecting point is found.
                    fsm.ActiveMouseCoord = pos;
                    bool canConnect = false;
                    if (nCount > 1)
                    {
                        Point2D coord = new Point2D(pos.X, pos.Y);
                        double distance = OsgEditionHelper.getScaledSnapDistance(osgData);

                        // Crossings are tried in the order StartState found them, and the first
                        // one that passes wins.
                        for (int i = 0; i < fsm.IntersectedPoints.Count; i++)
                        {
                            Point3D tempPos = fsm.IntersectedPoints[i];
                            Point3D tempPos1 = fsm.IntersectedPoints[i];
                            // Distance is measured in plan only; heights are ignored.
                            Point2D tempCoord = new Point2D(tempPos1.X, tempPos.Y);
                            if (coord.Distance(tempCoord) < distance)
                            {
                                int flag = 1;
                                // Pairs are taken consecutively from RefLinks: with links A, B and
                                // C the pairs A–B and B–C are tested and A–C is not, and one
                                // passing pair is enough.
                                while (flag < fsm.RefLinks.Count)
                                {
                                    Point3D insertionPoint = fsm.IntersectedPoints[i];
                                    if (Helper.CanConnectAtPosition(fsm.RefLinks[flag - 1], fsm.RefLinks[flag], insertionPoint, distance))
                                    {
                                        canConnect = true;
                                    }
                                    flag++;
                                }

                                // succeeded got the connecting point.
                                if (canConnect)
                                {
                                    // The stored point is the exact crossing rather than the mouse
                                    // position, so the commit connects at the computed
                                    // intersection.
                                    pos = fsm.IntersectedPoints[i];

                                    fsm.ConnectingPoint = pos;
                                    fsm.ShowToolTip(Resources.Connected);
                                    fsm.Consume("FoundConnectingPosition", null);
                                    return;
                                }
                            }
                        }

                        // failed to get the connecting point because of connecting to remote objects.
                        fsm.ShowToolTip(Resources.FoundExistingConnection);
                        // Reached when no nearby crossing passed the pair test.
                        fsm.Consume("NotFoundConnectingPosition", null);
                        return;
                    }
                    // Fewer than two of the collected links were under the cursor.
                    fsm.ShowToolTip(Resources.CannotConnectTryPickNearly);
                    fsm.Consume("NotFoundConnectingPosition", null);
                }
            }
        }
	}
}
