/*
 * Entry state of the insert-point machine. Without an edit item, it asks the user to pick a
 * position and signals "NotFoundObject". With a seeded mouse coordinate, it inserts straight away.
 */
using Cyvovo.Core;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork; 

namespace Cyvovo.Novapoint.Core.Network.InsertPointCommandFSM
{
  internal class StartState : FSMStartState
  {
    public StartState() 
      : base("InsertPoint StartState") {}

    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM theFSM = FSM as FSM;
      if(null != theFSM && null != args) {
        if(null == theFSM.EditItem) {
          theFSM.ShowToolTip(Resources.PickPosition);
          theFSM.Consume("NotFoundObject");
          return;
        }
        // RefLink becomes null when the edit item is not a QuadriRefLink.
        theFSM.RefLink = theFSM.EditItem as QuadriRefLink;
        // The four-argument constructor supplies this coordinate. Without it, the state ends with
        // "NotFoundObject".
        if(null != theFSM.ActiveMouseCoord) {
          theFSM.PickedPoint = theFSM.ActiveMouseCoord;
          // convert Screen distance to model distance and return it
          double modelDistance = OsgEditionHelper.getScaledSnapDistance(args as OSGParamArgs);
          if(theFSM.insertPoint(theFSM.PickedPoint, modelDistance)) {
            theFSM.Consume("FoundObject");
            return;
          }
        }
        theFSM.Consume("NotFoundObject");
      }
    }
  }
}
