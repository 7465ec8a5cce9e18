/*
 * Strips spaces, tabs and NUL characters from both ends of each field and leaves inner whitespace
 * alone; for example "  1.5\t" becomes "1.5".
 */
using System;

namespace PriveLiaClassLibrary.PointCloudImport
{
	public class TrimSpacesCommand
		: FormatCommandBase
	{
		// special characters to remove
		private static char[] MASK = new char[]{' ', '\t', '\0'};

		public TrimSpacesCommand()
		{
		}

		public override void Execute(FileContent content)
		{
			if (null == content)
				return;

			foreach (FileLine line in content)
			{
				// if result is empty then line is comment. skip.
				if (line.Result.Count > 0)
				{
					for (var i = 0; i < line.Result.Count; i++)
					{
						var text = line.Result[i];
						line.Result[i] = text.Trim(MASK);
					}	
				}
				else
				{
					// A line with no fields gets its whole trimmed raw line as one field, so after
					// this step every line has at least one field.
					line.Result.Add(line.Line.Trim(MASK));
				}		
			}
		}

		public override string Name
		{
			get { return "Trim spaces"; }
		}

		public override FormatCommandBase Clone()
		{
			return new TrimSpacesCommand();
		}
	}
}
