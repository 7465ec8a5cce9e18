/*
 * Fills a code list with six bolt direction entries, keyed 0 to 5, from resource strings. The
 * CodeList constructor calls the virtual SetToDefault, so a new BoltDirection already holds these
 * entries.
 */
using PriveLia.RockSupport.Properties;

namespace PriveLia.RockSupport
{
    public class BoltDirection : CodeList
    {
        public override void SetToDefault()
        {
            // Clear drops any earlier keys, so only keys 0 to 5 remain after a reset.
            this.Clear();
            this[0] = Resource.strBoltDirectionUnknown;
            this[1] = Resource.strBoltDirectionVertical;
            this[2] = Resource.strBoltDirectionHorizontal;
            this[3] = Resource.strBoltDirectionLongitudinal;
            this[4] = Resource.strBoltDirectionNormalToTunnelRotationPlane;
            this[5] = Resource.strBoltDirectionNormalToTunnelSurface;
        }
    }
}
