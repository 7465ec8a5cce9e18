#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriRoadRefSet: the native road reference set it wraps.
    /// </summary>
    public partial class QuadriRoadRefSet
    {
        /// <summary>
        /// A set of the road references (the features) of ids <paramref name="roadReferenceIds"/> of
        /// <paramref name="model"/>, with a pool of its own.
        /// </summary>
        internal static unsafe QuadriRoadRefSet Create(QuadriModel model, List<int> roadReferenceIds)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            return new QuadriRoadRefSet(model, objectPool, nvdb.ObjectPool.Allocate<nvdb.RoadRefSet>(objectPool, roadReferenceIds));
        }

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
