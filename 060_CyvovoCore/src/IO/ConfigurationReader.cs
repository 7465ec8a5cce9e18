/*
 * Reads the configuration XML. From an IO element it finds the ModelFactories child in the
 * Cyvovo.Core.IO.Config namespace, and for each element beneath it asks
 * ApplicationBase.DataManager to create a model factory from that element's ClassID attribute.
 * LoadFile loads a whole document and sends its root element down the same Load path.
 */
using System;
using System.Reflection;
using System.Xml;
using log4net;

using Cyvovo.Core.Model;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.IO
{
	internal class ConfigurationReader
	{
		private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private XmlNamespaceManager m_namespaceManager = null;
		private ConfigurationManager m_ConfigManager = null;

		private ConfigurationReader()
		{

		}

		public ConfigurationReader(ConfigurationManager manager)
		{
			m_ConfigManager = manager;
		}

		#region ConfigFile_Deserialize
		public void LoadFile(string configFile)
		{
			XmlDocument configDoc = new XmlDocument();
			configDoc.Load(configFile);
			// The root element must itself be named IO for anything to be parsed.
			Load(configDoc.DocumentElement, "");
		}
		#endregion

		/// <summary>
		/// Returns false only for a null node. A node whose local name is not IO is skipped but
		/// still reports true, as does a completed parse.
		/// </summary>
		public bool Load(XmlNode ioNode, string componentType)
		{
			if (ioNode == null) { return false; }

			if (ioNode.LocalName.CompareTo("IO") == 0)
			{
				// The namespace manager is rebuilt on each such Load from the name table of that
				// node's document.
				m_namespaceManager = new XmlNamespaceManager(ioNode.OwnerDocument.NameTable);

				// Assigns URI to the root namespace. 
				m_namespaceManager.AddNamespace("Cyvovo.Core.IO.Config", "Cyvovo.Core.IO.Config");

				// Only the first matching child is used. A missing one yields null, which
				// ParseModelFactories ignores.
				XmlNode modelFactoriesNode = ioNode.SelectSingleNode("Cyvovo.Core.IO.Config:ModelFactories", m_namespaceManager);
				ParseModelFactories(modelFactoriesNode);
			}
			return true;
		}


		public ConfigurationManager ConfigManager { get { return m_ConfigManager; } }

		#region Parsing each declaration of ModelFactory in Configuration file and instanciate it.
		private void ParseModelFactories(XmlNode modelFactoriesNode)
		{
			if (modelFactoriesNode == null) { return; }
			XmlNodeList modelFactoriesChildrens = modelFactoriesNode.ChildNodes;

			if (modelFactoriesChildrens == null) { return; }
			foreach (XmlNode modelFactoryNode in modelFactoriesChildrens)
			{
				ParseModelFactory(modelFactoryNode);
			}
		}

		private void ParseModelFactory(XmlNode modelFactoryNode)
		{
			if (modelFactoryNode == null) { return; }
			// Text, comment and whitespace children stop here, so only elements reach the factory
			// call.
			if (modelFactoryNode.NodeType != XmlNodeType.Element) { return; }
			XmlAttributeCollection attributes = modelFactoryNode.Attributes;

			// Stays empty when the element has no ClassID attribute; all other attributes are
			// ignored.
			string classID = "";
			IModelFactory modelFactory;

			foreach (XmlAttribute attr in attributes)
			{
				string name = attr.LocalName;
				switch (name)
				{
					case "ClassID":
						classID = attr.Value;
						break;
					default:
						break;
				}
			}

			modelFactory = ApplicationBase.DataManager.CreateModelFactory(classID);
		}

		#endregion

	}
}
