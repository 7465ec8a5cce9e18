/*
 * Attaches a log4net logger and the dispose pattern to a server command invoker strategy. Disposal
 * flows from Dispose() to Dispose(true), then to ReleaseManaged, then to ReleaseUnmanaged.
 */
using log4net;
using Cyvovo.Novapoint.Service;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using System;
using System.Runtime.ExceptionServices;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class CreateTaskFolderCommandStrategy : ServerCommandInvokerStrategy, IDisposable
    {
        protected ILog m_log;

        public CreateTaskFolderCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(CreateTaskFolderCommandStrategy));
        }

        private void ReleaseManaged()
        {
            ReleaseUnmanaged();
        }

        private void ReleaseUnmanaged()
        {
        }

        /// <summary>
        /// Overridable hook for subclass cleanup. disposing is true on an explicit Dispose() call,
        /// and the false branch releases only unmanaged resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseManaged();
            }
            else
            {
                ReleaseUnmanaged();
            }
        }

        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
