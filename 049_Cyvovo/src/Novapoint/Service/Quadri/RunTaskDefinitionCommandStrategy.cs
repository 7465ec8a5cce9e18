/*
 * Server command strategy that gets a log4net logger for its own type and implements the dispose
 * pattern, with explicit disposal and finalization both going through Dispose(bool).
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class RunTaskDefinitionCommandStrategy : ServerCommandInvokerStrategy, IDisposable
    {

        /// <summary>
        /// Protected so subclasses log through the same logger, which the constructor creates.
        /// </summary>
        protected ILog m_log;

        public RunTaskDefinitionCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(RunTaskDefinitionCommandStrategy));
        }

        ~RunTaskDefinitionCommandStrategy()
        {
            Dispose(false);
        }

        #region Dispose / Finalize
        private void InternalDispose()
        {
            InternalDisposeHelper();
        }

        private void InternalDisposeHelper()
        {
        
        }

        /// <summary>
        /// disposing is true when called from Dispose() and false from the finalizer; both branches
        /// end in InternalDisposeHelper.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
        [MarshalAs(UnmanagedType.U1)]
        bool disposing)
        {
            if (disposing)
            {
                InternalDispose();
            }
            else
            {
                InternalDisposeHelper();
            }

        }

        public sealed override void Dispose()
        {
            Dispose(true);
            // Keeps the finalizer from calling Dispose(false) after explicit disposal.
            GC.SuppressFinalize(this);
        }
        #endregion
    
    }
}
