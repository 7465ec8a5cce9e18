/*
 * Reads and writes a Uris XML element holding two feature catalog list addresses plus owner and
 * producer names, as a QcFeatureCatalogInfo. Only those four values pass through the section; the
 * other info fields keep their defaults after Read and are not written.
 */
using System;
using System.Xml;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Wizard.QuadriCommunity
{
	internal class QcFeatureCatalogSectionHandler : SectionHandlerBase
	{  
		public const string TAG_URIS = "Uris";
		public const string ATTR_OFFICIALFEATURECATALOGS = "officialFeatureCatalogs";
		public const string ATTR_CUSTOMIZEDFEATURECATALOGS = "customizedFeatureCatalogs";
		private const string ATTR_OWNER = "owner";
		private const string ATTR_PRODUCER = "producer";

		protected override void RegisterSupportedTags()
		{
			m_SupportedTags.Add(TAG_URIS);
		}

		/// <summary>
		/// Registers no object types, leaving the supported type list empty.
		/// </summary>
		protected override void RegisterSupportedObjectTypes()
		{
			
		}

		public override object Read(XmlNode xNode)
		{
			return Read(xNode, null);
		}

		public override object Read(XmlNode xNode, SectionReadArgs args)
		{		
			// Non-element nodes such as text have null Attributes, so they are rejected here with
			// ArgumentNullException before the element test is reached.
			if (xNode.Attributes == null) throw new ArgumentNullException("Attributes","Node attributes cannot be null.");
			if(!(xNode is XmlElement xElement)) throw new ArgumentException("Not a XML Element", nameof(xNode));

			// Both list addresses must be present and absolute or the Uri constructor throws;
			// owner and producer become empty strings when absent.
			return new QcFeatureCatalogInfo
			{
				OfficialFeatureCatalogs = new Uri(xElement.GetAttribute(ATTR_OFFICIALFEATURECATALOGS)),
				CustomizedFeatureCatalogs = new Uri(xElement.GetAttribute(ATTR_CUSTOMIZEDFEATURECATALOGS)),
				Owner = xElement.GetAttribute(ATTR_OWNER),
				Producer = xElement.GetAttribute(ATTR_PRODUCER),
			};
		}

		public override void Write(object obj, XmlWriter writer)
		{
			Write(obj, writer, null);
		}

		public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
		{
			if (!(obj is QcFeatureCatalogInfo info)) throw new ArgumentException("Not a QcFeatureCatalogInfo", nameof(obj));
			if (writer == null) throw new ArgumentNullException(nameof(writer));

			writer.WriteStartElement(TAG_URIS);
			writer.WriteAttributeString(ATTR_OFFICIALFEATURECATALOGS, info.OfficialFeatureCatalogs.ToString());
			writer.WriteAttributeString(ATTR_CUSTOMIZEDFEATURECATALOGS, info.CustomizedFeatureCatalogs.ToString());
			// Null owner or producer are written as empty attributes, matching what Read returns
			// when they are absent.
			writer.WriteAttributeString(ATTR_OWNER, info.Owner ?? string.Empty);
			writer.WriteAttributeString(ATTR_PRODUCER, info.Producer ?? string.Empty);
			writer.WriteEndElement();
		}
	}
}
