/*
 * Saves the views' current dock layout as an indented XML document: a Layout root with one UI
 * element holding one SandDockLayout element, all in the layout namespace.
 */
using System.IO;
using System.Xml;

namespace Cyvovo.Core.Application.Configuration
{
    /// <summary>
    /// Writes the user's layout file: the dock layout of the views (SandDockLayout), read back by
    /// <see cref="ApplicationLayoutReader.Load"/>.
    /// </summary>
    public static class ApplicationLayoutWriter
    {
        public static void Write(string filename)
        {
            // With no application, UI or window manager, an empty layout string is written instead
            // of failing.
            string viewLayoutXml = ApplicationBase.Instance?.UI?.WindowManager?.GetCurrentViewLayoutXML() ?? string.Empty;
            string folder = Path.GetDirectoryName(filename);
            // A bare file name has an empty folder part, so no folder is created then.
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            var settings = new XmlWriterSettings { Indent = true };
            // An existing file is overwritten; disposing the writer flushes and closes it.
            using (XmlWriter writer = XmlWriter.Create(filename, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(ApplicationLayoutXmlTags.TAG_LAYOUT, ApplicationLayoutXmlTags.NS_UI_LAYOUT);
                writer.WriteStartElement(ApplicationLayoutXmlTags.TAG_UI, ApplicationLayoutXmlTags.NS_UI_LAYOUT);
                writer.WriteStartElement("SandDockLayout", ApplicationLayoutXmlTags.NS_UI_LAYOUT);
                // The layout XML is stored as an attribute value, so its markup is escaped.
                writer.WriteAttributeString("ViewLayoutXML", viewLayoutXml);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
    }
}
