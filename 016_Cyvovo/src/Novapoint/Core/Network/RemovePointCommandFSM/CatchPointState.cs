/*
 * Handles a pick while removing a point. It checks that a link part is under the pick, converts
 * the screen snap distance into model units and asks the machine to remove the nearest vertex. It
 * then signals "FoundObject", or shows a tooltip and signals "NotFoundObject".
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

namespace Cyvovo.Novapoint.Core.Network.RemovePointCommandFSM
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
          QuadriRefLinkPart refLinkPart = theFSM.EditItem as QuadriRefLinkPart;
          // When the edit item is not a link part, the intersected features are scanned.
          // refLinkPart ends up holding the cast of the last feature in the list, which is null
          // when that feature is not a QuadriRefLinkPart.
          if(null == refLinkPart) {
            if(null != osgArgs.IntersectionInfo && null != osgArgs.IntersectionInfo.IntersectedFeatures) 
            {
              for(int featureIndex=0; featureIndex < osgArgs.IntersectionInfo.IntersectedFeatures.Count; featureIndex++ )
              {
                refLinkPart = osgArgs.IntersectionInfo.IntersectedFeatures[featureIndex].ObjectItem as QuadriRefLinkPart;
              }
            }
            if(null == refLinkPart) {
              theFSM.ShowToolTip(Resources.PickOnLinkAgain);
              theFSM.Consume("NotFoundObject");
              return;
            }
          }

          double modelDistance;
          double scaleFactor = osgArgs.ScaleFactor;
          double screenDistance = OsgEditionHelper.GetIntersectionDistance();
          // Screen distance times the view scale gives the search radius in model units. For
          // example, 5 pixels at scale 0.2 gives 1.0.
          modelDistance = screenDistance * scaleFactor;

          // get pickpoint
          ValueType pickPoint = osgArgs.MouseWorldCoords;

          // remove the point if possible
          theFSM.RefLink = refLinkPart.RefLink;
          // RefLinkPartNumber comes from the picked part, while PointIndex is filled in by
          // removePoint.
          theFSM.RefLinkPartNumber = refLinkPart.RefLinkPartNumber;
          theFSM.PickedPoint = pickPoint;
          if(theFSM.removePoint(pickPoint, modelDistance)) {
            theFSM.Consume("FoundObject");
            return;
          }
          else {
            // A false result means either no vertex was found within the radius or
            // Helper.IsAbleToEdit refused it.
            theFSM.ShowToolTip(Resources.NotAllowInCompleteNetElement + "\n" + Resources.PickOtherPositionOrEsc);
            theFSM.Consume("NotFoundObject");
            return;
          }
        }
      }
    }
 

  }
}
