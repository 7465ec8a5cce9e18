using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>   Wrapper for a Road Ref PropertySet, these property sets have information regarding road reference and the lengths. </summary>
    public partial class QuadriRoadRefSet : QuadriBasePropertySet
    {
        /// <summary>   Gets the road reference property set ptr. </summary>
        /// <value> The road reference property set ptr. </value>
        public unsafe IntPtr RoadRefSetPtr
        {
            get
            {
                EnsureNotDisposed();
                // The pointer is valid only while this set is not disposed and its native instance
                // is not released.
                IntPtr ptr = new IntPtr(EnsureNativeInstance());
                return ptr;
            }
        }

        /// <summary>   Initializes a new instance of the <see cref="QuadriRoadRefSet"/> class.</summary>
        /// <param name="quadriModel">  The quadri model. </param>
        /// <param name="objectPool">   The object pool. </param>
        /// <param name="roadRefs">     The road refs. </param>
        internal unsafe QuadriRoadRefSet(QuadriModel quadriModel, nvdb.ObjectPool* objectPool, nvdb.RoadRefSet* roadRefs) : base(quadriModel, objectPool, (nvdb.GenericPropertySet*)roadRefs)
        {
        }
    }
}
