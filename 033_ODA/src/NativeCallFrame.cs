/*
 * Eight-byte unmanaged value holding one long field; InvokeFrame passes the struct's address on to
 * Module1.aop.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeCallFrame
{
    private long _prodMsgPtr;

    [SpecialName]
    public static unsafe void InvokeFrame(NativeCallFrame* instance)
    {
        Module1.aop(instance);
    }
}
