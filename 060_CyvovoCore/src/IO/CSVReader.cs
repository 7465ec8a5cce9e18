using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Cyvovo.Core.IO
{
	/// <summary>
	/// Reads comma separated values as <see cref="CSVWriter"/> writes them: one record a line, a quoted field may
	/// hold commas, doubled quotes and line breaks.
	/// </summary>
	public class CSVReader
	{
		private readonly TextReader m_Reader;

		public CSVReader(TextReader reader)
		{
			m_Reader = reader;
		}

		/// <summary>
		/// Reads the next record's fields; null at the end of the text.
		/// </summary>
		public List<string> ReadData()
		{
			string line = m_Reader.ReadLine();
			if (line == null)
				return null;
			var fields = new List<string>();
			var field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; ; i++)
			{
				if (i == line.Length)
				{
					string next = quoted ? m_Reader.ReadLine() : null;
					if (next == null)
						break;
					field.Append('\n');
					line = next;
					i = -1;
					continue;
				}
				char c = line[i];
				if (quoted)
				{
					if (c != '"')
						field.Append(c);
					else if (i + 1 < line.Length && line[i + 1] == '"')
						field.Append(line[++i]);
					else
						quoted = false;
				}
				else if (c == '"')
					quoted = true;
				else if (c == ',')
				{
					fields.Add(field.ToString());
					field.Clear();
				}
				else
					field.Append(c);
			}
			fields.Add(field.ToString());
			return fields;
		}

		public void Close()
		{
			m_Reader.Close();
		}
	}
}
