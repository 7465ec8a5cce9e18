using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Removes a Windows hook (user32); nonzero when it was removed.
    /// </summary>
    [DllImport("user32.dll")]
    internal static unsafe extern int UnhookWindowsHookEx(HHOOK__* hhk);
}
