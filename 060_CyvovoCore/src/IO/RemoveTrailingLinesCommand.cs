/*
 * Removes the last NumLines lines of a FileContent, or all of them when it has fewer.
 */
namespace Cyvovo.Core.IO
{
	public class RemoveTrailingLinesCommand : FormatCommandBase
	{
		public RemoveTrailingLinesCommand() : base()
		{
		}
		public RemoveTrailingLinesCommand(int numLines) : this()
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

			int start = System.Math.Max(0, content.Count - NumLines);
			for (int l = 0; l < NumLines; l++)
			{
				if (start >= content.Count)
				{
					break;
				}
				content.RemoveAt(start);
			}
		}

		public override string Name
		{
			get
			{
				return Cyvovo.Core.Properties.Resources.ScriptCommandName_RemoveTrailingLines;
			}
		}

		public override string ToString()
		{
			if (Script != null)
			{
				return string.Format("{0} : {1}", base.ToString(), NumLines);
			}
			return base.ToString();
		}

		public override FormatCommandBase Clone()
		{
			return new RemoveTrailingLinesCommand(NumLines);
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
