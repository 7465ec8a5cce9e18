/*
 * Implements IVPSLogger by forwarding the message and optional exception for each level to one
 * static log4net logger named after this class.
 */
using System;
using System.Reflection;
using log4net;
using CyvovoWebServices.VPS;

namespace Cyvovo.Core.Log
{
    public class VpsLog4NetLogger : IVPSLogger
    {
        /// <summary>
        /// The static logger instance.
        /// </summary>
        private static readonly ILog s_Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The exception defaults to null, so callers can log a plain message.
        /// </summary>
        public void Debug(string msg, Exception ex = null) { s_Log.Debug(msg, ex); }
        public void Error(string msg, Exception ex = null) { s_Log.Error(msg, ex); }
        public void Fatal(string msg, Exception ex = null) { s_Log.Fatal(msg, ex); }
        public void Info(string msg,  Exception ex = null) { s_Log.Info(msg, ex);  }
        public void Warn(string msg,  Exception ex = null) { s_Log.Warn(msg, ex);  }
    }
}
