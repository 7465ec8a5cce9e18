/*
 * Eight-byte unmanaged value holding one long field; InvokeSlot passes the struct's address on to
 * Module1.anu.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeCallSlot
{
    private long m_ptr;

    [SpecialName]
    public static unsafe void InvokeSlot(NativeCallSlot* instance)
    {
        Module1.anu(instance);
    }
}
