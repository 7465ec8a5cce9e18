using System;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
	/// <summary>
	/// Class which holds information about some of the values to be given to ITaskPerformer
	/// </summary>
	public class BeforeTaskPerformArgs
	{
		/// <summary>
		/// Lets a listener cancel a task run or force read-only mode before the performer starts;
		/// both flags start false.
		/// </summary>
		private bool m_Cancel;
		private bool m_UseReadOnlyMode;
		private QuadriTaskDefinition m_TaskBeeingPerformed;
		private ToolActivationArgs m_ToolActivationArgs;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="taskBeeingPerformed">The QuadriTaskDefinition of the task that is performed</param>
		/// <param name="toolActivationArgs">The ToolActivationArgs that is used when running task. </param>
		public BeforeTaskPerformArgs(QuadriTaskDefinition taskBeeingPerformed, ToolActivationArgs toolActivationArgs)
		{
			m_TaskBeeingPerformed = taskBeeingPerformed;
			m_ToolActivationArgs = toolActivationArgs;

			// The fields are set before these checks, but a throw still prevents any use of an
			// instance with a null argument.
			if (null == taskBeeingPerformed)
			{
				throw new ArgumentNullException("taskBeeingPerformed");
			}
			if (null == toolActivationArgs)
			{
				throw new ArgumentNullException("toolActivationArgs");
			}
			Cancel = false;
			UseReadOnlyMode = false;
		}

		/// <summary>
		/// Cancel execution of the task or not.
		/// Default set to false.
		/// </summary>
		public bool Cancel
		{
			get { return m_Cancel; }
			set { m_Cancel = value; }
		}

		/// <summary>
		/// If set to true, the task will run in read only mode. 
		/// Default set to false.
		/// </summary>
		public bool UseReadOnlyMode
		{
			get { return m_UseReadOnlyMode; }
			set { m_UseReadOnlyMode = value; }
		}

		/// <summary>
		/// The QuadriTaskDefinition of the task that is performed
		/// </summary>
		public QuadriTaskDefinition TaskBeeingPerformed
		{
			get { return m_TaskBeeingPerformed; }
		}

		/// <summary>
		/// The ToolActivationArgs that is used when running task.
		/// </summary>
		public ToolActivationArgs ToolActivationArgs
		{
			get { return m_ToolActivationArgs; }
		}
	}
}
