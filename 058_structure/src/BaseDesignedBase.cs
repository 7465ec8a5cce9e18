using System;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    //-----------------------------------------------------------------------------
    // CLASS: BaseDesignedBase
    // Comments: Wrapper class for the unmanaged class CBaseDesignedBase
    //-----------------------------------------------------------------------------
    public partial class BaseDesignedBase : IBaseDesignedBaseWrapper, IDisposable, IRefLineEditorObject
    {

        private bool m_disposed;
        private bool m_bdeleteUnmanaged;

        private unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBaseDesignedBase* m_native;

        #region operations
        // construction/destruction
        public unsafe BaseDesignedBase(CBaseDesignedBase* nativeDesignedBase)
        {
            m_native = nativeDesignedBase;
            m_disposed = false;
            // Starts false, so this wrapper does not own the native designed base unless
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

        //			
        //		Standard Design Controller functions
        //		To be called from Design Controller (UI) after creating instance of this class

        public unsafe void SetBaseDesignMode(int iValue)
        {
            // This integer mode is stored separately from the boolean mode set by SetDesignMode.
            NativeMethods.BDDB_SetBaseDesignMode(m_native, iValue);
        }


        public unsafe void SetDesignMode(bool bValue)
        {
            NativeMethods.BDDB_SetDesignMode(m_native, bValue);
        }


        public unsafe int GetBaseDesignMode()
        {
            int retVal = NativeMethods.BDDB_GetBaseDesignMode(m_native);
            return retVal;
        }

        public unsafe bool GetDesignMode()
        {
            bool retVal = NativeMethods.BDDB_GetDesignMode(m_native);
            return retVal;
        }

        /// <summary>
        /// pRefLine must not be null. Its Native pointer is explicitly cast to CBaseRefLine* before
        /// the call, and the native return code is passed back unchanged.
        /// </summary>
        public unsafe int InitBaseDesign(RefLine pRefLine)
        {
            int retVal = NativeMethods.BDDB_InitBaseDesign(m_native, (CBaseRefLine*)pRefLine.Native);
            return retVal;
        }

        /// <summary>
        /// Should always be called after last function is called: QuitCompleteDesign
        /// </summary>
        public unsafe void ExitBaseDesign(bool bCancelled)
        {
            // bCancelled is passed straight through, so the native side decides what a cancelled
            // exit discards.
            NativeMethods.BDDB_ExitBaseDesign(m_native, bCancelled);
        }

        //			
        //		Standard Design Controller functions
        //		To be called from Design Controller (UI) during design process

        public unsafe int GetNUserExtraProfiles()
        {
            int iNProfiles = NativeMethods.BDDB_GetNUserExtraProfiles(m_native);
            return iNProfiles;
        }

        /// <summary>
        /// Returns the native result unchanged, so the caller must interpret what it means for a
        /// chainage that has no extra profile.
        /// </summary>
        public unsafe int FindProfileIndexOfExtraProfile(double dChainage)
        {
            int iProfileCount = NativeMethods.BDDB_FindProfileIndexOfExtraProfileA(m_native, dChainage);
            return iProfileCount;

        }

        /// <summary>
        /// Returns the native error code unchanged; the caller must check it.
        /// </summary>
        public unsafe int DeleteUserExtraProfileAtIndex(int iIndex)
        {
            int iError = NativeMethods.BDDB_DeleteUserExtraProfileAtIndex(m_native, iIndex);
            return iError;
        }

        public unsafe CBaseDesignedBase* Native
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
        /// property name possible valud dependent params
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
