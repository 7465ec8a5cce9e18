// Stand-in for CyvovoWebServices.VPS.IVPSLogger of the web services client library: where the library writes its log.
using System;

namespace CyvovoWebServices.VPS
{
    public interface IVPSLogger
    {
        void Debug(string msg, Exception ex = null);
        void Error(string msg, Exception ex = null);
        void Fatal(string msg, Exception ex = null);
        void Info(string msg, Exception ex = null);
        void Warn(string msg, Exception ex = null);
    }
}
