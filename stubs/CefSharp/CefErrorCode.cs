// Stand-in for CefSharp, the Chromium browser engine: CefErrorCode (CefSharp), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace CefSharp
{
    public enum CefErrorCode
    {
    }
}
