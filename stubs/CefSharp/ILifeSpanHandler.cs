// Stand-in for CefSharp, the Chromium browser engine: ILifeSpanHandler (CefSharp), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>
    /// Handles the opening and closing of a browser's pop-up windows.
    /// </summary>
    public interface ILifeSpanHandler
    {
    }
}
