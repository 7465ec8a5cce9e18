/*
 * Holds the drawing attributes used to show deleted features: a color, point size, line weight,
 * dash style, a 16-bit custom line pattern with a repeat factor, and the geometry to use. Reset
 * sets the defaults, Assign copies all of them from another instance of the same type, and the XML
 * methods save and restore the line and point settings after the common ones. The thumbnail is a
 * fixed red cross whose stroke width follows the line weight.
 */
using System;
using System.Xml;
using Cyvovo.Core.UI.ObjectRenderSystem;
using System.Drawing;
using System.Drawing.Drawing2D;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
  public class DeletedFeaturesDrawingAttrs : DrawingAttrsBase
  {
    // Fields
    //
    double         _pointSize;

    double         _lineWeight;
    DashStyle      _lineType;
    /// <summary>
    /// A 16-bit pattern that is written to and read from XML as a base-2 string.
    /// </summary>
    UInt16         _linePattern;
    int            _linePatternFactor;

    // ===========================================================
    public DeletedFeaturesDrawingAttrs()
          : base()
    {
      Reset();
    }

    // ===========================================================
    public override void Assign(DrawingAttributes source)
    {
      AssignCommon(source);

      DeletedFeaturesDrawingAttrs drawingAttrs = source as DeletedFeaturesDrawingAttrs;
      if (null != drawingAttrs)
      {
        // These are copied only when the source is the same type; any other source gets just the
        // common part.
        Color = drawingAttrs.Color;
        PointSize = drawingAttrs.PointSize;
        LineWeight = drawingAttrs.LineWeight;
        LineType = drawingAttrs.LineType;
        LinePattern = drawingAttrs.LinePattern;
        LinePatternFactor = drawingAttrs.LinePatternFactor;
        GeometryToUse = drawingAttrs.GeometryToUse;
      }
    }
    
    // ===========================================================
     public override void Reset()
    {
      ResetCommon();

      Color             = System.Drawing.Color.Blue;
      PointSize         = 1.0;
      LineType          = DashStyle.Solid;
      LineWeight        = 1.0;
      // All sixteen bits are set. The default line type is Solid, and the pattern is written out
      // only for Custom.
      LinePattern       = 0xFFFF;
      LinePatternFactor = 1;
      GeometryToUse     = Cyvovo.Core.UI.GeometryUsage.Feature;
    }

    // ===========================================================
    public override void WriteToXML(XmlWriter xmlWriter)
    {
      WriteToXMLCommon(xmlWriter);

      // The LineType element is left open here and closed after the custom block, so LinePattern
      // and LinePatternFactor end up nested inside LineType.
      xmlWriter.WriteStartElement("LineType");
      xmlWriter.WriteString(LineType.ToString());

      if (DashStyle.Custom == LineType)
      {
        xmlWriter.WriteStartElement("LinePattern");
        // Convert.ToString with base 2 drops leading zeros, so a pattern of 0x00FF is written as
        // "11111111".
        xmlWriter.WriteString(Convert.ToString(LinePattern, 2));
        xmlWriter.WriteEndElement();

        xmlWriter.WriteStartElement("LinePatternFactor");
        xmlWriter.WriteString(LinePatternFactor.ToString());
        xmlWriter.WriteEndElement();
      }
      xmlWriter.WriteEndElement();

      WriteDouble(xmlWriter, "LineWeight", LineWeight);
      WriteDouble(xmlWriter, "PointSize", PointSize);
    }

    // ===========================================================
    public override void ReadFromXML(XmlNode xmlNode)
    {
      ReadFromXMLCommon(xmlNode);

      // Reading does not call Reset, so any setting missing from the XML keeps its current value.
      // Unknown element names are ignored.
      foreach (XmlNode node in xmlNode.ChildNodes)
      {
        string nodeName = node.Name;
        if (nodeName.Equals("LineType"))
        {
          LineType = ReadLineType(node);
        }
        else if (nodeName.Equals("LinePattern"))
        {
          // Parses the base-2 text written above. Text that is not binary throws, and so does text
          // longer than sixteen digits.
          LinePattern = Convert.ToUInt16(node.InnerText, 2);
        }
        else if (nodeName.Equals("PointSize"))
        {
          PointSize = ReadDouble(node, 0.0);
        }
        else if (nodeName.Equals("LinePatternFactor"))
        {
          // Convert.ToInt32 throws if the text is not an integer.
          LinePatternFactor = Convert.ToInt32(node.InnerText);
        }
        else if (nodeName.Equals("LineWeight"))
        {
          LineWeight = ReadDouble(node, 0.0);
        }
      }
    }
    // ===========================================================
    public  override void PaintThumbnail(Graphics graphics)
    {
      // Always red, whatever Color is, with a stroke twice the line weight; for example, a
      // LineWeight of 1.0 gives a 2-pixel pen. The two lines cross corner to corner in a 24x24
      // area.
      Pen pen = new Pen(System.Drawing.Color.Red, (float)(LineWeight*2.0));
      System.Drawing.Point pointOrigo         = new System.Drawing.Point( 0,  0);
      System.Drawing.Point pointRightUpper    = new System.Drawing.Point(24,  0);
      System.Drawing.Point pointLeftLower     = new System.Drawing.Point( 0, 24);
      System.Drawing.Point pointRightLower    = new System.Drawing.Point(24, 24);
      graphics.DrawLine(pen, pointOrigo, pointRightLower);
      graphics.DrawLine(pen, pointRightUpper, pointLeftLower);
    }

    // ===========================================================
    // ===========================================================
    // ===========================================================
    [LocalizableDescriptionAttribute("Desc_PointSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
     LocalizableDisplayNameAttribute("PointSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
    public double PointSize
    {
      get { return _pointSize; }
      set { _pointSize = value; }
    }

    // ===========================================================
    // ===========================================================
    // ===========================================================
    [LocalizableDisplayNameAttribute("LineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
     LocalizableDescriptionAttribute("Desc_LineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
    public double LineWeight
    {
      get { return _lineWeight; }
      set { _lineWeight = value; }
    }

    // ===========================================================
    [LocalizableDescriptionAttribute("Desc_LineType", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
     LocalizableDisplayNameAttribute("LineType", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
    public DashStyle LineType
    {
      get { return _lineType; }
      set { _lineType = value; }
    }

    // ===========================================================
    [System.ComponentModel.Browsable(false)]
    public UInt16 LinePattern
    {
      get { return _linePattern; }
      set { _linePattern = value; }
    }

    // ===========================================================
    [System.ComponentModel.Browsable(false)]
    public int LinePatternFactor
    {
      get { return _linePatternFactor; }
      set { _linePatternFactor = value; }
    }
  }
}
