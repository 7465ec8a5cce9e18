// Stand-in for CefSharp, the Chromium browser engine: CefSettings (CefSharp.WinForms), written from what our callers use.

namespace CefSharp.WinForms
{
    /// <summary>
    /// The settings a Windows Forms program starts the browser engine with.
    /// </summary>
    public class CefSettings : CefSettingsBase
    {
    }
}
