/*
 * Wraps a native cross-connection group pointer for managed callers. Each method passes the stored
 * pointer to a Module1 function and turns the result into a managed value or wrapper. Element
 * lookups return null for a null native pointer, and otherwise a new BaseCrossConnection around
 * it. Disposal runs an empty managed-release step and then hands off to the base class.
 */
namespace structure
{
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public unsafe partial class CrossConnectionGroup : CBaseStructureElementWrapper
    {
        /// <summary>
        /// Set once in the constructor and passed unchanged to every Module1 call; no method here
        /// checks it for null.
        /// </summary>
        private CyvoVo.Novapoint.DomainSupport.Structure.CCrossConnectionGroup* m_native;
        private bool m_deleteNative;

        public CrossConnectionGroup(CyvoVo.Novapoint.DomainSupport.Structure.CCrossConnectionGroup* pCCG, [MarshalAs(UnmanagedType.U1)] bool bDeleteNative)
        {
            // Stays false only if an assignment below throws, in which case the finally block
            // disposes the base before the exception leaves the constructor.
            bool flag = false;
            try
            {
                this.m_native = pCCG;
                this.m_deleteNative = bDeleteNative;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        private void ReleaseManaged()
        {
        }

        public CyvoVo.Novapoint.DomainSupport.Structure.CCrossConnectionGroup* GetNative()
        {
            CyvoVo.Novapoint.DomainSupport.Structure.CCrossConnectionGroup* nativeRef = this.m_native;
            return nativeRef;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool RemoveCrossConnection(int iIndex, CrossConnectionSortSequence_e eSeq) {
            Module1.kam(this.m_native, iIndex, (CyvoVo.Novapoint.DomainSupport.Structure.CrossConnectionSortSequence_e) eSeq);
            // The result is true whenever Module1.kam returns; nothing from that call is read.
            bool flag = true;
            return flag;
        }

        public int GetNCrossConnections() {
            int num = Module1.kal(this.m_native);
            return num;
        }

        public BaseCrossConnection GetCrossConnectionAt(int iIndex) {
            BaseCrossConnection connection3;
            CyvoVo.Novapoint.DomainSupport.Structure.CBaseCrossConnection* connectionPtr = Module1.kak(this.m_native, iIndex);
            BaseCrossConnection connection2 = null;
            // A null native pointer yields null. Otherwise each call builds a new wrapper with
            // false as its second argument, so two calls with one index give two distinct objects.
            if (connectionPtr == null) {
                connection3 = null;
            } else {
                connection2 = new BaseCrossConnection(connectionPtr, false);
                connection3 = connection2;
            }
            return connection3;
        }

        public BaseCrossConnection GetCrossConnectionAt(int iIndex, CrossConnectionSortSequence_e eSeq) {
            BaseCrossConnection connection3;
            // eSeq reaches the native enum by a plain cast, so both enums must share the same
            // underlying values.
            CyvoVo.Novapoint.DomainSupport.Structure.CBaseCrossConnection* connectionPtr = Module1.kak(this.m_native, iIndex, (CyvoVo.Novapoint.DomainSupport.Structure.CrossConnectionSortSequence_e) eSeq);
            BaseCrossConnection connection2 = null;
            if (connectionPtr == null) {
                connection3 = null;
            } else {
                connection2 = new BaseCrossConnection(connectionPtr, false);
                connection3 = connection2;
            }
            return connection3;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // ReleaseManaged runs first, and the finally makes sure base.Dispose(true) still
                // runs if it throws.
                try
                {
                    this.ReleaseManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // The non-disposing path skips ReleaseManaged and only lets the base release its
                // part.
                base.Dispose(false);
            }
        }
    }
}
