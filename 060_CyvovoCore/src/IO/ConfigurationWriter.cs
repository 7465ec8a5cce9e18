/*
 * Serves the manager's save requests and keeps a reference back to the manager that created it.
 * Save returns true for any writer and component type without writing to the writer.
 */
using System.Reflection;
using System.Xml;
using log4net;

namespace Cyvovo.Core.IO
{
	internal class ConfigurationWriter
	{
		private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private ConfigurationManager m_ConfigManager = null;

		private ConfigurationWriter()
		{
		}

		public ConfigurationWriter(ConfigurationManager manager)
		{
			m_ConfigManager = manager;
		}

		#region Save() and  file  writer
		public bool Save(XmlWriter xmlWriter, string componentType)
		{
			return true;
		}
		#endregion

		public ConfigurationManager ConfigManager { get { return m_ConfigManager; } }
	}
}
