// Stand-in for CefSharp, the Chromium browser engine: CefSettings (CefSharp.WinForms), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;

namespace CefSharp.WinForms
{
    /// <summary>
    /// The settings a Windows Forms program starts the browser engine with.
    /// </summary>
    public class CefSettings : CefSettingsBase
    {
    }
}
