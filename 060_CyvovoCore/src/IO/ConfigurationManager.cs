/*
 * Keeps one shared ConfigurationManager, created on first access to Instance. It owns one
 * ConfigurationReader and one ConfigurationWriter and passes load and save requests straight to
 * them, with the same arguments and result.
 */
using System.Xml;
using log4net.Config;

namespace Cyvovo.Core.IO
{
	internal class ConfigurationManager
	{
		public static ConfigurationManager Instance
		{
			get
			{
				if (m_Manager == null)
				{
					m_Manager = new ConfigurationManager();
				}
				return m_Manager;
			}
		}

		public bool LoadConfiguration(XmlNode xUiRoot, string componentType)
		{
			return m_ConfigReader.Load(xUiRoot, componentType);
		}

		public bool SaveConfiguration(XmlWriter xmlWriter, string componentType)
		{
			return m_ConfigWriter.Save(xmlWriter, componentType);
		}

		private ConfigurationManager()
		{
			// Both helpers receive this manager so they can reach it again through their
			// ConfigManager property.
			m_ConfigReader = new ConfigurationReader(this);
			m_ConfigWriter = new ConfigurationWriter(this);
		}

		private static ConfigurationManager m_Manager = null;
		private ConfigurationReader m_ConfigReader = null;
		private ConfigurationWriter m_ConfigWriter = null;
	}
}
