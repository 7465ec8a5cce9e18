using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BaseFreeSpace
    {
        /// <summary>
        /// A new zone: unnamed, on no line, 0 to 0. The wrapper does not own it (a zone is handed
        /// to its reference line).
        /// </summary>
        public unsafe BaseFreeSpace() : this(NativeMethods.BFS_New())
        {
        }

        /// <summary>
        /// A copy of the zone with all its values, for another reference line to take.
        /// </summary>
        public unsafe BaseFreeSpace CloneElement()
        {
            return new BaseFreeSpace(NativeMethods.BFS_Clone(m_native));
        }

        public unsafe string GetName()
        {
            return NativeMethods.BFS_GetName(m_native);
        }

        public unsafe void SetName(string name)
        {
            NativeMethods.BFS_SetName(m_native, name);
        }

        public unsafe double GetFromChainage()
        {
            return NativeMethods.BFS_GetFromChainage(m_native);
        }

        public unsafe void SetFromChainage(double chainage)
        {
            NativeMethods.BFS_SetFromChainage(m_native, chainage);
        }

        public unsafe double GetToChainage()
        {
            return NativeMethods.BFS_GetToChainage(m_native);
        }

        public unsafe void SetToChainage(double chainage)
        {
            NativeMethods.BFS_SetToChainage(m_native, chainage);
        }

        public unsafe int GetRefLineNo()
        {
            return NativeMethods.BFS_GetRefLineNo(m_native);
        }

        public unsafe void SetRefLineNo(int refLineNo)
        {
            NativeMethods.BFS_SetRefLineNo(m_native, refLineNo);
        }

        /// <summary>
        /// The text the zone is listed with among the line's elements.
        /// </summary>
        public unsafe string GetElementDescription()
        {
            return NativeMethods.BFS_GetElementDescription(m_native);
        }

        /// <summary>
        /// The native class of the element.
        /// </summary>
        public string ImplementationName
        {
            get { return "CBaseFreeSpace"; }
        }

        /// <summary>
        /// Frees the native free space zone once, and only when this wrapper owns it.
        /// </summary>
        private unsafe void WDispose(bool disposing)
        {
            if (!m_disposed && m_native != null && m_bdeleteUnmanaged)
                NativeHeap.Delete(m_native);
            m_native = null;
            m_disposed = true;
        }
    }
}
