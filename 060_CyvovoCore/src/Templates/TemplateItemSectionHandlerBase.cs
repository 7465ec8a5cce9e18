/*
 * Reads and writes template-item XML elements, leaving the element tag, the object type and the
 * item construction to derived handlers. Reading accepts an element only if its tag was
 * registered. It builds a resource map from an optional Resources child and translates the Name
 * and Description attributes through it. It then lets the subclass create the item and fills in
 * the source file, icon, sort index and model infos. Writing emits the first registered tag with
 * Name, Description and an optional SortIndex attribute, followed by the model infos as child
 * elements. TemplateReadArgs carries a read type through the section read arguments.
 */
using System.Xml;
using System.Linq;
using System;
using log4net;
using System.Globalization;
using System.IO;
using System.Drawing;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.Templates
{
    public abstract class TemplateItemSectionHandlerBase : SectionHandlerBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private const  string TAG_RESOURCES    = "Resources";
        protected const string ATTRIBUTE_NAME   = "Name";
        private const  string ATTRIBUTE_DESCRIPTION = "Description";
        private const  string ATTRIBUTE_SORT_INDEX  = "SortIndex";

        /// <summary>
        /// Factory that the reader calls with the already translated name and description; each
        /// derived handler returns its concrete item type.
        /// </summary>
        protected abstract TemplateItemBase CreateTemplateItem(string name, string description);

        public override object Read(XmlNode xNode)
        {
            return Read(xNode, null);
        }

        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            var element = xNode as XmlElement;
            // Non-element nodes such as comments or text yield null instead of an exception.
            if (element == null)
            {
                return null;
            }

            // Only tags registered by the derived handler are read; any other element returns null
            // without creating an item.
            if (!m_SupportedTags.Contains(element.Name))
            {
                return null;
            }

            // The map is created even when there is no Resources child, so the name and
            // description are always passed through TranslateString.
            var resourceMap = new ResourceAssemblyMap();

            // Parse resources
            var resourceElement = element.SelectSingleNode(TAG_RESOURCES);
            if (resourceElement != null)
            {
                var resourceSectionHandler = new ResourcesSectionHandler
                {
                    ResourceAssemblyMap = resourceMap
                };
                // The context string joins the first registered tag and the current file name,
                // e.g. a folder handler passes "TemplateFolder/" followed by the file name.
                resourceSectionHandler.Read(resourceElement, m_SupportedTags.FirstOrDefault() + "/" + m_CurrentFilename);
            }

            // Create template
            var name = resourceMap.TranslateString(element.GetAttribute(ATTRIBUTE_NAME));
            var description = resourceMap.TranslateString(element.GetAttribute(ATTRIBUTE_DESCRIPTION));

            var templateItem = CreateTemplateItem(name, description);

            // Parse template items
            ParseTemplateItem(element, templateItem, args, resourceMap);
            return templateItem;
        }

        public override void Write(object obj, XmlWriter writer)
        {
            Write(obj, writer, null);
        }

        /// <summary>
        /// Both arguments are required and obj must derive from TemplateItemBase; otherwise an
        /// exception is thrown before anything is written.
        /// </summary>
        public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            var templateItem = obj as TemplateItemBase;
            if (templateItem == null)
            {
                throw new ArgumentException("Is not a TemplateItemBase object", "obj");
            }

            // Uses the first registered tag, so a handler with several tags always writes the
            // first one; attributes are written before any child elements because XmlWriter needs
            // them right after the start tag.
            writer.WriteStartElement(m_SupportedTags.First());

            WriteTemplateItemAttributes(writer, templateItem);

            WriteTemplateItemChildElements(writer, templateItem);

            writer.WriteEndElement();
        }

        protected virtual void WriteTemplateItemAttributes(XmlWriter writer, TemplateItemBase templateItem)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (templateItem == null)
            {
                throw new ArgumentNullException("templateItem");
            }

            // Attributes
            writer.WriteAttributeString(ATTRIBUTE_NAME, templateItem.Name);
            writer.WriteAttributeString(ATTRIBUTE_DESCRIPTION, templateItem.Description);
            // A sort index of 10000 is left out; on read, a missing SortIndex attribute leaves the
            // item's SortIndex as it was after creation.
            if (templateItem.SortIndex != 10000)
            {
                writer.WriteAttributeString(ATTRIBUTE_SORT_INDEX, templateItem.SortIndex.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Overridable hook for child elements; the base writes only the model infos.
        /// </summary>
        protected virtual void WriteTemplateItemChildElements(XmlWriter writer, TemplateItemBase templateItem)
        {
            // Model info
            ModelInfo.WriteMultipleToXml(writer, templateItem.ModelInfos);
        }

        /// <summary>
        /// Sets the source file and icon only when a current file name is known, then reads the
        /// sort index and model infos from the element regardless.
        /// </summary>
        protected virtual void ParseTemplateItem(XmlElement xmlElement, TemplateItemBase templateItem, SectionReadArgs args, ResourceAssemblyMap resourceMap)
        {
            if (!string.IsNullOrEmpty(CurrentFilename))
            {
                templateItem.SourceFile = CurrentFilename;

                // Read icon file
                var isSvg = true;
                // The icon sits beside the source file with the same base name: for a source
                // Foo.xml it looks for Foo.svg first and falls back to Foo.png, and isSvg records
                // which one was picked.
                var iconFile = Path.ChangeExtension(CurrentFilename, ".svg");
                if (iconFile == null || !File.Exists(iconFile))
                {
                    iconFile = Path.ChangeExtension(CurrentFilename, ".png");
                    isSvg = false;
                }
                if (iconFile != null && File.Exists(iconFile))
                {
                    using (var iconStream = new FileStream(iconFile, FileMode.Open, FileAccess.Read))
                    {
                        try
                        {
                            // Read entire stream
                            if (isSvg)
                            {
                                // SVG content is kept as raw bytes in a buffer sized to the file
                                // length, while a PNG is decoded into an Image.
                                var svgBuffer = new byte[iconStream.Length];
                                iconStream.Read(svgBuffer, 0, svgBuffer.Length);
                                iconStream.Close();

                                templateItem.IconSvg = svgBuffer;
                            }
                            else
                            {
                                var template = Image.FromStream(iconStream);
                                templateItem.Icon = template;
                            }
                        }
                        catch (ArgumentException argumentException)
                        {
                            m_Log.Error("Unable to read icon for template " + templateItem.Name + " (" + CurrentFilename + ")", argumentException);
                        }
                    }
                }
            }

            // Attributes
            var strSortIndex = xmlElement.GetAttribute(ATTRIBUTE_SORT_INDEX);
            // An empty, whitespace or non-numeric SortIndex is ignored, e.g. "abc" fails TryParse
            // and the item keeps its current sort index.
            if (!string.IsNullOrWhiteSpace(strSortIndex))
            {
                if (Int32.TryParse(strSortIndex, out var sortIndex))
                {
                    templateItem.SortIndex = sortIndex;
                }
            }

            // Model info
            if (templateItem != null)
            {
                // The parsed model infos replace whatever list the item held.
                templateItem.ModelInfos = ModelInfo.CreateMultipleFromXml(xmlElement, true);
            }
        }
    }

    /// <summary>
    /// Reader arguments
    /// </summary>
    public class TemplateReadArgs : SectionReadArgs
    {
        /// <summary>
        /// Fixed at construction and exposed through ReadType.
        /// </summary>
        private readonly TemplateReadType m_Type;

        public TemplateReadArgs(TemplateReadType type)
        {
            m_Type = type;
        }

        public TemplateReadType ReadType => m_Type;
    }
}
