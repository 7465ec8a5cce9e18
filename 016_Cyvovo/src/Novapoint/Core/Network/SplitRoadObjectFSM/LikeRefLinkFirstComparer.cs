/*
 * Orders ObjectInfo items by a culture-sensitive comparison of their ToString text. Equal text
 * returns -1 rather than 0, so the first argument sorts before the second.
 */
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.SplitRoadObjectFSM
{
    class LikeRefLinkFirstComparer : Comparer<ObjectInfo>
    {
        public override int Compare(ObjectInfo item1, ObjectInfo item2)
        {
            int ret = string.Compare(item1.ToString(), item2.ToString());
            if (ret == 0)
            {
                return -1;
            }
            else
            {
                return ret;
            }
        }
    }
}
