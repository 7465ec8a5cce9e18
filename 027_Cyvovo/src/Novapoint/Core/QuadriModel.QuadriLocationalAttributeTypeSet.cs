#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriLocationalAttributeTypeSet : QuadriBaseSet
    {
        public unsafe IntPtr LocationalAttributeTypeSetPtr
        {
            get
            {
                EnsureNotDisposed();
                // Hands the native set address out as IntPtr; it is only valid while this set is
                // not disposed.
                return (IntPtr)NativeSet;
            }
        }

        internal unsafe QuadriLocationalAttributeTypeSet(QuadriModel quadriModel, QuadriProjectBase project,
            nvdb.ObjectPool* objectPool, nvdb.LocationalAttributeTypeSet* locationalAttributeTypeSet) :
            base(quadriModel, project, objectPool, (nvdb.GenericSet*)locationalAttributeTypeSet)
        {
        }

        ///<summary>
        /// Returns a pointer to the native locational attribute type set.
        /// For internal use only.
        ///</summary>
        internal unsafe nvdb.LocationalAttributeTypeSet* NativeLocationalAttributeTypeSet
        {
            get
            {
                EnsureNotDisposed();
                // The cast relies on the constructor having received a locational attribute type
                // set as the generic set.
                return (nvdb.LocationalAttributeTypeSet*)NativeSet;
            }
        }
    }
}
