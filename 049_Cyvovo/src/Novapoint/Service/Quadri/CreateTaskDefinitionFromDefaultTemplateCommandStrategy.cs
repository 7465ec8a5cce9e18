/*
 * Pairs a server command invoker strategy with a log4net logger and a dispose chain. Dispose()
 * runs Dispose(true), which runs ReleaseManaged and, through it, ReleaseUnmanaged.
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
    public class CreateTaskDefinitionFromDefaultTemplateCommandStrategy : ServerCommandInvokerStrategy, IDisposable
    {
        protected log4net.ILog m_log;

        public CreateTaskDefinitionFromDefaultTemplateCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(CreateTaskDefinitionFromDefaultTemplateCommandStrategy));
        }

        /// <summary>
        /// Calling ReleaseUnmanaged here means an explicit dispose covers both kinds of resources,
        /// while the false branch of Dispose(bool) covers only unmanaged ones.
        /// </summary>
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
        /// Sealed, so subclasses cannot replace this entry point and hook cleanup through
        /// Dispose(bool) instead.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
