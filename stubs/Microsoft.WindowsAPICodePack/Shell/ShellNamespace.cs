// Stand-in for the Windows API Code Pack: ShellNamespace (Microsoft.WindowsAPICodePack.Shell), written from what our callers use.

namespace Microsoft.WindowsAPICodePack.Shell
{
    /// <summary>
    /// Our files import this namespace but use none of its types; this keeps the namespace in place.
    /// </summary>
    internal static class ShellNamespace
    {
    }
}
