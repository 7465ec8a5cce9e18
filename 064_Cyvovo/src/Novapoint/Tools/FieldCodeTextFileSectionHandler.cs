/*
 * Reads and writes the FieldCodeTextFile template section, mapping it to FieldCodeTextFileInfo.
 * Read only checks that the node is an element with that local name and returns an info object
 * with no file and default settings; any other node is logged with the current file name and gives
 * null.
 */
using System;
using System.Xml;
using System.Reflection;
using log4net;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Tools
{
  public class FieldCodeTextFileSectionHandler : SectionHandlerBase
  {
    private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    public const string TAG_FIELDCODE_TEXTFILE = "FieldCodeTextFile";

    /// <inheritdoc />
    protected override void RegisterSupportedTags()
    {
      m_SupportedTags.Add(TAG_FIELDCODE_TEXTFILE);
    }

    /// <inheritdoc />
    protected override void RegisterSupportedObjectTypes()
    {
      m_SupportedObjectTypes.Add(typeof(FieldCodeTextFileInfo));
    }

    /// <inheritdoc />
    public override object Read(XmlNode xNode)
    {
      return Read(xNode, null);
    }

    /// <inheritdoc />
    public override object Read(XmlNode xNode, SectionReadArgs args)
    {
      // A null node throws, while a node of the wrong kind only logs and returns null.
      if (xNode == null)
      {
        throw new ArgumentNullException("xNode");
      }

      var element = xNode as XmlElement;
      if (element == null || element.LocalName != TAG_FIELDCODE_TEXTFILE)
      {
        m_Log.ErrorFormat("XML node is not a {0} element. Template file: {1}", TAG_FIELDCODE_TEXTFILE, CurrentFilename);
        return null;
      }

      // No attributes or children are read, so the result always carries the defaults set in its
      // constructor.
      var codeSetTextFileInfo = new FieldCodeTextFileInfo(null);

      return codeSetTextFileInfo;
    }

    /// <inheritdoc />
    public override void Write(object obj, XmlWriter writer)
    {
      Write(obj, writer, null);
    }

    /// <inheritdoc />
    public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
    {
      // The element holds nothing more than Read takes from it.
      if (obj is FieldCodeTextFileInfo)
      {
        writer.WriteStartElement(TAG_FIELDCODE_TEXTFILE);
        writer.WriteEndElement();
      }
    }
  }
}
