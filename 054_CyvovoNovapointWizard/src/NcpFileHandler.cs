/*
 * Turns an NCP section of a template XML into a file reference. The handler registers the NCP tag
 * and reads the text of the section's File child. It resolves that text against
 * CurrentFilenameFolder, the folder of the template currently being read, and wraps the resulting
 * path in an NcpTemplateFileInfo.
 */
using System;
using System.IO;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Wizard
{
    public class NcpFileSectionHandler : SectionHandlerBase
    {
        #region Public constants

        public const string TAG_NCP = "NCP";
        public const string TAG_FILE = "File";
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns null for a null node or for any node whose local name is not NCP. If several
        /// File children appear, the last one wins, and other children are ignored. With no File
        /// child the filename stays empty, so Path.Combine yields just the folder. For example,
        /// folder C:\T with &lt;File&gt;a.ncp&lt;/File&gt; gives C:\T\a.ncp.
        /// </summary>
        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            NcpTemplateFileInfo ret = null;
            var filename = "";
            if (xNode == null) return ret;

            if (xNode.LocalName == TAG_NCP)
            {
                foreach (XmlNode node in xNode.ChildNodes)
                {
                    switch (node.LocalName)
                    {
                        case TAG_FILE:
                            filename = node.InnerText;
                            break;
                        default:
                            break;

                    }
                }
                ret = new NcpTemplateFileInfo(Path.Combine(CurrentFilenameFolder, filename));
            }
            return ret;
        }

        /// <summary>
        /// Delegates with null args, which the two-argument Read never consults.
        /// </summary>
        public override object Read(XmlNode xNode)
        {
            return Read(xNode, null);
        }

        protected override void RegisterSupportedObjectTypes()
        {
        }

        protected override void RegisterSupportedTags()
        {
            m_SupportedTags.Add(TAG_NCP);
        }

        public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void Write(object obj, System.Xml.XmlWriter writer)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }

    #region FileInfo classes

    /// <summary>
    /// Wraps a FileInfo through TemplateFileInfoBase. The string constructor receives the combined
    /// path built by Read.
    /// </summary>
    internal class NcpTemplateFileInfo : TemplateFileInfoBase
    {
        public NcpTemplateFileInfo() : base(null)
        {
        }

        public NcpTemplateFileInfo(FileInfo fileInfo) : base(fileInfo)
        {
        }

        public NcpTemplateFileInfo(string filename) : base(new FileInfo(filename))
        {
        }
    }

    #endregion FileInfo classes
}
