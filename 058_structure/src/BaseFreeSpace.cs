using System;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    //-----------------------------------------------------------------------------
    // CLASS: BaseFreeSpace
    // Comments: Wrapper class for the unmanaged class CBaseFreeSpace
    //-----------------------------------------------------------------------------
    public partial class BaseFreeSpace : IDisposable, IRefLineEditorObject
    {
        private bool m_disposed;
        private bool m_bdeleteUnmanaged;

        private unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBaseFreeSpace* m_native;

        #region operations
        // construction/destruction
        public unsafe BaseFreeSpace(CyvoVo.Novapoint.DomainSupport.Structure.CBaseFreeSpace* nativeFreeSpace)
        {
            m_native = nativeFreeSpace;
            m_disposed = false;
            // Starts false, so this wrapper does not own the native free space unless
            // FreeUnmanagedResources is called.
            m_bdeleteUnmanaged = false;
        }

        private void wrapped_Dispose()
        {
            WDispose(false);
        }

        /// <summary>
        /// Use this function as it takes care of both deleting native and managed parts
        /// </summary>
        public void WDispose()
        {

            //force deletion of unmanaged object...
            WDispose(true); 
            System.GC.SuppressFinalize(this); 
        }

        /// <summary>
        /// Call this function if you want to delete the wrapper, but NOT the native object.
        /// </summary>
        public void DoNotFreeUnmanagedResources()
        {
            m_bdeleteUnmanaged = false;
        }
        public void FreeUnmanagedResources()
        {
            m_bdeleteUnmanaged = true;
        }
        #endregion

        /// <summary>
        /// Surface numbers are passed as double, matching the getters, and go to the native object
        /// unchecked.
        /// </summary>
        public unsafe void SetStartSurface(double surfaceNumber)
        {
            NativeMethods.BFS_SetStartSurface(m_native, surfaceNumber);
        }

        public unsafe void SetEndSurface(double surfaceNumber)
        {
            NativeMethods.BFS_SetEndSurface(m_native, surfaceNumber);
        }

        /// <summary>
        /// The height goes to the native object unchecked, and GetHeight returns whatever the
        /// native object holds.
        /// </summary>
        public unsafe void SetHeight(double height)
        {
            NativeMethods.BFS_SetHeight(m_native, height);
        }

        public unsafe double GetStartSurface()
        {
            double val = NativeMethods.BFS_GetStartSurface(m_native);
            return val;
        }

        public unsafe double GetEndSurface()
        {
            double val = NativeMethods.BFS_GetEndSurface(m_native);
            return val;
        }

        public unsafe double GetHeight()
        {
            double val = NativeMethods.BFS_GetHeight(m_native);
            return val;
        }

        /// <summary>
        /// Hands out the raw pointer, which can be freed on disposal if FreeUnmanagedResources was
        /// called.
        /// </summary>
        public unsafe CBaseFreeSpace* Native
        {
            get
            {
                return m_native;
            }
        }

        /// <summary>
        /// Always 0 here; derived wrappers override it to report their own kind.
        /// </summary>
        public virtual int Type
        {
            get
            {
                int type = 0;
                return type;
            }
        }

        /// <summary>
        /// property DetailedImplName
        /// </summary>
        public virtual string DetailedImplementationName
        {
            get
            {
                string name = ImplementationName;
                return name;
            }
        }

        /// <summary>
        /// The element's number on its reference line, given by the line when it lists its elements.
        /// </summary>
        public unsafe long ID
        {
            get { return CyvoVo.Novapoint.DomainSupport.Structure.NativeRecord.Get<int>(m_native, "ID"); }
        }

        public double StartChainage
        {
            get { return GetFromChainage(); }
            set { SetFromChainage(value); }
        }

        public double EndChainage
        {
            get { return GetToChainage(); }
            set { SetToChainage(value); }
        }

        /// <summary>
        /// property name CrucialParams
        /// </summary>
        public virtual string CrucialParameters
        {
            // the base kinds signal and require nothing of the others: no crucial parameters.
            get { return string.Empty; }
            set
            {
            }
        }

        /// <summary>
        /// property name description
        /// </summary>
        public virtual string Description
        {
            get { return GetElementDescription(); }
            set
            {
            }
        }

        /// <summary>
        /// property Name
        /// </summary>
        public virtual string Name
        {
            get { return GetName(); }
            set
            {
            }
        }

        #region standard_ND_operations
        // standard destroy procedure
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                wrapped_Dispose();
        }

        // standard dispose procedure
        public void Dispose()
        {
            // Dispose of resources held by this instance.
            Dispose(true);

            // Suppress finalization of this disposed instance.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
