/*
 * Eight-byte unmanaged value holding one long field; InvokeTicket passes the struct's address on
 * to Module1.anr.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeCallTicket
{
    private long m_ptr;

    [SpecialName]
    public static unsafe void InvokeTicket(NativeCallTicket* instance)
    {
        Module1.anr(instance);
    }
}
