using log4net;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Beldalio.Core;
using quadlib = Cyvovo.Beldalio.Core;
using System;

namespace Cyvovo.Beldalio.Service.Quadri
{
	/// <summary>
	/// This is the command strategy that is executed when a <see cref="GetConnectedTasksCommand"/> is sent to the server from the client.
	/// </summary>
	public class GetConnectedTasksCommandStrategy : ServerCommandInvokerStrategy, IDisposable
	{
        #region class methods

        protected log4net.ILog m_log;

        /// <summary>
        /// Initializes a new instance of the GetConnectedTasksCommandStrategy class.
        /// </summary>
        public GetConnectedTasksCommandStrategy()
        {
            // The logger is named after this type, so log4net configuration can filter this
            // handler on its own.
            m_log = log4net.LogManager.GetLogger(typeof(GetConnectedTasksCommandStrategy));
        }

        private void DisposeManagedResources()
        {
        }

        /// <summary>
        /// Disposes resources, optionally using the dispose pattern.
        /// </summary>
        /// <param name="disposing">If disposing equals true, dispose all managed resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Nothing is held yet, so both branches end without releasing anything.
            if (disposing)
            {
                DisposeManagedResources();
            }
        }

        /// <summary>
        /// Sealed, so subclasses extend cleanup through Dispose(bool).
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
