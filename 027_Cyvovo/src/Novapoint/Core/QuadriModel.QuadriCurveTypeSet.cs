/*
 * Wraps a native curve type set. The base class stores it as a generic set pointer, and the
 * getters here cast NativeSet back, as an IntPtr for public callers or as a typed pointer for
 * internal ones. Each getter first checks for disposal.
 */
#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriCurveTypeSet : QuadriBaseSet
    {
        public unsafe IntPtr CurveTypeSetPtr
        {
            get
            {
                EnsureNotDisposed();
                return (IntPtr)NativeSet;
            }
        }
        public unsafe QuadriCurveTypeSet(QuadriModel quadriModel, QuadriProjectBase project, 
            nvdb.ObjectPool* objectPool, nvdb.CurveTypeSet* curveTypeSet) :
            base(quadriModel, project, objectPool, (nvdb.GenericSet*)curveTypeSet)
        {
        }

        ///<summary>
        /// Returns a pointer to the native curve type set.
        /// For internal use only.
        ///</summary>
        internal unsafe nvdb.CurveTypeSet* NativeCurveTypeSet
        {
            get
            {
                EnsureNotDisposed();
                return (nvdb.CurveTypeSet*)NativeSet;
            }
        }
    }
}
