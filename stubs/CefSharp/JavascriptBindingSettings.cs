// Stand-in for CefSharp, the Chromium browser engine: JavascriptBindingSettings (CefSharp), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>
    /// How objects are bound: with legacy binding, every registered object is there from the page's start.
    /// </summary>
    public class JavascriptBindingSettings
    {
        public bool LegacyBindingEnabled { get; set; }
    }
}
