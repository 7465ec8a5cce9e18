namespace Cyvovo.Novapoint.Core.UI.NativeMethods
{
    /// <summary>
    /// Window messages the editors send.
    /// </summary>
    internal enum WindowMessages
    {
        WM_KEYDOWN = 0x0100,
        WM_KEYUP = 0x0101
    }
}
