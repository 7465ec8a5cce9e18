/*
 * Declares cut, copy and paste, each paired with a bool query of the same name prefixed with Can.
 */
namespace Cyvovo.Core.UI
{
    public interface IClipboardSupport
    {
        void Cut();
        bool CanCut();
        void Copy();
        bool CanCopy();
        void Paste();
        bool CanPaste();
    }
}
