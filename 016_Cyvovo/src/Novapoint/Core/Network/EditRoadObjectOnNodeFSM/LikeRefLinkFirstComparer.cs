/*
 * Orders ObjectInfo entries by their text but never reports two as equal, so a SortedSet using it
 * keeps duplicates.
 */
using System.Collections.Generic;

using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectOnNodeFSM
{
    internal class LikeRefLinkFirstComparer : Comparer<ObjectInfo>
    {
        public override int Compare(ObjectInfo item1, ObjectInfo item2)
        {
            var compareValue = string.Compare(item1.ToString(), item2.ToString());
            return 0 == compareValue ? -1 : compareValue;
        }
    }
}
