/*
 * Carries type-registry settings from a template into model creation. TypeRegistrySectionHandler
 * reads the owner, producer and pid attributes of a TypeRegistry element into a TypeRegistryInfo.
 * TypeRegistryApplier then copies those values onto the ProjectArgs of a QuadriCreateModelArgs
 * receiver.
 */
using System;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Wizard
{
#region FileInfo classes
    /// <summary>
    /// Plain value holder. Read stores 0 as the id when the pid attribute is absent or empty.
    /// </summary>
    internal class TypeRegistryInfo
    {
        public TypeRegistryInfo()
        {
            TypeRegistryId = 0;
            Owner = null;
            Producer = null;
        }
        public TypeRegistryInfo(int typeRegistryId, string owner = null, string producer = null)
        {
            TypeRegistryId = typeRegistryId;
            Owner = owner;
            Producer = producer;
        }

        public int TypeRegistryId { get; set; }
        public string Owner { get; set; }
        public string Producer { get; set; }
    }
#endregion FileInfo classes

    public class TypeRegistryApplier : DataApplier
    {
        /// <summary>
        /// Does nothing unless both the data and receiver types match. The id is always copied, so
        /// a template without a pid sets TypeRegistryId to 0. Owner and producer replace existing
        /// values only when non-empty, so owner="" keeps the current Owner.
        /// </summary>
        public override void Apply(object data, object receiver)
        {
            var typeRegInfo = data as TypeRegistryInfo;
            var qmadata = receiver as QuadriCreateModelArgs;
            if (qmadata != null && typeRegInfo != null)
            {
                qmadata.ProjectArgs.TypeRegistryId = typeRegInfo.TypeRegistryId;
                if (!String.IsNullOrEmpty(typeRegInfo.Owner))
                    qmadata.ProjectArgs.Owner = typeRegInfo.Owner;
                if (!String.IsNullOrEmpty(typeRegInfo.Producer))
                    qmadata.ProjectArgs.Producer = typeRegInfo.Producer;
            }
        }
    }

    public class TypeRegistrySectionHandler : SectionHandlerBase
    {
        private const string ATTR_OWNER = "owner";
        private const string ATTR_PRODUCER = "producer";
        private const string ATTR_PID = "pid";

        /// <summary>
        /// Unlike the file section readers, a null node throws here. The node must also be an
        /// element, because values come from its attributes.
        /// </summary>
        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            if (xNode == null) throw new ArgumentNullException("xNode");
            var element = xNode as XmlElement;
            if (element == null) throw new ArgumentException("Not a XML Element", "xNode");

            // GetAttribute returns an empty string for an absent attribute, so owner and producer
            // are never null here.
            var owner = element.GetAttribute(ATTR_OWNER);
            var producer = element.GetAttribute(ATTR_PRODUCER);
            var pid = element.GetAttribute(ATTR_PID);

            var trid = 0;
            // An empty or missing pid leaves trid at 0. A non-numeric value such as "12a", or one
            // outside the Int32 range, throws with the offending text in the message.
            if (!String.IsNullOrEmpty(pid))
            {
                if (!Int32.TryParse(pid, out trid))
                {
                    string errMsg = String.Format("Invalid PID in Template XML ({0})", pid);
                    throw new ArgumentException(errMsg, "xNode");
                }
            }

            return new TypeRegistryInfo(trid, owner, producer);
        }

        public override object Read(XmlNode xNode)
        {
            // Delegates with null args; attribute reading does not use them.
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

        public override void Write(object obj, System.Xml.XmlWriter writer)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
