/*
 * Event data that names the task type a change affected. SoftChange starts false and can be set by
 * whoever raises the event. The U1 marshalling attributes make that bool a one-byte value across
 * native interop.
 */
using System;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
	public class QuadriTaskTypeEventArgs : EventArgs
	{
		private ITaskType m_AffectedTaskType;
		private bool m_SoftChange;

		public QuadriTaskTypeEventArgs(ITaskType affectedTaskType)
		{
			this.AffectedTaskType = affectedTaskType;
			this.SoftChange = false;
		}

		public ITaskType AffectedTaskType
		{
			get { return m_AffectedTaskType; }
			set { m_AffectedTaskType = value; }
		}

		public bool SoftChange
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_SoftChange; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { m_SoftChange = value; }
		}
	}
}
