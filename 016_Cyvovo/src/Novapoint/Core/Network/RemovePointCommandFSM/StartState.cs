/*
 * Entry state of the remove-point machine, which chooses how to find the vertex. A known part
 * number and index are removed directly; otherwise a seeded mouse coordinate is searched near;
 * without either, the user is asked to pick a position. Each branch shows a tooltip and signals
 * "FoundObject" or "NotFoundObject".
 */
using Cyvovo.Core;
using Cyvovo.Core.Properties;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork; 

namespace Cyvovo.Novapoint.Core.Network.RemovePointCommandFSM
{
  internal class StartState : FSMStartState
  {
    public StartState() 
      : base("RemovePoint StartState") {}

    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM theFSM = FSM as FSM;
      OSGParamArgs theOsgArgs = args as OSGParamArgs;
      // When the args are not OSGParamArgs, nothing happens, not even a transition.
      if(null != theFSM && null != theOsgArgs) {

        if(null == theFSM.EditItem) {
          theFSM.ShowToolTip(Resources.PickPosition);
          theFSM.Consume("NotFoundObject");
          return;
        }

        // This direct path is used when the five-argument constructor supplied both values. A
        // value of -1 in either one means it is not set.
        if(null != theFSM.RefLink && theFSM.RefLinkPartNumber != -1 && theFSM.PointIndex != -1) {
          if(theFSM.removePoint(theFSM.RefLinkPartNumber, (uint)theFSM.PointIndex)) {
            theFSM.ShowToolTip(Resources.PointRemoved);
            theFSM.Consume("FoundObject");
            return;
          }
          else {
            theFSM.ShowToolTip(Resources.NotAllowInCompleteNetElement + "\n" + Resources.PickOtherPositionOrEsc);
            theFSM.Consume("NotFoundObject");
            return;
          }
        }

        if(null != theFSM.ActiveMouseCoord) {
          double modelDistance;
          double scaleFactor = theOsgArgs.ScaleFactor;
          double screenDistance = OsgEditionHelper.GetIntersectionDistance();
          // Uses the same radius as CatchPointState: the screen distance times the scale factor.
          modelDistance = screenDistance * scaleFactor;
          theFSM.PickedPoint = theFSM.ActiveMouseCoord;
          if(theFSM.removePoint(theFSM.PickedPoint, modelDistance)) {
            theFSM.ShowToolTip(Resources.PointRemoved);
            theFSM.Consume("FoundObject");
            return;
          }
          else
          {
            theFSM.ShowToolTip(Resources.NotAllowInCompleteNetElement + "\n" + Resources.PickOtherPositionOrEsc);
            theFSM.Consume("NotFoundObject");
            return;            
          }
        }

        // Reached when neither a known vertex nor a coordinate was given.
        theFSM.ShowToolTip(Resources.PickPosition);
        theFSM.Consume("NotFoundObject");

      }
    }
  }
}
