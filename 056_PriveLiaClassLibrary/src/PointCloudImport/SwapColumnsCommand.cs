/*
 * Exchanges two fields on each parsed line. Column1 and Column2 are zero-based positions in
 * FileLine.Result, and editing either one raises Changed.
 */
using System;

namespace PriveLiaClassLibrary.PointCloudImport
{
	public class SwapColumnsCommand
		: FormatCommandBase
	{
		public SwapColumnsCommand()
		{
		}

		public SwapColumnsCommand(int column1, int column2)
			: this()
		{
			m_Column1 = column1;
			m_Column2 = column2;
		}

		#region Public Members		

		public int Column1
		{
			get { return m_Column1; }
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
			get { return m_Column2; }
			set
			{
				if (value != m_Column2)
				{
					m_Column2 = value;
					NotifyChanged();
				}
			}
		}
		#endregion

		public override void Execute(FileContent content)
		{
			if (null == content)
			{
				return;
			}

			// A negative position turns this step into a no-op for the whole content.
			if (Column1 < 0 || Column2 < 0)
			{
				return;
			}

			// A swap needs Result.Count to be greater than the larger position; columns 0 and 3
			// need at least 4 fields. Shorter lines are left unchanged.
			var numColumns = Math.Max(Column1, Column2);

			foreach (FileLine line in content)
			{
				// if result is empty then line is comment. skip.
				if (line.Result.Count > 0)
				{
					// check if we have enough columns
					if ((line.Result.Count > 0) && (line.Result.Count > numColumns))
					{
						var temp = line.Result[Column1];
						line.Result[Column1] = line.Result[Column2];
						line.Result[Column2] = temp;
					}
				}
			}
		}

		public override string Name
		{
			get
			{
				String res = "Swap Columns";
				// Shows the positions one-based: the defaults 0 and 1 give "Swap Columns 1 and 2
				// ", with a trailing space.
				return String.Format("{0} {1} and {2} ", res, Column1 + 1, Column2 + 1);
			}
		}
		
		public override String ToString()
		{
			return Name;
		}
		
		public override FormatCommandBase Clone()
		{
			return new SwapColumnsCommand(Column1, Column2);
		}
		
	
		#region Private Members

		private int m_Column1;
		/// <summary>
		/// The defaults 0 and 1 mean a new command swaps the first two fields.
		/// </summary>
		private int m_Column2 = 1;
		#endregion
	}
}
