/*
 * Picks the object under the mouse for the revert machine, then fires "FoundObject" or
 * "MissingObject" depending on whether an item is now chosen. From the hit features it takes the
 * reference link or part nearest the clicked world point, stopping at the first intersection and
 * not ignoring references.
 */
using System.Collections.Generic;

using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Actions;

namespace Cyvovo.Novapoint.Core.Network.RevertRefLinkFSM
{
    class ObjectSelectionState : FSMRegularState
    {
        public ObjectSelectionState()
          : base("ObjectSelectionState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            OSGParamArgs osgParams = args as OSGParamArgs;
            // When the click hit nothing, SelectItem keeps whatever it held before, so an earlier
            // choice still counts as found.
            if (null != osgParams && osgParams.IntersectionInfo.IntersectedFeatures.Count > 0)
            {
                Point3D pointToCheck = osgParams.MouseWorldCoords;
                bool findAtFirstIntersect = true;
                bool ignoreRefs = false;
                KeyValuePair<IntersectionData, Point3D> foundResult =
                    OsgEditionHelper.FindNearestIntersectLinkOrPart(osgParams.IntersectionInfo.IntersectedFeatures,
                                                                       pointToCheck,
                                                                       findAtFirstIntersect,
                                                                       ignoreRefs);

                // The key of the nearest hit supplies the item; the returned point is not used.
                fsm.SelectItem = foundResult.Key.ObjectItem;
            }

            if (null == fsm.SelectItem)
            {
                //check object exist, else return missing object fsm event
                fsm.ShowToolTip(Resources.PickEntityToDelete);
                fsm.Consume("MissingObject", args);
            }
            else
            {
                //execute fsmevents
                fsm.ShowToolTip(Resources.Deleting);
                fsm.Consume("FoundObject", args);
            }
        }
    }
}
