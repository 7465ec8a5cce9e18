/*
 * Reads and writes the DesignProject XML element that describes a design project file in a
 * template. Read accepts only an element named DesignProject and fills a new DesignProjectFileInfo
 * through ParseDesignProject, which derived handlers also call. Write emits the same element with
 * one child per non-null value. Children are looked up by name, so their order in the file does
 * not matter when reading.
 */
using Cyvovo.Core.Configuration;
using System;
using System.IO;
using System.Xml;
using log4net;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class DesignProjectFileSectionHandler : SectionHandlerBase
    {
        #region Private static variables
        public const string TAG_DESIGN_PROJECT = "DesignProject";
        public const string TAG_FILE = "File";
        public const string TAG_EXT = "Ext";
        public const string TAG_REQUIRED_EXT = "RequiredExt";
        public const string TAG_OPTIONAL_EXT = "OptionalExt";
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(DesignProjectFileSectionHandler));
        #endregion

        /// <summary>
        /// Registers the single tag this handler claims; derived handlers inherit it.
        /// </summary>
        protected override void RegisterSupportedTags()
        {
            m_SupportedTags.Add(TAG_DESIGN_PROJECT);
        }

        protected override void RegisterSupportedObjectTypes()
        {
            m_SupportedObjectTypes.Add(typeof(DesignProjectFileInfo));
        }

        #region Read

        /// <summary>
        /// Delegates to the two-argument overload, which is virtual, so a derived handler that
        /// overrides only that overload also serves this call.
        /// </summary>
        public override object Read(XmlNode xNode)
        {
            return Read(xNode, null);
        }

        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            if (xNode == null)
                throw new ArgumentNullException(nameof(xNode));

            XmlElement element = xNode as XmlElement;
            // A wrong node kind or name is logged against the template file being read and yields
            // null instead of throwing.
            if (element == null || element.LocalName != TAG_DESIGN_PROJECT)
            {
                m_Log.ErrorFormat("XML node is not a {0} element. Template file: {1}", TAG_DESIGN_PROJECT,
                    CurrentFilename);
                return null;
            }

            DesignProjectFileInfo projectInfo = new DesignProjectFileInfo();
            ParseDesignProject(element, projectInfo);

            return projectInfo;
        }

        protected void ParseDesignProject(XmlElement element, DesignProjectFileInfo info)
        {
            // SelectSingleNode with a plain name takes the first child element of that name; a
            // missing child leaves its property null.
            XmlNode xElement = element.SelectSingleNode(TAG_FILE);
            if (xElement != null)
            {
                string fileName = xElement.InnerText;
                // Only a bare file name is accepted: the directory separator is an invalid file
                // name character, so a name such as sub/a.dat is ignored. A valid name is resolved
                // against the folder of the template file being read.
                if (!string.IsNullOrWhiteSpace(fileName) &&
                    fileName.IndexOfAny(Path.GetInvalidFileNameChars()) == -1)
                {
                    info.FileInfo = new FileInfo(Path.Combine(CurrentFilenameFolder, fileName));
                }
            }

            XmlNode xExt = element.SelectSingleNode(TAG_EXT);
            if (xExt != null)
            {
                // Text is stored as is, so an empty element gives an empty string rather than
                // null.
                info.FileExtension = xExt.InnerText;
            }

            XmlNode xRequiredExt = element.SelectSingleNode(TAG_REQUIRED_EXT);
            if (xRequiredExt != null)
            {
                info.RequiredFileExtensions = xRequiredExt.InnerText;
            }

            XmlNode xOptionalExt = element.SelectSingleNode(TAG_OPTIONAL_EXT);
            if (xOptionalExt != null)
            {
                info.OptionalFileExtensions = xOptionalExt.InnerText;
            }
        }

        #endregion

        #region Write
        public override void Write(object obj, XmlWriter writer)
        {
            Write(obj, writer, null);
        }

        public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));

            DesignProjectFileInfo info = obj as DesignProjectFileInfo;
            if (info == null)
                throw new ArgumentException("Is not a DesignProjectFileInfo object", nameof(obj));

            // Children are written in the order File, Ext, RequiredExt, OptionalExt; null values
            // are omitted, and Read turns an omitted child back into null.
            writer.WriteStartElement(TAG_DESIGN_PROJECT);

            if (info.FileInfo != null)
            {
                writer.WriteStartElement(TAG_FILE);
                writer.WriteValue(info.FileName);
                writer.WriteEndElement();
            }
            if (info.FileExtension != null)
            {
                writer.WriteStartElement(TAG_EXT);
                writer.WriteValue(info.FileExtension);
                writer.WriteEndElement();
            }
            if (info.RequiredFileExtensions != null)
            {
                writer.WriteStartElement(TAG_REQUIRED_EXT);
                writer.WriteValue(info.RequiredFileExtensions);
                writer.WriteEndElement();
            }
            if (info.OptionalFileExtensions != null)
            {
                writer.WriteStartElement(TAG_OPTIONAL_EXT);
                writer.WriteValue(info.OptionalFileExtensions);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        #endregion
    }
}
