using System;
using System.Collections.Generic;
using System.Xml;

namespace Cyvovo.Core.IO
{
	/// <summary>
	/// A map configuration file: keys (a path of names joined by '|', e.g. "acadProperties|Layer") and the values
	/// given for each, as the file's Entry elements hold them: &lt;Map&gt;&lt;Entry Key="AcDbFace"&gt;&lt;Value&gt;3&lt;/Value&gt;&lt;/Entry&gt;&lt;/Map&gt;.
	/// </summary>
	public class ConfigFileForMap
	{
		private static log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private readonly Dictionary<string, List<string>> m_Values = new Dictionary<string, List<string>>();

		/// <summary>
		/// Reads the map file; a file that cannot be read leaves the map empty.
		/// </summary>
		public void OpenXmlConfigFileForMap(string fileName)
		{
			m_Values.Clear();
			try
			{
				var document = new XmlDocument();
				document.Load(fileName);
				foreach (XmlElement entry in document.DocumentElement.SelectNodes("Entry"))
				{
					var values = new List<string>();
					foreach (XmlElement value in entry.SelectNodes("Value"))
					{
						values.Add(value.InnerText.Trim());
					}
					m_Values[entry.GetAttribute("Key")] = values;
				}
			}
			catch (Exception e) when (e is XmlException || e is System.IO.IOException || e is UnauthorizedAccessException)
			{
				m_Log.Error("Cannot read the map file " + fileName, e);
			}
		}

		/// <summary>
		/// The <paramref name="number"/>th value (from 1) of the key; empty when the key or that value is not given.
		/// </summary>
		public string getValue(string key, int number)
		{
			List<string> values;
			return m_Values.TryGetValue(key, out values) && number >= 1 && number <= values.Count ? values[number - 1] : string.Empty;
		}
	}
}
