#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriRoadRefSet: the native road reference set it wraps.
    /// </summary>
    public partial class QuadriRoadRefSet
    {
        /// <summary>
        /// The native road reference set; throws when it has been released.
        /// </summary>
        private unsafe nvdb.RoadRefSet* EnsureNativeInstance()
        {
            nvdb.RoadRefSet* roadRefs = (nvdb.RoadRefSet*)NativeSet;
            if (null == roadRefs)
            {
                throw new ObjectDisposedException(GetType().Name, "The native road reference set has been released");
            }
            return roadRefs;
        }
    }
}
