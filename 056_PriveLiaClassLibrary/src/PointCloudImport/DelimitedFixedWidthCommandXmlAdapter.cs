/*
 * Loads and saves the width of a fixed-width split step as a single Width XML element, and reports
 * through CommandType which command type it serves.
 */
using System;

namespace PriveLiaClassLibrary.PointCloudImport
{
  public class DelimitedFixedWidthCommandXmlAdapter : FormatCommandXmlAdapterBase
  {
    private const string TAG_WIDTH = "Width";

    public override FormatCommandBase Read(System.Xml.XmlNode node)
    {
      if (node == null)
      {
        return null;
      }

      // A fresh command starts at width 10, which stays when no Width child exists or its text is
      // not an integer; other children are ignored.
      DelimitedFixedWidthCommand fmt = new DelimitedFixedWidthCommand();

      foreach (System.Xml.XmlNode elem in node.ChildNodes)
      {
        switch (elem.LocalName)
        {
          case TAG_WIDTH:
            int width = 0;
            if (int.TryParse(elem.InnerText, out width))
            {
              fmt.Width = width;
            }
            break;
        }
      }
      return fmt;
    }

    public override void Write(System.Xml.XmlWriter writer, FormatCommandBase command)
    {
      DelimitedFixedWidthCommand fmt = command as DelimitedFixedWidthCommand;
      // Nothing is written for a null writer or a command of another type.
      if ((fmt == null) || (writer == null))
      {
        return;
      }
      writer.WriteStartElement(TAG_WIDTH);
      writer.WriteString(fmt.Width.ToString());
      writer.WriteEndElement();
    }

    public override Type CommandType
    {
      get
      {
        return typeof(DelimitedFixedWidthCommand);
      }
    }
  }
}
