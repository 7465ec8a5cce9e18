/*
 * Orders ObjectInfo items by their ToString text using culture-sensitive String.Compare; equal
 * texts return -1 instead of 0, so no two items ever compare as equal.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using System;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM
{
    class LikeRefLinkFirstComparer : Comparer<ObjectInfo>
    {
        public override int Compare(ObjectInfo item1, ObjectInfo item2)
        {
            int result1 = String.Compare(item1.ToString(), item2.ToString());
            if (0 == result1)
            {
                return -1;
            }
            else
            {
                return result1;
            }
        }
    }
}
