// Stand-in for CefSharp, the Chromium browser engine: IRequestContext (CefSharp), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>
    /// The cache and settings a browser shares with others.
    /// </summary>
    public interface IRequestContext
    {
    }
}
