/*
 * Reads a Networks section of a template XML into a NetworksTemplateFileInfo. Its path is the text
 * of the File child, resolved against CurrentFilenameFolder. The section handler claims only the
 * Networks tag.
 */
using System;
using System.IO;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Wizard
{
    public class NetworkFileSectionHandler : SectionHandlerBase
    {
        #region Public constants

        public const string TAG_NETWORKS = "Networks";
        public const string TAG_FILE = "File";
        #endregion

        #region Public Methods

        /// <summary>
        /// Follows the same rule as the NCP reader. It returns null for a null node or another tag
        /// name, takes the last File child and ignores everything else. A rooted File text replaces
        /// the folder in Path.Combine, so &lt;File&gt;D:\n.xml&lt;/File&gt; stays D:\n.xml while
        /// n.xml becomes the template folder plus n.xml.
        /// </summary>
        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            NetworksTemplateFileInfo ret = null;
            var filename = "";
            if (xNode == null) return ret;

            if (xNode.LocalName == TAG_NETWORKS)
            {
                foreach (XmlNode node in xNode.ChildNodes)
                {
                    switch (node.LocalName)
                    {
                        case TAG_FILE:
                            // InnerText joins all text beneath the node without trimming, so
                            // whitespace around the name becomes part of the path.
                            filename = node.InnerText;
                            break;
                        default:
                            break;

                    }
                }
                ret = new NetworksTemplateFileInfo(Path.Combine(CurrentFilenameFolder, filename));
            }
            return ret;
        }

        public override object Read(XmlNode xNode)
        {
            // Passes null args; reading does not depend on them.
            return Read(xNode, null);
        }

        protected override void RegisterSupportedObjectTypes()
        {
        }

        protected override void RegisterSupportedTags()
        {
            m_SupportedTags.Add(TAG_NETWORKS);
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

    public class NetworkFileApplier : DataApplier
    {
        #region DataApplier Members

        public override void Apply(object data, object receiver)
        {
        }

        #endregion DataApplier Members
    }

    #region FileInfo classes

    /// <summary>
    /// Holds the resolved path as a FileInfo. The parameterless constructor passes null to the
    /// base.
    /// </summary>
    internal class NetworksTemplateFileInfo : TemplateFileInfoBase
    {
        public NetworksTemplateFileInfo() : base(null)
        {
        }

        public NetworksTemplateFileInfo(FileInfo fileInfo) : base(fileInfo)
        {
        }

        public NetworksTemplateFileInfo(string filename) : base(new FileInfo(filename))
        {
        }
    }

    #endregion FileInfo classes
}
