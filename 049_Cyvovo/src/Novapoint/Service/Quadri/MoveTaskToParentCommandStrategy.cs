/*
 * Command strategy that extends ServerCommandInvokerStrategy with its own log4net logger and a
 * dispose chain. Public Dispose calls Dispose(true), which runs DisposeManaged, and that in turn
 * calls the empty DisposeUnmanaged, so disposal currently releases nothing.
 */
using log4net;
using System;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class MoveTaskToParentCommandStrategy : ServerCommandInvokerStrategy, IDisposable
	{
		#region Constructors
		public MoveTaskToParentCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(MoveTaskToParentCommandStrategy));
		}
		#endregion Constructors

		#region Destructor
		private void DisposeManaged() {
			DisposeUnmanaged();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		private void DisposeUnmanaged() {
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing) {
				DisposeManaged();
				return;
			}
			DisposeUnmanaged();
		}

		/// <summary>
		/// Sealed, so subclasses change disposal only by overriding Dispose(bool), not this entry
		/// point.
		/// </summary>
		public sealed override void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion Destructor

		#region Local variables
		protected log4net.ILog m_log;
		#endregion Local variables
	}
}
