// Stand-in for CefSharp, the Chromium browser engine: IMenuModel (CefSharp), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>
    /// The items of a context menu.
    /// </summary>
    public interface IMenuModel
    {
        bool Clear();
    }
}
