/*
 * Checks the attachment files of task definitions against the disk and keeps running counts that a
 * caller reads after a series of Validate calls. For each task that is not deleted, it resolves
 * the attachment paths against the base path given at construction. Each missing file is reported
 * to both the user log and the log4net log. When correction was enabled, it makes each existing
 * file's read-only attribute match the task's ReadOnly flag. The counters add up over the life of
 * the instance and are never reset.
 */
using System;
using System.IO;
using log4net;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
	internal class AttachmentValidator
	{
		/// <summary>
		/// Every instance shares this logger, which the UserLog property fetches on first use, so
		/// it stays null until a missing attachment is reported.
		/// </summary>
		private static IUserLog m_UserLog = null;
		private static ILog m_Log = LogManager.GetLogger(typeof(AttachmentValidator));
		/// <summary>
		/// Counts missing attachment files, not failing tasks: a task with two missing files adds
		/// two.
		/// </summary>
		private int m_FailedCount;
		private int m_ValidatedTasksCount;
		private int m_ValidatedFilesCount;
		private int m_ReadOnlyAttributeCorrectionCount;
		private bool m_ApplyReadOnlyAttributeCorrection;
		private string m_BasePath;


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="basePath">Base path for the attachment files used when validating.</param>
		/// <param name="applyReadOnlyAttributeCorrection">
		/// If set to true read only file attributes will be compared to the task read only flags and corrected when missmatched.
		/// </param>
		public AttachmentValidator(string basePath, bool applyReadOnlyAttributeCorrection)
		{
			m_ApplyReadOnlyAttributeCorrection = applyReadOnlyAttributeCorrection;
			m_BasePath = basePath;

			if (null == basePath)
			{
				throw new ArgumentNullException("basePath");

			}
		}


		public void Validate(QuadriTaskDefinition task)
		{
			if (null == task)
			{
				throw new ArgumentNullException("task");
			}
			// Deleted tasks are skipped entirely and raise no counter, not even
			// ValidatedTasksCount.
			if (!task.IsDeleted)
			{
				foreach (string attachmentFilename in TaskAttachmentInfo.Create(task, m_BasePath).Attachments)
				{
					if (!File.Exists(attachmentFilename))
					{
						m_FailedCount++;
						LogMissingAttachment(attachmentFilename, task);
					}
					else if (m_ApplyReadOnlyAttributeCorrection)
					{
						FileAttributes attributes = File.GetAttributes(attachmentFilename);
						if (attributes.HasFlag(FileAttributes.ReadOnly))
						{
							// The attribute is known to be set at this point, so XOR clears only
							// the ReadOnly bit and keeps the rest, e.g. ReadOnly|Archive becomes
							// Archive.
							if (!task.ReadOnly)
							{
								//Task is not read only. Read only attribute missmatch. File attributes correction: Remove read only attribute
								File.SetAttributes(attachmentFilename, attributes ^ FileAttributes.ReadOnly);
								m_ReadOnlyAttributeCorrectionCount++;
								m_Log.ErrorFormat("The read-only attribute of task attachment '{0}' of task '{1}' didn't match the read-only flag of the task. Read-only attribute reset.", attachmentFilename, task);
							}
						}
						else
						{
							if (task.ReadOnly)
							{
								//Task is read only. Read only attribute missmatch. File attributes correction: Apply read only attribute
								File.SetAttributes(attachmentFilename, attributes | FileAttributes.ReadOnly);
								m_ReadOnlyAttributeCorrectionCount++;
								m_Log.ErrorFormat("The read-only attribute of task attachment '{0}' of task '{1}' didn't match the read-only flag of the task. Read-only attribute set.", attachmentFilename, task);
							}
						}
					}
					// Also reached for missing files, so ValidatedFilesCount includes the files
					// that were added to FailedCount.
					m_ValidatedFilesCount++;
				}
				m_ValidatedTasksCount++;
			}
		}



		public int FailedCount
		{
			get { return m_FailedCount; }
		}
		public int ValidatedTasksCount
		{
			get { return m_ValidatedTasksCount; }
		}
		public int ValidatedFilesCount
		{
			get { return m_ValidatedFilesCount; }
		}
		public int ReadOnlyAttributeCorrectionCount
		{
			get { return m_ReadOnlyAttributeCorrectionCount; }
		}


		private void LogMissingAttachment(string attachmentFileName
			, QuadriTaskDefinition task)
		{
			UserLogItem logItem = new UserLogItem(910001
				, String.Format(ErrorMessages.TaskAttachmentMissing
				, Path.GetFileName(attachmentFileName)
				, task));
			logItem.DetailedText = attachmentFileName;
			this.UserLog.Error(logItem);

			Guid guid = task.GUID;
			m_Log.ErrorFormat("The task attachment '{0}' of task '{1}' was not found [Guid:{2}]", attachmentFileName, task, guid);
		}

		private IUserLog UserLog
		{
			get
			{
				if (null == m_UserLog)
				{
					m_UserLog = QuadriModel.ConfigurationParams.UserLoggerProvider.GetUserLogger(typeof(AttachmentValidator));
				}
				return m_UserLog;
			}
		}
	}
}
