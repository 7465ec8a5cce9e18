namespace structure
{
    public partial class FileScriptPair
    {
        /// <summary>
        /// A new pair of its own naming no file and no script.
        /// </summary>
        public unsafe FileScriptPair() : this(NativeMethods.FileScriptPair_New())
        {
            m_DeleteNativePointer = true;
        }

        /// <summary>
        /// The point file.
        /// </summary>
        public unsafe string FileName
        {
            get { return NativeMethods.FileScriptPair_GetFileName(m_Native); }
            set { NativeMethods.FileScriptPair_SetFileName(m_Native, value); }
        }

        /// <summary>
        /// The name of the format script the point file is read with.
        /// </summary>
        public unsafe string ScriptName
        {
            get { return NativeMethods.FileScriptPair_GetScriptName(m_Native); }
            set { NativeMethods.FileScriptPair_SetScriptName(m_Native, value); }
        }

        /// <summary>
        /// Frees the native pair once, and only when this wrapper owns it.
        /// </summary>
        private unsafe void WDispose(bool disposing)
        {
            if (!m_Disposed && m_Native != null && m_DeleteNativePointer)
                NativeMethods.FileScriptPair_Delete(m_Native);
            m_Native = null;
            m_Disposed = true;
        }
    }
}
