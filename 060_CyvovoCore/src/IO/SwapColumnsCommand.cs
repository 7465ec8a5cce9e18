/*
 * Swaps two zero-based fields in the Result list of every line of a FileContent. Lines too short
 * to hold both fields are left as they are. Column1 and Column2 default to the first two fields.
 */
namespace Cyvovo.Core.IO
{
	public class SwapColumnsCommand : FormatCommandBase
	{
		public SwapColumnsCommand() : base()
		{
		}
		public SwapColumnsCommand(int column1, int column2) : this()
		{
			m_Column1 = column1;
			m_Column2 = column2;
		}

		#region FormatCommandBase Members
		public override void Execute(FileContent content)
		{
			if (content == null)
			{
				return;
			}
			// A negative column turns the whole command into a no-op.
			if ((Column1 < 0) || (Column2 < 0)) { return; }
			int max = System.Math.Max(Column1, Column2);

			foreach (FileLine line in content)
			{
				// Example: columns 0 and 2 give max 2, so a line needs at least three fields and a
				// line with two is skipped. Equal columns leave every line unchanged.
				if ((line.Result.Count > 0) && (line.Result.Count > max))
				{
					string swap =line.Result[Column1];
					line.Result[Column1] = line.Result[Column2];
					line.Result[Column2] = swap;
				}
			}
		}

		public override string Name
		{
			get
			{
				string name = System.String.Format("{0}", Cyvovo.Core.Properties.Resources.ScriptCommandName_SwapColumns);
				// The name shows columns one-based, so the defaults display as 1 and 2.
				return System.String.Format("{0} {1} {2} {3}", name, Column1+1, Cyvovo.Core.Properties.Resources.ScriptCommandName_And, Column2+1);
			}
		}

		public override string ToString()
		{
			return Name;
		}

		public override FormatCommandBase Clone()
		{
			return new SwapColumnsCommand(Column1, Column2);
		}
		#endregion

		#region Methods
		public int Column1
		{
			get
			{
				return m_Column1;
			}
			set
			{
				if (value != m_Column1)
				{
					m_Column1 = value;
					NotifyChanged();
				}
			}
		}

		public int Column2
		{
			get
			{
				return m_Column2;
			}
			set
			{
				if (value != m_Column2)
				{
					m_Column2 = value;
					NotifyChanged();
				}
			}
		}

		private int m_Column1 = 0;
		private int m_Column2 = 1;
		#endregion
	}
}
