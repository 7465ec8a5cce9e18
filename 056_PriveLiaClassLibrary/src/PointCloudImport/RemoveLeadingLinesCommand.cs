/*
 * Drops the first NumLines lines of a FileContent. Editing the count raises Changed, and ToString
 * shows the count only once the command belongs to a script.
 */
using System;

namespace PriveLiaClassLibrary.PointCloudImport
{
	public class RemoveLeadingLinesCommand
		: FormatCommandBase
	{
		public RemoveLeadingLinesCommand()          
		{
		}

		public RemoveLeadingLinesCommand(int numLines)
			: this()
		{
			m_NumLines = numLines;
		}

		public override void Execute(FileContent content)
		{
			if (null == content)
			{
				return;
			}

			// With 5 lines and NumLines 3, two lines are left. NumLines 10 on 4 lines empties the
			// content and then stops. Zero or a negative count removes nothing.
			for (var i = 0; i < NumLines; i++)
			{
				if (content.Count <= 0)
					break;

				content.RemoveAt(0);
			}
		}

		public override string Name
		{
			get { return "Remove Leading Lines"; }
		}

		public override string ToString()
		{
			if (null != Script)
			{
				return String.Format("{0} : {1}", base.ToString(), NumLines);
			}
			return base.ToString();
		}

		/// <summary>
		/// Only NumLines is copied; the copy has no Script and no Changed subscribers.
		/// </summary>
		public override FormatCommandBase Clone()
		{
			return new RemoveLeadingLinesCommand(NumLines);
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

		#endregion

		private int m_NumLines;
	}
}
