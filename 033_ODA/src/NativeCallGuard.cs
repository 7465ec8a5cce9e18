/*
 * Eight-byte unmanaged value holding one long field; InvokeGuard passes the struct's address on to
 * Module1.aoa.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeCallGuard
{
    private long m_externPtr;

    [SpecialName]
    public static unsafe void InvokeGuard(NativeCallGuard* instance)
    {
        Module1.aoa(instance);
    }
}
