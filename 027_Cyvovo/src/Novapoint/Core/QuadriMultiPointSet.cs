/*
 * Wraps a native multi-point set whose stored data is a list with one point array per part, and
 * hands out each part as a QuadriPointSet. The base set receives the model, project, pool and
 * native pointer. Each accessor here calls EnsureNotDisposed before touching the native set.
 */
using System;
using System.Runtime.ExceptionServices;
using nvdb;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriMultiPointSet : QuadriBaseSet
    {
        unsafe private nvdb.SpatialAttributeTypeSet* m_SpatialAttributeTypeSet;
        /// <summary>
        /// The native set's address as an IntPtr, returned after the disposed check.
        /// </summary>
        unsafe public IntPtr MultiPointSetPtr
        {
            get
            {
                EnsureNotDisposed();
                return new IntPtr(NativeSet);
            }
        }

        #region Constructors
        unsafe internal QuadriMultiPointSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.MultiPointSet* multiPointSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)(multiPointSet))
        {
        }
        #endregion Constructors

        /// <summary>
        /// A typed pointer to the same native set, for internal callers.
        /// </summary>
        unsafe internal nvdb.MultiPointSet* NativeMultiPointSet
        {
            get
            {
                EnsureNotDisposed();
                return (nvdb.MultiPointSet*)NativeSet;
            }
        }


        /// <summary>
        /// The points of the part at <paramref name="index"/>.
        /// </summary>
        public unsafe QuadriPointSet GetPointAt(int index)
        {
            EnsureNotDisposed();
            // Fetches the stored list and casts the entry at index to an array of points. An index
            // out of range throws from the list, and an entry of another shape throws
            // InvalidCastException.
            double[][] points = (double[][])nvdb.NativeStore.Get<System.Collections.IList>(NativeSet)[index];
            // Each call creates a new pool and a new point set, so two calls with the same index
            // give separate objects.
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            return new QuadriPointSet(Model, Project, objectPool, nvdb.ObjectPool.Allocate<nvdb.PointSet>(objectPool, points));
        }

        #region Dispose/Finalize

        // Complicated way of taking care of the dispose/finalize problem. 
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool isDisposing)
        {
            // On the disposing path DisposeMyself runs inside try, so the base Dispose still runs
            // if it throws; the finalizer path calls only the base.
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

        /// <summary>
        /// This class holds nothing of its own to release.
        /// </summary>
        unsafe private void DisposeMyself()
        {
        }

        #endregion
    }
}
