/*
 * Handles a pick while inserting a point. It makes sure the pick lands on a link, stores the
 * picked coordinate and inserts it into the primary editing lines. It then reports "FoundObject",
 * or "NotFoundObject" when no link is found or the insert fails.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Core.Properties;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Network.InsertPointCommandFSM
{
  internal class CatchPointState : FSMRegularState
  {
    public CatchPointState()
      : base("CatchPointState") {}

    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM theFSM = FSM as FSM;
      if(null != theFSM) {
        OSGParamArgs osgArgs = args as OSGParamArgs;
        if(null != osgArgs) {

          // exists a object?
          QuadriRefLink refLink = theFSM.EditItem as QuadriRefLink;
          // When the edit item is not a link, the nearest intersected link or link part under the
          // mouse is used to find one. Without intersection data, refLink stays null.
          if(null == refLink) {
            if(null != osgArgs.IntersectionInfo && null != osgArgs.IntersectionInfo.IntersectedFeatures)  {
              // The pair's Key is the intersection whose object item yields the link. Its Value, a
              // Point3D, is not used here.
              KeyValuePair<IntersectionData, Point3D> bestNearestIntersectionLinkPart = OsgEditionHelper.FindNearestIntersectLinkOrPart(osgArgs.IntersectionInfo.IntersectedFeatures, osgArgs.MouseWorldCoords, true, false);
              refLink = Helper.ExtractRefLink(bestNearestIntersectionLinkPart.Key.ObjectItem, true);
           }
            if(null == refLink) {
              theFSM.ShowToolTip(Resources.PickOnLinkAgain);
              theFSM.Consume("NotFoundObject");
              return;
            }
          }

          // get pickpoint
          ValueType pickPoint = osgArgs.MouseWorldCoords;
          // PickedPoint is stored before inserting because CommitCommandState builds its command
          // from it.
          theFSM.PickedPoint = pickPoint;

          // convert Screen distance to model distance and return it
          double modelDistance = OsgEditionHelper.getScaledSnapDistance(osgArgs);

          // add the point
          if(theFSM.insertPoint(pickPoint, modelDistance)) {
            theFSM.Consume("FoundObject");
            return;
          }
          // This line is reached when insertPoint returns false.
          theFSM.Consume("NotFoundObject");
        }
      }
    }
  }
}
