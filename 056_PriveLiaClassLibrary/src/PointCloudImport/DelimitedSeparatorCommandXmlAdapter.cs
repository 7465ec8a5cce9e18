/*
 * Loads and saves a separator step as two XML elements: Type holds the SeparatorType name and Char
 * holds the separator character. CommandType names the command type this adapter serves.
 */
using System;

namespace PriveLiaClassLibrary.PointCloudImport
{
  public class DelimitedSeparatorCommandXmlAdapter : FormatCommandXmlAdapterBase
  {
    private const string TAG_TYPE = "Type";
    private const string TAG_CHAR = "Char";

    public override FormatCommandBase Read(System.Xml.XmlNode node)
    {
      if (node == null)
      {
        return null;
      }

      DelimitedSeparatorCommand fmt = new DelimitedSeparatorCommand();

      foreach (System.Xml.XmlNode elem in node.ChildNodes)
      {
        switch (elem.LocalName)
        {
          case TAG_TYPE:
            // Enum.Parse throws when the text is not a SeparatorType name, so a bad Type element
            // aborts the read.
            fmt.SeparatorType = (SeparatorType)(Enum.Parse(typeof(SeparatorType), elem.InnerText));
            break;
          case TAG_CHAR:
            // Only the first character is kept; an empty Char element leaves the default space.
            if (elem.InnerText.Length > 0)
            {
              fmt.Separator = elem.InnerText[0];
            }
            break;
        }
      }
      return fmt;
    }

    public override void Write(System.Xml.XmlWriter writer, FormatCommandBase command)
    {
      DelimitedSeparatorCommand fmt = command as DelimitedSeparatorCommand;
      if ((fmt == null) || (writer == null))
      {
        return;
      }
      writer.WriteStartElement(TAG_TYPE);
      writer.WriteString(fmt.SeparatorType.ToString());
      writer.WriteEndElement();
      writer.WriteStartElement(TAG_CHAR);
      // Writes the resolved Separator, so for a mapped type Char holds that type's character
      // rather than the stored custom one.
      writer.WriteString(fmt.Separator.ToString());
      writer.WriteEndElement();
    }

    public override Type CommandType
    {
      get
      {
        return typeof(DelimitedSeparatorCommand);
      }
    }
  }
}
