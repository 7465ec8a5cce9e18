using System.Collections.Generic;

namespace Cyvovo.Core.IO
{
	/// <summary>
	/// Implementation of an ETL console.
	/// </summary>
	public interface IInfoLogger
	{
		/// <summary>
		/// Add an ETLInfoLogItem to the ETL log, without hint.
		/// </summary>
		/// <param name="level">The error level of the InfoLogItem.</param>
		/// <param name="message">The message to be displayed in the InfoLogItem, e.g. 'Attribute not ok'.</param>
		void Add (InfoLogLevel level, string message);

		/// <summary>
		/// Add an InfoLogItem to the ETL log, with hint.
		/// </summary>
		/// <param name="level">The error level of the InfoLogItem.</param>
		/// <param name="message">The message to be displayed in the InfoLogItem, e.g. 'Attribute not ok'.</param>
		/// <param name="hint">Additional hints about the InfoLogItem, e.g. Line: 500 Column 18012342 in file "C:/xml1234.xml".</param>
		void Add (InfoLogLevel level, string message, string hint);
		
		/// <summary>
		/// Clear the ETL log.
		/// </summary>
		void Clear ();

		/// <summary>
		/// The number of errors in the ETL log.
		/// </summary>
		int NoOfErrors { get; }

		/// <summary>
		/// The InfoLogItems in the ETL log.
		/// </summary>
		List<InfoLogItem> LogList { get; }
	}
}
