/*
 * Trims spaces, tabs and NUL characters from both ends of each field in every line's Result list.
 */
namespace Cyvovo.Core.IO
{
	public class TrimSpacesCommand : FormatCommandBase
	{
		public TrimSpacesCommand() : base()
		{
		}

		#region FormatCommandBase Members
		public override void Execute(FileContent content)
		{
			if (content == null)
			{
				return;
			}

			foreach (FileLine line in content)
			{
				if (line.Result.Count > 0)
				{
					for (int n = 0; n < line.Result.Count; n++)
					{
						string it = line.Result[n];
						line.Result[n] = it.Trim(MASK);
					}
				}
				else
				{
					// A line with no fields yet gets its whole trimmed Text as its only field, so
					// "  a\t" becomes the single field "a".
					line.Result.Add(line.Text.Trim(MASK));
				}
			}
		}

		public override string Name
		{
			get
			{
				return Cyvovo.Core.Properties.Resources.ScriptCommandName_TrimSpaces;
			}
		}

		public override FormatCommandBase Clone()
		{
			return new TrimSpacesCommand();
		}
		#endregion

		static private char[] MASK = { ' ', '\t', '\0' };
	}
}
