namespace Cyvovo.Novapoint.Wizard
{
    using System;
    using System.Xml;
    using Cyvovo.Core.Configuration;

    /// <summary>
    /// Handles an AreaDefinition template XML section
    /// </summary>
    public class AreaDefinitionSectionHandler : 
        SectionHandlerBase
    {
        /// <summary>
        /// Tag name the handler supports
        /// </summary>
        public const string TAG_AREA_DEFINITION = "AreaDefinition";     


        /// <summary>
        /// Always returns null, so an AreaDefinition section gives no data to apply.
        /// </summary>
        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            return null;
        }

        public override object Read(XmlNode xNode)
        {
            return Read(xNode, null);
        }

        protected override void RegisterSupportedObjectTypes()
        {
        }

        /// <summary>
        /// Adds tags that the section handler supports to the m_SupportedTags list property
        /// </summary>
        protected override void RegisterSupportedTags()
        {
            // Registering the tag lets the section be recognised in a template even though its
            // content is ignored.
            m_SupportedTags.Add(TAG_AREA_DEFINITION);
        }

        public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
        {
            // Both Write overloads throw, so this handler can only be used for reading.
            throw new Exception("The method or operation is not implemented.");
        }

        public override void Write(object obj, XmlWriter writer)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
