/*
 * Counts task definitions whose type tag is null, empty or whitespace only, and logs each one with
 * its type ID; unlike the attachment check, deleted tasks are validated and counted too.
 */
using System;
using log4net;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
	internal class TaskTypeTagValidator
	{
		private static ILog m_Log = LogManager.GetLogger(typeof(TaskTypeTagValidator));
		private int m_FailedCount;
		private int m_ValidatedTasksCount;


		public void Validate(QuadriTaskDefinition task)
		{
			if (null == task)
			{
				throw new ArgumentNullException("task");
			}
			if (string.IsNullOrWhiteSpace(task.TaskTypeTag))
			{
				m_FailedCount++;
				LogInvalidTask(task);
			}
			// Incremented for every task, whether it failed or not.
			m_ValidatedTasksCount++;
		}

		public int FailedCount
		{
			get { return m_FailedCount; }
		}
		public int ValidatedTasksCount
		{
			get { return m_ValidatedTasksCount; }
		}

		private void LogInvalidTask(QuadriTaskDefinition task)
		{
			m_Log.ErrorFormat("The task '{0}' is invalid (unknown) [Id:{1}]", task, task.TaskTypeID);
		}

	}
}
