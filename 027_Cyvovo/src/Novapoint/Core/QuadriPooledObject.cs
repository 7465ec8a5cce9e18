#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Base of the model objects that own a native object pool: the native objects made for them live in the pool,
    /// and disposing the object releases the pool with all it holds.
    /// </summary>
    public abstract unsafe class QuadriPooledObject : QuadriBase
    {
        #region Constructors

        internal QuadriPooledObject(nvdb.ObjectPool* objectPool, QuadriModel quadriModel, QuadriProjectBase project)
            : base(quadriModel, project)
        {
            m_ObjectPool = objectPool;
        }

        internal QuadriPooledObject(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool)
            : this(objectPool, quadriModel, project)
        {
        }

        internal QuadriPooledObject(nvdb.ObjectPool* objectPool)
            : this(objectPool, null, null)
        {
        }

        /// <summary>
        /// An object without a pool of its own yet.
        /// </summary>
        protected QuadriPooledObject()
            : this((nvdb.ObjectPool*)null, null, null)
        {
        }

        #endregion

        /// <summary>
        /// The native pool of this object.
        /// </summary>
        internal nvdb.ObjectPool* ObjectPool
        {
            get
            {
                EnsureNotDisposed();
                return m_ObjectPool;
            }
        }

        /// <summary>
        /// Releases the managed objects of the derived object; called once, when disposed by the program.
        /// </summary>
        protected virtual void DisposeManaged()
        {
        }

        /// <summary>
        /// Called before the pool is released, so that the derived object drops its pointers into it.
        /// </summary>
        protected virtual void ReleasingNative()
        {
        }

        /// <summary>
        /// Releases the pool (and every native object in it) once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed())
            {
                if (disposing)
                {
                    DisposeManaged();
                }
                ReleasingNative();
            }
            if (!IsDisposed() && null != m_ObjectPool)
            {
                nvdb.ObjectPool.Release(m_ObjectPool);
                m_ObjectPool = null;
            }
            base.Dispose(disposing);
        }

        #region Data members

        protected nvdb.ObjectPool* m_ObjectPool;

        #endregion
    }
}
