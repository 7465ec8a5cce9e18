using System;

namespace Cyvovo.Core.ClrUtilities
{
    /// <summary>
    /// Owns the engine's native draw visitor for a managed draw visitor, and frees it when it is reset to
    /// another one or disposed.
    /// </summary>
    public sealed unsafe class gu : IDisposable
    {
        private nvdb.util.DrawNVDBVisitorBase* m_Pointer;

        public gu(nvdb.util.DrawNVDBVisitorBase* pointer)
        {
            m_Pointer = pointer;
        }

        /// <summary>The native draw visitor owned; null once released.</summary>
        public nvdb.util.DrawNVDBVisitorBase* get()
        {
            return m_Pointer;
        }

        /// <summary>Frees the native draw visitor owned and takes the one at <paramref name="pointer"/> (0 for none).</summary>
        public void reset(long pointer)
        {
            nvdb.util.DrawNVDBVisitorBase* next = (nvdb.util.DrawNVDBVisitorBase*)pointer;
            if (next != m_Pointer)
            {
                nvdb.NativeStore.Free(m_Pointer);
                m_Pointer = next;
            }
        }

        public void Dispose()
        {
            reset(0L);
        }
    }
}
