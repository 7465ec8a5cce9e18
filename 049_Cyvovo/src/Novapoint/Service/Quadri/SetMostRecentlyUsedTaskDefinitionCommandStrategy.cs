/*
 * Command strategy that can mark a task definition as recently used by stamping its last execution
 * with the current local time. It sets up a log4net logger and follows the same dispose pattern,
 * where disposing runs the managed step, which then runs the unmanaged one.
 */
using System;
using System.Runtime.ExceptionServices;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class SetMostRecentlyUsedTaskDefinitionCommandStrategy : ServerCommandInvokerStrategy, IDisposable
	{
		protected log4net.ILog m_log;

		public SetMostRecentlyUsedTaskDefinitionCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(SetMostRecentlyUsedTaskDefinitionCommandStrategy));
		}

		private void disposeManaged()
		{
			disposeUnmanaged();
		}

		private void disposeUnmanaged()
		{
		}

		/// <summary>
		/// Returns false and changes nothing when the definition has no last execution. Otherwise
		/// it overwrites that execution's Time with the current time and returns true.
		/// </summary>
		private bool updateTaskDefinitionTimeAsRecentlyUsed(QuadriTaskDefinition taskDefinition)
		{
			if (null != taskDefinition.LastExecution)
			{
				DateTime lastExecution = (taskDefinition.LastExecution.Time = DateTime.Now);
				return true;
			}
			return false;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				disposeManaged();
				return;
			}
			disposeUnmanaged();
		}

		public sealed override void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
