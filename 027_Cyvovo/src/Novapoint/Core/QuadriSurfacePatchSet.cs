/*
 * Wraps a native surface patch set and gives out patches by index. Each accessor checks for
 * disposal before touching the native set, and disposal ends in the base set.
 */
using System;
using System.Runtime.ExceptionServices;
using nvdb;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriSurfacePatchSet : QuadriBaseSet
    {
        /// <summary>
        /// The native set's address as an IntPtr, returned after the disposed check.
        /// </summary>
        unsafe public IntPtr SurfacePatchSetPtr
        {
            get
            {
                EnsureNotDisposed();
                return new IntPtr(NativeSet);
            }
        }

        #region Constructors
        unsafe internal QuadriSurfacePatchSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.SurfacePatchSet* surfacePatchSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)(surfacePatchSet))
        {
        }
        #endregion Constructors

        /// <summary>
        /// The patch at the given index of the set.
        /// </summary>
        public QuadriSurfacePatch GetSurfacePatchAt(int index)
        {
            EnsureNotDisposed();
            // Passes this set and the index to a new patch instead of reading patch data here. No
            // range check is made at this point, and each call creates a new patch object.
            return new QuadriSurfacePatch(Model, Project, this, index);
        }

        /// <summary>
        /// A typed pointer to the same native set, for internal callers.
        /// </summary>
        unsafe internal nvdb.SurfacePatchSet* NativeSurfacePatchSet
        {
            get
            {
                EnsureNotDisposed();
                return (nvdb.SurfacePatchSet*)NativeSet;
            }
        }


        #region Dispose/Finalize

        // Complicated way of taking care of the dispose/finalize problem. 
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool isDisposing)
        {
            // On the disposing path DisposeMyself runs inside try, so the base still disposes if
            // it throws; the finalizer path goes straight to the base.
            if (isDisposing)
            {
                // Dispose managed objects
                try
                {
                    DisposeMyself();
                }
                finally
                {
                    // Base dispose
                    base.Dispose(isDisposing);
                }
            }
            else
            {
                // Only dispose unmanaged objects

                // Base dispose
                base.Dispose(isDisposing);
            }
        }

        unsafe private void DisposeMyself()
        {
        }

        #endregion
    }
}
