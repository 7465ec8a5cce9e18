/*
 * Reads the owner, producer and pid attributes of a TypeRegistry element into a
 * FeatureCatalogueGeneratorInfo; both Write overloads throw.
 */
namespace Cyvovo.Novapoint.Wizard
{
	using System;
	using System.Xml;
	using Cyvovo.Core.Configuration;

	/// <summary>
    /// Handles Excel template XML, used for starting the DornenexFou
    /// </summary>
    public class FeatureCatalogueGeneratorSectionHandler : SectionHandlerBase
    {
        private const string ATTR_OWNER = "owner";
        private const string ATTR_PRODUCER = "producer";
        private const string ATTR_PID = "pid";

        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            if (xNode == null) throw new ArgumentNullException(nameof(xNode));

            XmlElement node = xNode as XmlElement;
			if (node == null) throw new ArgumentException("Not a XML Element", "xNode");

			// XmlElement.GetAttribute returns an empty string for a missing attribute, so owner
			// and producer are never null here.
			string owner = node.GetAttribute(ATTR_OWNER);
            string producer = node.GetAttribute(ATTR_PRODUCER);

			string pidValue = node.GetAttribute(ATTR_PID);
			// A missing or empty pid leaves the id at 0, while a present value that is not an
			// integer, such as pid="x", throws instead of falling back to 0.
			int pid = 0;
			if (!string.IsNullOrEmpty(pidValue))
			{
				if (!int.TryParse(pidValue, out pid))
				{
					string msg = string.Format("Invalid PID in Template XML ({0})", pidValue);
					throw new ArgumentException(msg, "xNode");
				}
			}

			return new FeatureCatalogueGeneratorInfo(pid, owner, producer);
		}

        public override object Read(XmlNode xNode)
        {
            return Read(xNode, null);
        }

        protected override void RegisterSupportedObjectTypes()
        {
        }

        protected override void RegisterSupportedTags()
        {
            m_SupportedTags.Add("TypeRegistry");
        }

        public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void Write(object obj, XmlWriter writer)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
