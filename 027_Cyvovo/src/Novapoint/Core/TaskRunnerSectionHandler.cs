/*
 * Reads a configuration XML section and turns each TaskRunner element into a registered task
 * runner. Read hands every element to ParseTaskRunner, which builds the object with
 * CreateTaskRunner and passes it to RegisterTaskRunner. An element is skipped without error when
 * its ClassID is empty, the type cannot be resolved, or the created object is not a TaskRunner.
 */
using System;
using System.Xml;

using Cyvovo.Core.Configuration;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// Configuration handler for Task Runners.
	/// </summary>
	public class TaskRunnerSectionHandler : ConfigurationSectionHandlerBase
	{
		private const string TAG_TASKRUNNERS = "TaskRunners";
		private const string TAG_TASKRUNNER = "TaskRunner";
		private const string TAG_ATTRIBUTE_CLASSID = "ClassID";

		#region Public Implementation

		public override void Read(XmlNode taskRunnersNode, string configurationContext)
		{
			XmlElement taskRunnersElement = taskRunnersNode as XmlElement;
			// GetElementsByTagName searches all descendants, not just direct children, so nested
			// TaskRunner elements are also picked up.
			if (null != taskRunnersElement)
				foreach (XmlElement taskRunnerElement in taskRunnersElement.GetElementsByTagName(TAG_TASKRUNNER))
					ParseTaskRunner(taskRunnerElement, configurationContext);
		}
		#endregion

		/// <summary>
		/// Parse task runner
		/// </summary>
		private void ParseTaskRunner(XmlElement taskRunnerElement, string configurationContext)
		{
			string classId = taskRunnerElement.GetAttribute(TAG_ATTRIBUTE_CLASSID);
			if (!String.IsNullOrEmpty(classId))
			{
				TaskRunner taskRunner = CreateTaskRunner(classId);
				if (null != taskRunner)
					RegisterTaskRunner(taskRunner);
			}
		}

		/// <summary>
		/// Create task runner
		/// </summary>
		private TaskRunner CreateTaskRunner(string classID)
		{
			// The second argument stops a failed lookup from throwing, and the third makes the
			// type-name match case-insensitive.
			Type type = Type.GetType(classID, false, true);
			if (null == type)
				return null;

			// Calls the type's public parameterless constructor; the 'as' cast gives null for a
			// type that is not a TaskRunner.
			return type.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null) as TaskRunner;
		}

		/// <summary>
		/// Register task runner
		/// </summary>
		private bool RegisterTaskRunner(TaskRunner taskRunner)
		{
			// Registration needs a configured model with a registry; otherwise the runner is
			// dropped and false is returned.
			if (!QuadriModel.IsConfigured)
				return false;

			ITaskPerformerRegistry taskRegistry = QuadriModel.ConfigurationParams.TaskPerformerRegistry;
			if (null == taskRegistry)
				return false;

			taskRegistry.Register(taskRunner);

			return true;
		}

	}
}
