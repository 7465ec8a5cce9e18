#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriSpatialAttributeTypeSet : QuadriBaseSet
    {
        public unsafe IntPtr SpatialAttributeTypeSetPtr
        {
            get
            {
                EnsureNotDisposed();
                // Hands the native set address out as IntPtr; it is only valid while this set is
                // not disposed.
                return (IntPtr)NativeSet;
            }
        }

        internal unsafe QuadriSpatialAttributeTypeSet(QuadriModel quadriModel, QuadriProjectBase project,
            nvdb.ObjectPool* objectPool, nvdb.SpatialAttributeTypeSet* spatialAttributeTypeSet) :
            base(quadriModel, project, objectPool, (nvdb.GenericSet*)spatialAttributeTypeSet)
        {
        }

        ///<summary>
        /// Returns a pointer to the native spatial attribute type set.
        /// For internal use only.
        ///</summary>
        internal unsafe nvdb.SpatialAttributeTypeSet* NativeSpatialAttributeTypeSet
        {
            get
            {
                EnsureNotDisposed();
                // The base stores a generic set, so this cast is only sound because the
                // constructor received a spatial attribute type set.
                return (nvdb.SpatialAttributeTypeSet*)NativeSet;
            }
        }
    }
}
