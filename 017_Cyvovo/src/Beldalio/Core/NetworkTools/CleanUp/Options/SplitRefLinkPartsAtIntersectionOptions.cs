/*
 * Settings for splitting RefLinkParts at intersections; SplitReflinkPart starts as false and
 * SplitDate as 0 until they are set.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Options
{
    internal class SplitRefLinkPartsAtIntersectionOptions : ICleanupParameters
    {
        public SplitRefLinkPartsAtIntersectionOptions()
        {
            SplitReflinkPart = false;
            SplitDate = 0;
        }

        public bool SplitReflinkPart
        {
            get;
            set;
        }
        
        public int SplitDate
        {
            get;
            set;
        }
    }
}
