/*
 * Wraps a native multi-surface set whose stored data is a list of rings, one per part, and turns
 * any one part into a surface set of its own. Each accessor checks for disposal before touching
 * the native set, and disposal ends in the base set.
 */
using System;
using System.Runtime.ExceptionServices;
using nvdb;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriMultiSurfaceSet : QuadriBaseSet
    {
        /// <summary>
        /// The native set's address as an IntPtr, returned after the disposed check.
        /// </summary>
        unsafe public IntPtr MultiSurfaceSetPtr
        {
            get
            {
                EnsureNotDisposed();
                return new IntPtr(NativeSet);
            }
        }

        #region Constructors
        unsafe internal QuadriMultiSurfaceSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.MultiSurfaceSet* multiSurfaceSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)(multiSurfaceSet))
        {
        }
        #endregion Constructors

        /// <summary>
        /// A typed pointer to the same native set, for internal callers.
        /// </summary>
        unsafe internal nvdb.MultiSurfaceSet* NativeMultiSurfaceSet
        {
            get
            {
                EnsureNotDisposed();
                return (nvdb.MultiSurfaceSet*)NativeSet;
            }
        }

        /// <summary>
        /// The surface of the part at <paramref name="index"/>, as a set of one surface.
        /// </summary>
        public unsafe QuadriSurfaceSet GetSurfacesAt(int index)
        {
            EnsureNotDisposed();
            // The entry at index is taken as one ring, an array of points; a bad index or an entry
            // of another shape throws.
            double[][] ring = (double[][])nvdb.NativeStore.Get<System.Collections.IList>(NativeSet)[index];
            // Nests the ring as one surface with one ring. For example, a ring of 5 points becomes
            // 1 surface holding 1 ring of 5 points, with no further rings.
            return QuadriSurfaceSet.Create(Model, Project, new[] { new[] { ring } });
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
