/*
 * Command strategy that adds only a named log4net logger and a dispose chain to its
 * ServerCommandInvokerStrategy base. Dispose(true) runs DisposeManaged, which calls
 * DisposeUnmanaged, so both disposal paths end in the same empty cleanup method.
 */
using log4net;
using System;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class MarkTaskAsUpdateCommandStrategy : ServerCommandInvokerStrategy, IDisposable
	{
		#region Constructors
		public MarkTaskAsUpdateCommandStrategy()
		{
			m_log = LogManager.GetLogger(typeof(MarkTaskAsUpdateCommandStrategy));
		}
		#endregion Constructors

		#region Destructor
		void DisposeManaged() {
			DisposeUnmanaged();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		void DisposeUnmanaged() {
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			// With disposing true the method returns right after DisposeManaged, which already
			// reaches DisposeUnmanaged, so either path runs the unmanaged cleanup once.
			if (disposing) {
				DisposeManaged();
				return;
			}
			DisposeUnmanaged();
		}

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
