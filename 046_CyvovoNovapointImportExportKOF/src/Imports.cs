using System;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.ImportExport.KOF
{
    /// <summary>
    /// The C runtime functions the KOF writer calls: blocks of unmanaged memory.
    /// </summary>
    internal static class Imports
    {
        /// <summary>
        /// A block of the given number of bytes; the caller owns it (Marshal.FreeHGlobal).
        /// </summary>
        public static unsafe void* malloc(ulong size)
        {
            return (void*)Marshal.AllocHGlobal(new IntPtr((long)size));
        }
    }
}
