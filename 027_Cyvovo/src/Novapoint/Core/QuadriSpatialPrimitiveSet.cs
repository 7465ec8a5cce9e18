/*
 * Wraps a native spatial primitive set whose stored data is a list of rings, and hands out any one
 * ring as a curve set. Each accessor checks for disposal before touching the native set, and
 * disposal ends in the base set.
 */
using System;
using System.Runtime.ExceptionServices;
using nvdb;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriSpatialPrimitiveSet : QuadriBaseSet
    {
        /// <summary>
        /// The native set's address as an IntPtr, returned after the disposed check.
        /// </summary>
        unsafe public IntPtr SpatialPrimitiveSetPtr
        {
            get
            {
                EnsureNotDisposed();
                return new IntPtr(NativeSet);
            }
        }

        #region Constructors
        unsafe internal QuadriSpatialPrimitiveSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.SpatialPrimitiveSet* spatialPrimitiveSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)(spatialPrimitiveSet))
        {
        }
        #endregion Constructors

        /// <summary>
        /// A typed pointer to the same native set, for internal callers.
        /// </summary>
        unsafe internal nvdb.SpatialPrimitiveSet* NativeSpatialPrimitiveSet
        {
            get
            {
                EnsureNotDisposed();
                return (nvdb.SpatialPrimitiveSet*)NativeSet;
            }
        }

        /// <summary>
        /// The ring at <paramref name="index"/>, as a curve set of one curve.
        /// </summary>
        public unsafe QuadriCurveSet GetCurveSetAt(int index)
        {
            EnsureNotDisposed();
            // The entry at index is cast to a ring of points; an out-of-range index or an entry of
            // another shape throws.
            double[][] ring = (double[][])nvdb.NativeStore.Get<System.Collections.IList>(NativeSet)[index];
            // Each call makes a new pool and a new curve set containing the ring as its only
            // curve.
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            return new QuadriCurveSet(Model, Project, objectPool, nvdb.ObjectPool.Allocate<nvdb.CurveSet>(objectPool, new[] { ring }));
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
