namespace Cyvovo.Novapoint.Wizard
{
    using System;
    using System.ComponentModel.Design.Serialization;
    using System.IO;
    using System.Xml;
    using Cyvovo.Core.Configuration;
    using Cyvovo.Core.Templates;

    /// <summary>
    /// Handles start-polygon file name XML element within a Cyvovo Template, <see cref="TemplateFileHandler"/>
    /// </summary>
    public class FeatureFileSectionHandler : 
        SectionHandlerBase
    {
        public const string TAG_FEATURES = "Features";
        public const string TAG_FILE = "File";
        
        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            XmlElement node = xNode as XmlElement;
            // Returns null for a node with any other name instead of throwing.
            if (node == null || node.Name != TAG_FEATURES) return null;

            // Name of file with features, relative to folder where template is loaded from
            string fileName = node.GetTextOfRequiredChildElement(TAG_FILE);
            // The file path is resolved against the folder the template was loaded from.
            FeaturesTemplateFileInfo template = new FeaturesTemplateFileInfo(Path.Combine(this.CurrentFilenameFolder, fileName));

            return template;
        }

        public override object Read(XmlNode xNode)
        {
            return Read(xNode, null);
        }

        /// <summary>
        /// Registers object types the section handler is capable of reading from templates
        /// </summary>
        protected override void RegisterSupportedObjectTypes()
        {
        }

        /// <summary>
        /// Adds tags that the section handler supports to the m_SupportedTags list property
        /// </summary>
        protected override void RegisterSupportedTags()
        {
            m_SupportedTags.Add(TAG_FEATURES);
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

    /// <summary>
    /// Custom template file info to separate templates from each other in our template factory
    /// </summary>
    class FeaturesTemplateFileInfo : TemplateFileInfoBase
    {
        public FeaturesTemplateFileInfo()
            : base()
        {
        }

        public FeaturesTemplateFileInfo(FileInfo fileInfo)
            : base(fileInfo)
        {
        }

        public FeaturesTemplateFileInfo(string filename)
            : base(new FileInfo(filename))
        {
        }
    }
}
