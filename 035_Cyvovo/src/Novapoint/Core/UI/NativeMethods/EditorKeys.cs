namespace Cyvovo.Novapoint.Core.UI.NativeMethods
{
    /// <summary>
    /// The virtual key codes the editors read from key messages.
    /// </summary>
    internal static class EditorKeys
    {
        public const int VK_RETURN = 0x0D;
        public const int VK_ESCAPE = 0x1B;
        public const int VK_UP = 0x26;
        public const int VK_DOWN = 0x28;
    }
}
