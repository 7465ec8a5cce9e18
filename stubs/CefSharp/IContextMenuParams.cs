// Stand-in for CefSharp, the Chromium browser engine: IContextMenuParams (CefSharp), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>
    /// Where a context menu was asked for.
    /// </summary>
    public interface IContextMenuParams
    {
    }
}
