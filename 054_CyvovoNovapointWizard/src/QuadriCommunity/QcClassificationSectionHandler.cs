/*
 * Maps an Api XML element to and from a QcClassificationInfo. Read turns the element's uri
 * attribute into a Uri, and Write emits the same element and attribute from a stored info, so
 * written sections read back alike. The overloads without args pass null on.
 */
using System;
using System.Xml;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Wizard.QuadriCommunity
{
	internal class QcClassificationSectionHandler : SectionHandlerBase
	{
		public const string TAG_API = "Api";
		public const string ATTR_URI = "uri";

		protected override void RegisterSupportedTags()
		{
			m_SupportedTags.Add(TAG_API);
		}

		protected override void RegisterSupportedObjectTypes()
		{
			m_SupportedObjectTypes.Add(typeof(QcClassificationInfo));
		}

		public override object Read(XmlNode xNode)
		{
			return Read(xNode, null);
		}

		public override object Read(XmlNode xNode, SectionReadArgs args)
		{
			if (xNode == null) throw new ArgumentNullException(nameof(xNode));

			if(!(xNode is XmlElement xElement)) throw new ArgumentException("Not an XML element", nameof(xNode));

			// GetAttribute yields an empty string when uri is absent, and the Uri constructor then
			// throws UriFormatException, so a section without an absolute uri fails here rather
			// than returning an info.
			var attribute = xElement.GetAttribute(ATTR_URI);
			var apiUri = new Uri(attribute);
			return new QcClassificationInfo
			{
				ApiUri = apiUri
			};
		}

		public override void Write(object obj, XmlWriter writer)
		{
			Write(obj, writer, null);
		}

		public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
		{
			if (!(obj is QcClassificationInfo info)) throw new ArgumentException("Not a QcClassificationInfo", nameof(obj));
			if (writer == null) throw new ArgumentNullException(nameof(writer));

			writer.WriteStartElement(TAG_API);
			writer.WriteAttributeString(ATTR_URI, info.ApiUri.ToString());
			writer.WriteEndElement();
		}
	}
}
