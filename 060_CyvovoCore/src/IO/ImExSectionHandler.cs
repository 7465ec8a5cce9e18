/*
 * Reads the adapter sections of the import/export configuration. Read passes each Adapter element
 * to ParseAdapter, which loads the class named in its ClassID attribute by reflection and then
 * fills the new adapter from child elements. Each Parse helper reads one child element and falls
 * back to a default when it is missing, is not an element or lacks the attribute. ParseAdapter
 * turns their strings into numbers. Writing does nothing, and the handler keeps no state besides a
 * static logger.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using log4net;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.IO
{
	public class ImExSectionHandler : SectionHandlerBase
	{
		public override object Read(XmlNode xNode, SectionReadArgs args)
		{
			// Only elements whose local name is Adapter produce a result; any other node gives
			// null, so callers must allow for null.
			if (xNode.LocalName == ImExXmlTags.TAG_ADAPTER)
			{
				return ParseAdapter(xNode, args);
			}

			return null;
		}

		public override object Read(XmlNode xNode)
		{
			// With null args GetAdapterOptionsFileName finds no ImExArgs, so the adapter gets an
			// empty options file name.
			return Read(xNode, null);
		}

		/// <summary>
		/// Writes nothing; the two-argument overload forwards here, so this handler serialises no
		/// adapter configuration.
		/// </summary>
		public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
		{
		}

		public override void Write(object obj, XmlWriter writer)
		{
			Write(obj, writer, null);
		}

		private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public ImExAdapterManager AdapterManager
		{
			get
			{
				IService service = ServiceManager.Instance.GetService(typeof(ImExAdapterManager));
				return service as ImExAdapterManager;
			}
		}

		protected override void RegisterSupportedObjectTypes()
		{
		}

		protected override void RegisterSupportedTags()
		{
		}

		private static ImExFormatAdapterBase ParseAdapter(XmlNode xNode, SectionReadArgs sectionReadArgs)
		{
			ImExFormatAdapterBase adapter = null;
			if (xNode == null)
				return null;
			if (xNode.NodeType != XmlNodeType.Element)
				return null;

			// Only ClassID is read from the Adapter element's attributes; without it no type is
			// loaded and the method returns null.
			string ClassId = "";
			XmlAttributeCollection XmlAttrCol = xNode.Attributes;
			if (null != XmlAttrCol)
			{
				foreach (XmlAttribute xmlAttr in XmlAttrCol)
				{
					string xmlAttrName = xmlAttr.LocalName;

					switch (xmlAttrName)
					{
						case ImExXmlTags.TAG_ATTRIBUTE_CLASSID:
							ClassId = xmlAttr.Value;
							break;

						default:
							break;
					}
				}
			}

			XmlNode xnFormatPriority = xNode.SelectSingleNode(ImExXmlTags.TAG_FORMATPRIORITY);
			string prio = ParseFormatPriority(xnFormatPriority);

			//allow empty node, default to None
			if (prio == string.Empty)
			{
				// A missing FormatPriority element or value attribute leaves prio empty, which is
				// stored as the literal "None".
				prio = "None";
			}

			XmlNode xnFileSizeWarnLimit = xNode.SelectSingleNode(ImExXmlTags.TAG_FILESIZE_WARNING_LIMIT);
			string fwLimit = ParseFileSizeWarningLimit(xnFileSizeWarnLimit);

			if (fwLimit == string.Empty)
			{
				prio = "";
			}

			if (ClassId.Length > 0)
			{
				try
				{
					Type type;
					try
					{
						// With throwOnError true, a type that cannot be found or loaded throws; it
						// is logged as an error and type set to null, so a bad ClassID drops only
						// this adapter.
						type = Type.GetType(ClassId, true, true);
					}
					catch (System.Exception e)
					{
						m_Log.Error("Failed loading Adapter " + ClassId, e);
						type = null;
					}
					if (null != type)
					{
						// The as cast yields null for a class not derived from
						// ImExFormatAdapterBase; a constructor exception lands in the outer catch
						// and is logged at debug level.
						adapter = type.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null) as ImExFormatAdapterBase;
					}
				}
				catch (System.Exception e)
				{
					m_Log.Debug("Exception! Failed to get classID " + ClassId, e);
				}
			}

			if (adapter != null)
			{
				XmlNode xnReader = xNode.SelectSingleNode(ImExXmlTags.TAG_READER);
				// ParseReader and ParseWriter return null when their element is absent; the
				// adapter then holds a null proxy, so ReadEnabled or WriteEnabled reads false and
				// CreateReader or CreateWriter returns null.
				ImExFormatReaderProxy readerProxy = ParseReader(xnReader);

				XmlNode xnWriter = xNode.SelectSingleNode(ImExXmlTags.TAG_WRITER);
				ImExFormatWriterProxy writerProxy = ParseWriter(xnWriter);

				XmlNode xnTypeRegistry = xNode.SelectSingleNode(ImExXmlTags.TAG_TYPEREGISTRY);
				string typeRegistryID = ParseTypeRegistry(xnTypeRegistry);

				XmlNode xnFeatureComparison = xNode.SelectSingleNode(ImExXmlTags.TAG_FEATURECOMPARISON);
				adapter.FeatureComparison = ParseFeatureComparison(xnFeatureComparison);

				adapter.ReaderProxy = readerProxy;
				adapter.WriterProxy = writerProxy;

				if (readerProxy != null)
				{
					adapter.ReadEnabled = readerProxy.Enabled;
				}

				if (writerProxy != null)
				{
					adapter.WriteEnabled = writerProxy.Enabled;
				}

				int result;
				// Example: a TypeRegistryID of "42" gives 42, while "abc" or the default "0" gives
				// 0.
				bool success = int.TryParse(typeRegistryID, out result);

				adapter.TypeRegistryID = success ? result : 0;


				adapter.FormatPriority = prio;
				long fwLimitVal;
				// Example: "1048576" becomes 1048576; an empty or non-numeric limit becomes 0.
				bool fwResult = long.TryParse(fwLimit, out fwLimitVal);
				adapter.FileSizeWarningLimit = fwResult ? fwLimitVal : 0;
				adapter.OptionsFileName = GetAdapterOptionsFileName(sectionReadArgs);

				XmlNode xnSupportedReaderVersions = xNode.SelectSingleNode(ImExXmlTags.TAG_SUPPORTED_READER_VERSIONS);
				// Missing version lists become empty lists rather than null, so they can be
				// enumerated without a null check.
				if (xnSupportedReaderVersions != null)
				{
					adapter.SupportedReaderVersions = ParseVersions(xnSupportedReaderVersions);
				}
				else
				{
					adapter.SupportedReaderVersions = new List<string>();
				}

				XmlNode xnSupportedWriterVersions = xNode.SelectSingleNode(ImExXmlTags.TAG_SUPPORTED_WRITER_VERSIONS);
				if (xnSupportedWriterVersions != null)
				{
					adapter.SupportedWriterVersions = ParseVersions(xnSupportedWriterVersions);
				}
				else
				{
					adapter.SupportedWriterVersions = new List<string>();
				}
			}
			return adapter;
		}

		/// <summary>
		/// Returns the absolut path file name for the Adapters options xml file.
		/// </summary>
		/// <param name="sectionReadArgs">
		///  The full file name to the options file needs to
		///  be set in the OptionsFileName of the ImExArgs object.
		/// </param>
		/// <remarks>
		/// Will return
		///  some full path\pluginName.Config.options.xml file.
		/// </remarks>
		private static string GetAdapterOptionsFileName(SectionReadArgs sectionReadArgs)
		{
			// Only ImExArgs carries an options file name; any other args type, or null, yields an
			// empty string.
			ImExArgs ia = sectionReadArgs as ImExArgs;
			if (ia == null)
			{
				// default to empty path
				return string.Empty;
			}
			return ia.OptionsFileName;
		}

		private static ImExFormatReaderProxy ParseReader(XmlNode xNode)
		{
			// The proxy is created before the checks, but a missing or non-element node still
			// returns null rather than this empty proxy.
			ImExFormatReaderProxy readerProxy = new ImExFormatReaderProxy();
			if (xNode == null)
				return null;
			if (xNode.NodeType != XmlNodeType.Element)
				return null;

			string classID = "";
			bool enabled = false;

			XmlAttributeCollection XmlAttrCol = xNode.Attributes;
			if (null != XmlAttrCol)
			{
				foreach (XmlAttribute xmlAttr in XmlAttrCol)
				{
					string xmlAttrName = xmlAttr.LocalName;

					switch (xmlAttrName)
					{
						case ImExXmlTags.TAG_ATTRIBUTE_CLASSID:
							classID = xmlAttr.Value;
							break;
						case ImExXmlTags.TAG_ATTRIBUTE_ENABLED:
							// bool.TryParse accepts "true" or "false" in any letter case; any
							// other value leaves the reader disabled.
							if (!bool.TryParse(xmlAttr.Value, out enabled))
							{
								enabled = false;
							}
							break;
					}
				}
			}

			readerProxy.ClassID = classID;
			readerProxy.Enabled = enabled;

			return readerProxy;
		}

		private static ImExFormatWriterProxy ParseWriter(XmlNode xNode)
		{
			ImExFormatWriterProxy writerProxy = new ImExFormatWriterProxy();
			if (xNode == null)
				return null;
			if (xNode.NodeType != XmlNodeType.Element)
				return null;

			string classID = "";
			bool enabled = false;

			XmlAttributeCollection XmlAttrCol = xNode.Attributes;
			if (null != XmlAttrCol)
			{
				foreach (XmlAttribute xmlAttr in XmlAttrCol)
				{
					string xmlAttrName = xmlAttr.LocalName;

					switch (xmlAttrName)
					{
						case ImExXmlTags.TAG_ATTRIBUTE_CLASSID:
							classID = xmlAttr.Value;
							break;
						case ImExXmlTags.TAG_ATTRIBUTE_ENABLED:
							if (!bool.TryParse(xmlAttr.Value, out enabled))
							{
								enabled = false;
							}
							break;
					}
				}
			}

			writerProxy.ClassID = classID;
			writerProxy.Enabled = enabled;
			return writerProxy;
		}

		private static List<string> ParseVersions(XmlNode xNode)
		{
			List<string> versions = new List<string>();
			// Only direct children named Version count, each adding the value of its first child
			// node, normally its text, in document order.
			foreach (XmlNode x in xNode.ChildNodes)
			{
				if (x.Name == ImExXmlTags.TAG_VERSION)
				{
					versions.Add(x.FirstChild.Value);
				}
			}

			return versions;
		}

		private static string ParseTypeRegistry(XmlNode xNode)
		{
			// The default "0" is returned when the element or its TypeRegistryID attribute is
			// missing.
			string typeRegistryID = "0";
			if (xNode == null)
				return "0";
			if (xNode.NodeType != XmlNodeType.Element)
				return "0";

			XmlAttributeCollection XmlAttrCol = xNode.Attributes;
			if (null != XmlAttrCol)
			{
				foreach (XmlAttribute xmlAttr in XmlAttrCol)
				{
					string xmlAttrName = xmlAttr.LocalName;

					switch (xmlAttrName)
					{
						case ImExXmlTags.TAG_ATTRIBUTE_TYPEREGISTRY_ID:
							typeRegistryID = xmlAttr.Value;
							break;
					}
				}
			}
			return typeRegistryID;
		}

		private static bool ParseFeatureComparison(XmlNode xNode)
		{
			bool enabled = false;

			// A missing element, a non-element node, no attributes or an unparsable Enabled value
			// all leave feature comparison off.
			if (xNode == null || xNode.NodeType != XmlNodeType.Element)
			{
				return false;
			}

			XmlAttributeCollection XmlAttrCol = xNode.Attributes;
			if (null == XmlAttrCol)
			{
				return false;
			}

			foreach (XmlAttribute xmlAttr in XmlAttrCol)
			{
				string xmlAttrName = xmlAttr.LocalName;

				switch (xmlAttrName)
				{
					case ImExXmlTags.TAG_ATTRIBUTE_ENABLED:
						if (!bool.TryParse(xmlAttr.Value, out enabled))
						{
							enabled = false;
						}
						break;
				}
			}

			return enabled;
		}

		private static string ParseFormatPriority(XmlNode xNode)
		{
			// Empty means no priority is configured; ParseAdapter replaces it with "None".
			string prio = string.Empty;

			if (xNode == null)
				return prio;
			if (xNode.NodeType != XmlNodeType.Element)
				return prio;

			XmlAttributeCollection XmlAttrCol = xNode.Attributes;
			if (null != XmlAttrCol)
			{
				foreach (XmlAttribute xmlAttr in XmlAttrCol)
				{
					string xmlAttrName = xmlAttr.LocalName;

					switch (xmlAttrName)
					{
						case ImExXmlTags.TAG_ATTRIBUTE_FORMATPRIORITYVALUE:
							prio = xmlAttr.Value;
							break;
					}
				}
			}

			return prio;
		}

		private static string ParseFileSizeWarningLimit(XmlNode xNode)
		{
			// An empty result makes ParseAdapter set the warning limit to 0.
			string limit = string.Empty;

			if (xNode == null)
				return limit;

			if (xNode.NodeType != XmlNodeType.Element)
				return limit;

			XmlAttributeCollection XmlAttrCol = xNode.Attributes;
			if (null != XmlAttrCol)
			{
				foreach (XmlAttribute xmlAttr in XmlAttrCol)
				{
					string xmlAttrName = xmlAttr.LocalName;

					switch (xmlAttrName)
					{
						case ImExXmlTags.TAG_FILESIZE_WARNING_LIMITVALUE:
							limit = xmlAttr.Value;
							break;
					}
				}
			}

			return limit;
		}
	}
}
