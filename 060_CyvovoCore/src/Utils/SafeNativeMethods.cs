/*
 * Declares a P/Invoke to StrCmpLogicalW in shlwapi.dll, which compares two Unicode strings and
 * treats runs of digits as numbers, so that "file2" sorts before "file10".
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Cyvovo.Core.Utils
{
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static class SafeNativeMethods
    {
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        public static extern int StrCmpLogicalW(string psz1, string psz2);

    }
}
