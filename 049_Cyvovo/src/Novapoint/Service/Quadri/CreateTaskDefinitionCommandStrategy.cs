/*
 * Gives a server command invoker strategy its own log4net logger and the dispose pattern.
 * Dispose() calls Dispose(true), and both branches of Dispose(bool) end in ReleaseUnmanaged.
 */
using log4net;
using System;
using System.Runtime.ExceptionServices;
using Cyvovo.Novapoint.Service;
using Cyvovo.Core.Exceptions;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class CreateTaskDefinitionCommandStrategy : ServerCommandInvokerStrategy, IDisposable
    {
        /// <summary>
        /// Protected so derived strategies can log through it. Because the constructor uses typeof
        /// rather than GetType(), the logger name stays this class's name even for subclasses.
        /// </summary>
        protected log4net.ILog m_log;

        public CreateTaskDefinitionCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(CreateTaskDefinitionCommandStrategy));
        }

        private void ReleaseManaged()
        {
            ReleaseUnmanaged();
        }

        private void ReleaseUnmanaged()
        {
        }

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

        /// <summary>
        /// Sealed, so derived classes extend cleanup by overriding Dispose(bool) instead.
        /// SuppressFinalize stops any pending finalizer once explicit cleanup has run.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
