using System;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.PointCloudImport
{
	/// <summary>
	/// Base of the controls that edit one format command of a text format script. Each derived
	/// control names the command type it edits and shows the command it is given.
	/// </summary>
	public class FormatCommandControl : UserControl
	{
		private FormatCommandBase m_Command;

		/// <summary>
		/// The type of command this control edits; null in the base control, which edits none.
		/// </summary>
		public virtual Type CommandType
		{
			get { return null; }
		}

		/// <summary>
		/// Only the exact runtime type matches; a subclass of CommandType is not supported.
		/// </summary>
		public bool SupportsCommand(FormatCommandBase command)
		{
			if (command == null)
				return false;
			return command.GetType() == this.CommandType;
		}

		/// <summary>
		/// The command shown. Setting another command calls OnCommandChanged.
		/// </summary>
		public FormatCommandBase Command
		{
			get { return m_Command; }
			set
			{
				if ((object)value != (object)m_Command)
				{
					m_Command = value;
					this.OnCommandChanged();
				}
			}
		}

		public virtual void OnCommandChanged()
		{
		}
	}
}
