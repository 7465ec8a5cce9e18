using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Cyvovo.Core.IO
{
	/// <summary>
	/// Writes comma separated values, one record a line: a field holding a comma, a quote or a line break is quoted,
	/// its quotes doubled.
	/// </summary>
	public class CSVWriter
	{
		private readonly TextWriter m_Writer;

		public CSVWriter(TextWriter writer)
		{
			m_Writer = writer;
		}

		/// <summary>
		/// Writes the fields as one record.
		/// </summary>
		public void WriteData(IEnumerable<string> fields)
		{
			m_Writer.WriteLine(string.Join(",", fields.Select(Quote)));
		}

		public void Close()
		{
			m_Writer.Close();
		}

		private static string Quote(string field)
		{
			field = field ?? string.Empty;
			return field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? field : "\"" + field.Replace("\"", "\"\"") + "\"";
		}
	}
}
