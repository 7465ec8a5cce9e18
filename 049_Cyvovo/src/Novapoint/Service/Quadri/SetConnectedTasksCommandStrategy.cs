/*
 * Command strategy that sets up a per-type log4net logger and follows the dispose pattern.
 * Dispose() calls Dispose(true) and then suppresses finalization.
 */
using Cyvovo.Novapoint.Service;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class SetConnectedTasksCommandStrategy : ServerCommandInvokerStrategy, System.IDisposable
	{
		protected log4net.ILog m_log;

		public SetConnectedTasksCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(SetConnectedTasksCommandStrategy));
		}

		private void disposeManaged()
		{
		}

		/// <summary>
		/// Only an explicit dispose reaches the managed cleanup.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				disposeManaged();
			}
		}

		public sealed override void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
