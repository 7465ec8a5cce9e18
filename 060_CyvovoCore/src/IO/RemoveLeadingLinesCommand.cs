/*
 * Removes the first NumLines lines of a FileContent, stopping early when it runs out of lines.
 */
namespace Cyvovo.Core.IO
{
	public class RemoveLeadingLinesCommand : FormatCommandBase
	{
		public RemoveLeadingLinesCommand() : base()
		{
		}
		/// <summary>
		/// Sets the field directly, so constructing with a count raises no Changed event.
		/// </summary>
		public RemoveLeadingLinesCommand(int numLines) : this()
		{
			m_NumLines = numLines;
		}

		#region FormatCommandBase Members
		public override void Execute(FileContent content)
		{
			if (content == null)
			{
				return;
			}

			// Example: NumLines 3 on two lines removes both, then breaks on the empty content.
			// NumLines 0 or a negative value removes nothing.
			for (int l = 0; l < NumLines; l++)
			{
				if (content.Count <= 0)
				{
					break;
				}
				content.RemoveAt(0);
			}
		}

		public override string Name
		{
			get
			{
				return Cyvovo.Core.Properties.Resources.ScriptCommandName_RemoveLeadingLines;
			}
		}

		public override string ToString()
		{
			if (Script != null)
			{
				// The count is shown only while the command is attached to a script.
				return string.Format("{0} : {1}", base.ToString(), NumLines);
			}
			return base.ToString();
		}

		public override FormatCommandBase Clone()
		{
			return new RemoveLeadingLinesCommand(NumLines);
		}
		#endregion

		#region Methods
		public int NumLines
		{
			get
			{
				return m_NumLines;
			}
			set
			{
				if (value != m_NumLines)
				{
					m_NumLines = value;
					NotifyChanged();
				}
			}
		}

		private int m_NumLines = 0;
		#endregion
	}
}
