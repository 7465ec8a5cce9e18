using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// What the pick ray under the mouse hit in a 3D view, nearest first.
    /// </summary>
    public class OsgIntersectionInfo
    {
        public OsgIntersectionInfo()
        {
            IntersectedFeatures = new List<IntersectionData>();
        }

        public List<IntersectionData> IntersectedFeatures { get; }
    }
}
