using System;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    //-----------------------------------------------------------------------------
    // CLASS: FileScriptPair
    // Comments: Wrapper class for the unmanaged class CBaseFileScriptPair
    //-----------------------------------------------------------------------------
    public partial class FileScriptPair : IDisposable
    {
        protected bool m_Disposed;
        protected bool m_DeleteNativePointer;

        protected unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBaseFileScriptPair* m_Native;

        /// <summary>
        /// The numbers must match the native status codes, because VerificationStatus casts the
        /// native int straight to this enum.
        /// </summary>
        public enum FileVerified
        {
            FILEXISTENCE_NOTSET = 0,
            FILEXISTENCE_ABSENT = 1,
            FILEXISTENCE_FILEOK  = 2,
            // The same states under the names the scanner data import uses.
            NOT_VERIFIED = FILEXISTENCE_NOTSET,
            FAILED = FILEXISTENCE_ABSENT
        }

        #region operations
        // construction/destruction
        public unsafe FileScriptPair(CBaseFileScriptPair* native)
        {
            m_Native = native;
            m_Disposed = false;
            // Starts false, so by default the wrapper does not delete the native pair.
            m_DeleteNativePointer = false;
        }

        /// <summary>
        /// Copies only FileName and ScriptName into a pair made by the parameterless constructor.
        /// m_Native and the verification status are not copied.
        /// </summary>
        public FileScriptPair CloneElement()
        {
            FileScriptPair pClone = null;

            pClone = new FileScriptPair();
            pClone.FileName = FileName;
            pClone.ScriptName = ScriptName;

            return pClone;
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
        #endregion


        /// <summary>
        /// Rewrites the file name inside the native pair in place, so every wrapper holding the
        /// same pointer sees the change.
        /// </summary>
        public unsafe void MakeRelativeFileName()
        {
            NativeMethods.FileScriptPair_MakeRelativeFileName(m_Native);
        }

        public unsafe FileVerified VerificationStatus
        {
            get
            {
                FileVerified retVal = FileVerified.FILEXISTENCE_NOTSET;
                // A native value outside 0–2 becomes an unnamed FileVerified value rather than an
                // exception.
                int iRetVal = (int)NativeMethods.FileScriptPair_GetVerificationStatus(m_Native);   
                retVal = (FileVerified)iRetVal;
                return retVal;
            }
        }

        public unsafe CBaseFileScriptPair* Native
        {
            get
            {
                return m_Native;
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
