using System;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// Information about the object in the task perfomer start up, when event is triggered
	/// </summary>
	public class TaskPerformerEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor - sets the affected task performer
		/// </summary>
		/// <param name="affectedTaskPerformer">The added or removed task performer</param>
		public TaskPerformerEventArgs(ITaskPerformer affectedTaskPerformer)
		{
			// No null check, so the affected performer may be null.
			AffectedTaskPerformer = affectedTaskPerformer;
		}

		ITaskPerformer m_AffectedTaskPerformer;

		/// <summary>
		/// Gets and Sets the new task performer object
		/// </summary>
		/// <remarks>
		/// The task performer object is the only way to extracted then from the 
		/// given events. One could use a cast on that, but this could lead to
		/// potential exceptions.
		/// </remarks>
		public ITaskPerformer AffectedTaskPerformer
		{
			get { return m_AffectedTaskPerformer; }
			set { m_AffectedTaskPerformer = value; }
		}
	}
}
