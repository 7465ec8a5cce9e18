/*
 * Declares print, print preview and page setup, each paired with a bool query of the same name
 * prefixed with Can.
 */
namespace Cyvovo.Core.UI
{
    public interface IPrintSupport
    {
        void Print();
        bool CanPrint();
        void ShowPrintPreview();
        bool CanShowPrintPreview();
        void ShowPageSetup();
        bool CanShowPageSetup();
    }
}
