/*
 * Deletes the last NumLines lines of a FileContent by removing over and over at one fixed
 * position, the first line of the tail.
 */
using System;

namespace PriveLiaClassLibrary.PointCloudImport
{
	public class RemoveTrailingLinesCommand
		: FormatCommandBase
	{
		public RemoveTrailingLinesCommand()
		{
		}

		public RemoveTrailingLinesCommand(int numLines)
			: this()
		{
			m_NumLines = numLines;
		}

		public override void Execute(FileContent content)
		{
			if(null == content)
				return;

			// With 10 lines and NumLines 3, index is 7, and three removals at 7 leave 7 lines.
			// NumLines 15 on 10 lines is clamped to index 0, and the bounds check stops the loop
			// once all 10 lines are gone.
			var index = content.Count - NumLines; 
			if (index < 0)
				index = 0;
			for (var i = 0; i < NumLines; i++)
			{
				// check not to exceed bounds
				if (index >= content.Count)
					break;

				content.RemoveAt(index);
			}
		}

		public override string Name
		{
			get { return "Remove Trailing Lines"; }
		}

		#region Public Members

		public int NumLines
		{
			get { return m_NumLines; }
			set
			{
				if (value != m_NumLines)
				{
					m_NumLines = value;
					NotifyChanged();
				}
			}
		}

		public override string ToString()
		{
			// The count is added only when the command belongs to a script; otherwise just the
			// name is shown.
			if (null != Script)
			{
				return String.Format("{0} : {1}", base.ToString(), NumLines);
			}
			return base.ToString();
		}

		#endregion

		public override FormatCommandBase Clone()
		{
			return new RemoveTrailingLinesCommand(NumLines);
		}

		private int m_NumLines;
	}
}
