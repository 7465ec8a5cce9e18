/*
 * Holds the settings for drawing a line: dash style, weight, a 16-bit custom dash pattern with a
 * factor, whether info labels are shown, and two owned sub-objects for label and locational
 * settings. The constructor creates both sub-objects before calling Reset so that Reset can reset
 * them too. Assign copies values from another line object into freshly created sub-objects.
 * WriteToXML writes the line and sub-object values as one flat list of child elements, which
 * ReadFromXML matches back by name. The custom pattern is serialized as a binary string, and
 * PaintThumbnail turns its bits into a GDI+ dash pattern.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Xml;
using VisualHint.SmartPropertyGrid;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

#nullable disable
namespace Cyvovo.Novapoint.Core.UI;

public class LineDrawingAttrs : DrawingAttrsBase
{
  private double m_lineWeight;
  private DashStyle m_lineType;
  /// <summary>
  /// Bit mask for the custom dash. When LineType is Custom, PaintThumbnail reads bits 14 down to 1,
  /// and XML stores the mask as base-2 text. Reset sets all 16 bits.
  /// </summary>
  private ushort m_linePattern;
  private int m_linePatternFactor;
  private bool m_showInfoLabels;
  private LineLabelDrawingAttrs m_labelAttributes;
  private LocationalDrawingAttrs m_locationalAttributes;

  public LineDrawingAttrs()
  {
    // Both sub-objects must exist before Reset runs, because Reset skips null sub-objects;
    // creating them afterwards would leave them out of this Reset.
    this.LabelAttributes = new LineLabelDrawingAttrs();
    this.LocationalAttributes = new LocationalDrawingAttrs();
    this.Reset();
  }

  [LocalizableDisplayName("LineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [LocalizableDescription("Desc_LineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [SortedProperty(2)]
  public double LineWeight
  {
    get => this.m_lineWeight;
    set => this.m_lineWeight = value;
  }

  [LocalizableDisplayName("LineType", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [LocalizableDescription("Desc_LineType", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [SortedProperty(3)]
  public DashStyle LineType
  {
    get => this.m_lineType;
    set => this.m_lineType = value;
  }

  /// <summary>
  /// Browsable(false) keeps the pattern and its factor out of the property grid; they are set from
  /// code, Assign and XML.
  /// </summary>
  [SortedProperty(4)]
  [Browsable(false)]
  public ushort LinePattern
  {
    get => this.m_linePattern;
    set => this.m_linePattern = value;
  }

  [Browsable(false)]
  [SortedProperty(5)]
  public int LinePatternFactor
  {
    get => this.m_linePatternFactor;
    set => this.m_linePatternFactor = value;
  }

  [LocalizableDescription("Desc_ShowInfoLabels", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [LocalizableDisplayName("ShowInfoLabels", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [Connected("LabelAttributes", true, true)]
  [SortedProperty(6)]
  public bool ShowInfoLabels
  {
    // MarshalAs U1 marshals the flag as a one-byte boolean across interop boundaries.
    [return: MarshalAs(UnmanagedType.U1)] get => this.m_showInfoLabels;
    [param: MarshalAs(UnmanagedType.U1)] set => this.m_showInfoLabels = value;
  }

  [LocalizableDisplayName("LabelAttributes", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [LocalizableDescription("Desc_LabelAttributes", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [Connected("ShowInfoLabels", true, false)]
  [TypeConverter(typeof (SubItemConverter))]
  [SortedProperty(7)]
  public LineLabelDrawingAttrs LabelAttributes
  {
    get => this.m_labelAttributes;
    set => this.m_labelAttributes = value;
  }

  [LocalizableDescription("Desc_LocationalAttributes", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [LocalizableDisplayName("LocationalAttributes", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [TypeConverter(typeof (SubItemConverter))]
  [SortedProperty(8)]
  public LocationalDrawingAttrs LocationalAttributes
  {
    get => this.m_locationalAttributes;
    set => this.m_locationalAttributes = value;
  }

  /// <summary>
  /// Sources that are not line attributes get only the common part copied.
  /// </summary>
  public override void Assign(DrawingAttributes source)
  {
    this.AssignCommon(source);
    if (!(source is LineDrawingAttrs lineDrawingAttrs))
      return;
    this.LineType = lineDrawingAttrs.LineType;
    this.LineWeight = lineDrawingAttrs.LineWeight;
    this.LinePattern = lineDrawingAttrs.LinePattern;
    this.LinePatternFactor = lineDrawingAttrs.LinePatternFactor;
    this.ShowInfoLabels = lineDrawingAttrs.ShowInfoLabels;
    // The label sub-object is replaced with a new instance and filled field by field, so it is
    // never shared with the source, and anyone holding the old reference stops seeing changes. The
    // source's label and locational sub-objects must be non-null.
    this.LabelAttributes = new LineLabelDrawingAttrs();
    this.LabelAttributes.LabelsTexture = lineDrawingAttrs.LabelAttributes.LabelsTexture;
    this.LabelAttributes.LabelsDistance = lineDrawingAttrs.LabelAttributes.LabelsDistance;
    this.LabelAttributes.LabelsTextSize = lineDrawingAttrs.LabelAttributes.LabelsTextSize;
    this.LabelAttributes.LabelsMarkerTextSize = lineDrawingAttrs.LabelAttributes.LabelsMarkerTextSize;
    this.LabelAttributes.LabelsSymbolSize = lineDrawingAttrs.LabelAttributes.LabelsSymbolSize;
    this.LabelAttributes.LabelsMarkerSize = lineDrawingAttrs.LabelAttributes.LabelsMarkerSize;
    this.LabelAttributes.LabelsTextSpacing = lineDrawingAttrs.LabelAttributes.LabelsTextSpacing;
    Color labelsColor = lineDrawingAttrs.LabelAttributes.LabelsColor;
    this.LabelAttributes.LabelsColor = labelsColor;
    Color verticalColor = lineDrawingAttrs.LabelAttributes.LabelsVerticalColor;
    this.LabelAttributes.LabelsVerticalColor = verticalColor;
    Color horizontalColor = lineDrawingAttrs.LabelAttributes.LabelsHorizontalColor;
    this.LabelAttributes.LabelsHorizontalColor = horizontalColor;
    this.SpatialAttributesToUseInfo = lineDrawingAttrs.SpatialAttributesToUseInfo;
    this.LabelAttributes.ShowHorizontalLabels = lineDrawingAttrs.LabelAttributes.ShowHorizontalLabels;
    this.LabelAttributes.ShowVerticalLabels = lineDrawingAttrs.LabelAttributes.ShowVerticalLabels;
    this.LabelAttributes.AutoScaleLabels = lineDrawingAttrs.LabelAttributes.AutoScaleLabels;
    // Only SideOffset is carried over from the source's locational settings; everything else keeps
    // whatever a new LocationalDrawingAttrs starts with.
    this.LocationalAttributes = new LocationalDrawingAttrs();
    this.LocationalAttributes.SideOffset = lineDrawingAttrs.LocationalAttributes.SideOffset;
  }

  /// <summary>
  /// Defaults are blue, solid, weight 2.0, pattern 0xFFFF (all bits set) with factor 1, and labels
  /// shown. Sub-objects that exist are reset in place rather than recreated.
  /// </summary>
  public override void Reset()
  {
    this.ResetCommon();
    this.Color = Color.Blue;
    this.LineType = DashStyle.Solid;
    this.LineWeight = 2.0;
    this.LinePattern = ushort.MaxValue;
    this.LinePatternFactor = 1;
    this.ShowInfoLabels = true;
    if (this.LabelAttributes != null)
      this.LabelAttributes.Reset();
    if (this.LocationalAttributes == null)
      return;
    this.LocationalAttributes.Reset();
  }

  public override void WriteToXML(XmlWriter xmlWriter)
  {
    this.WriteToXMLCommon(xmlWriter);
    xmlWriter.WriteStartElement("LineType");
    xmlWriter.WriteString(this.LineType.ToString());
    xmlWriter.WriteEndElement();
    // LinePattern and LinePatternFactor are written only for a Custom line type. For other styles
    // the elements are absent, so reading leaves those properties unchanged.
    if (DashStyle.Custom == this.LineType)
    {
      xmlWriter.WriteStartElement("LinePattern");
      // Written as base-2 text without leading zeros, so 0xF0F0 becomes "1111000011110000" and 255
      // becomes "11111111". Convert.ToUInt16 with base 2 reads both back to the same value.
      xmlWriter.WriteString(Convert.ToString((int) this.LinePattern, 2));
      xmlWriter.WriteEndElement();
      xmlWriter.WriteStartElement("LinePatternFactor");
      xmlWriter.WriteString(this.LinePatternFactor.ToString());
      xmlWriter.WriteEndElement();
    }
    DrawingAttrsBase.WriteDouble(xmlWriter, "LineWeight", this.LineWeight);
    DrawingAttrsBase.WriteBool(xmlWriter, "ShowInfoLabels", this.ShowInfoLabels);
    // Label and offset values are flattened into the same element list as the line values rather
    // than nested. LabelsTexture and LabelsDistance are written as raw strings, and both
    // sub-objects must be non-null here.
    xmlWriter.WriteStartElement("LabelsTexture");
    xmlWriter.WriteString(this.LabelAttributes.LabelsTexture);
    xmlWriter.WriteEndElement();
    xmlWriter.WriteStartElement("LabelsDistance");
    xmlWriter.WriteString(this.LabelAttributes.LabelsDistance);
    xmlWriter.WriteEndElement();
    DrawingAttrsBase.WriteDouble(xmlWriter, "LabelsTextSize", this.LabelAttributes.LabelsTextSize);
    DrawingAttrsBase.WriteDouble(xmlWriter, "LabelsMarkerTextSize", this.LabelAttributes.LabelsMarkerTextSize);
    DrawingAttrsBase.WriteDouble(xmlWriter, "LabelsSymbolSize", this.LabelAttributes.LabelsSymbolSize);
    DrawingAttrsBase.WriteDouble(xmlWriter, "LabelsMarkerSize", this.LabelAttributes.LabelsMarkerSize);
    DrawingAttrsBase.WriteDouble(xmlWriter, "LabelsTextSpacing", this.LabelAttributes.LabelsTextSpacing);
    Color labelsColor = this.LabelAttributes.LabelsColor;
    DrawingAttrsBase.WriteColor(xmlWriter, "LabelsColor", labelsColor);
    Color verticalColor = this.LabelAttributes.LabelsVerticalColor;
    DrawingAttrsBase.WriteColor(xmlWriter, "LabelsVerticalColor", verticalColor);
    Color horizontalColor = this.LabelAttributes.LabelsHorizontalColor;
    DrawingAttrsBase.WriteColor(xmlWriter, "LabelsHorizontalColor", horizontalColor);
    DrawingAttrsBase.WriteBool(xmlWriter, "ShowHorizontalLabels", this.LabelAttributes.ShowHorizontalLabels);
    DrawingAttrsBase.WriteBool(xmlWriter, "ShowVerticalLabels", this.LabelAttributes.ShowVerticalLabels);
    DrawingAttrsBase.WriteBool(xmlWriter, "AutoScaleLabels", this.LabelAttributes.AutoScaleLabels);
    DrawingAttrsBase.WriteDouble(xmlWriter, "SideOffset", this.LocationalAttributes.SideOffset);
  }

  public override void ReadFromXML(XmlNode xmlNode)
  {
    // Elements are matched by name: unknown ones are ignored and missing ones leave current
    // values. Label and offset values go into the existing sub-objects, which must not be null.
    this.ReadFromXMLCommon(xmlNode);
    foreach (XmlNode childNode in xmlNode.ChildNodes)
    {
      string name = childNode.Name;
      if (0 == name.CompareTo("LineType"))
        this.LineType = DrawingAttrsBase.ReadLineType(childNode);
      else if (0 == name.CompareTo("LinePattern"))
        this.LinePattern = Convert.ToUInt16(childNode.InnerText, 2);
      else if (0 == name.CompareTo("LinePatternFactor"))
        this.LinePatternFactor = Convert.ToInt32(childNode.InnerText);
      else if (0 == name.CompareTo("LineWeight"))
        this.LineWeight = Module1.AnyStringToDouble(childNode.InnerText);
      else if (0 == name.CompareTo("ShowInfoLabels"))
        this.ShowInfoLabels = Convert.ToBoolean(childNode.InnerText);
      else if (0 == name.CompareTo("LabelsTexture"))
        this.LabelAttributes.LabelsTexture = childNode.InnerText;
      else if (0 == name.CompareTo("LabelsDistance"))
        this.LabelAttributes.LabelsDistance = childNode.InnerText;
      else if (0 == name.CompareTo("LabelsTextSize"))
        this.LabelAttributes.LabelsTextSize = Module1.AnyStringToDouble(childNode.InnerText);
      else if (0 == name.CompareTo("LabelsMarkerTextSize"))
        this.LabelAttributes.LabelsMarkerTextSize = Module1.AnyStringToDouble(childNode.InnerText);
      else if (0 == name.CompareTo("LabelsSymbolSize"))
        this.LabelAttributes.LabelsSymbolSize = Module1.AnyStringToDouble(childNode.InnerText);
      else if (0 == name.CompareTo("LabelsMarkerSize"))
        this.LabelAttributes.LabelsMarkerSize = Module1.AnyStringToDouble(childNode.InnerText);
      else if (0 == name.CompareTo("LabelsTextSpacing"))
        this.LabelAttributes.LabelsTextSpacing = Module1.AnyStringToDouble(childNode.InnerText);
      else if (0 == name.CompareTo("LabelsColor"))
      {
        Color color = DrawingAttrsBase.ReadColor(childNode);
        this.LabelAttributes.LabelsColor = color;
      }
      else if (0 == name.CompareTo("LabelsVerticalColor"))
      {
        Color color = DrawingAttrsBase.ReadColor(childNode);
        this.LabelAttributes.LabelsVerticalColor = color;
      }
      else if (0 == name.CompareTo("LabelsHorizontalColor"))
      {
        Color color = DrawingAttrsBase.ReadColor(childNode);
        this.LabelAttributes.LabelsHorizontalColor = color;
      }
      else if (0 == name.CompareTo("ShowHorizontalLabels"))
        this.LabelAttributes.ShowHorizontalLabels = Convert.ToBoolean(childNode.InnerText);
      else if (0 == name.CompareTo("ShowVerticalLabels"))
        this.LabelAttributes.ShowVerticalLabels = Convert.ToBoolean(childNode.InnerText);
      else if (0 == name.CompareTo("AutoScaleLabels"))
        this.LabelAttributes.AutoScaleLabels = Convert.ToBoolean(childNode.InnerText);
      else if (0 == name.CompareTo("SideOffset"))
        this.LocationalAttributes.SideOffset = Module1.AnyStringToDouble(childNode.InnerText);
    }
  }

  /// <summary>
  /// Draws the thumbnail swatch with the given colour and weight. The pen is twice the weight, so
  /// weight 2.0 gives a 4-pixel pen.
  /// </summary>
  protected void PaintThumbnail(Color color, double lineWeight, Graphics graphics)
  {
    Pen pen = new Pen(color, (float) (lineWeight * 2.0));
    pen.DashStyle = this.LineType;
    if (this.LineType == DashStyle.Custom)
    {
      List<float> floatList = new List<float>();
      // The scan starts as if bit 15 were set and had already formed a run of one.
      bool previousBit = true;
      int runLength = 1;
      int bitIndex = 2;
      do
      {
        // bitIndex 2 tests bit 14 and bitIndex 15 tests bit 1, so bit 0 is not examined.
        bool bit = ((this.LinePattern >> (16 - bitIndex)) & 1) != 0;
        if (bit ^ previousBit)
        {
          // Each switch between set and clear bits closes a run and stores its length times 0.375
          // as a dash or gap length. For 0xF0F0 the closed runs are 4, 4 and 4, giving [1.5, 1.5,
          // 1.5].
          floatList.Add((float) runLength * 0.375f);
          previousBit = bit;
          runLength = 1;
        }
        else
          ++runLength;
        ++bitIndex;
      }
      while (bitIndex < 16);
      // With fewer than two entries no DashPattern is assigned. The all-ones default is one such
      // case, because no bit changes and the list stays empty.
      if (floatList.Count > 1)
        pen.DashPattern = floatList.ToArray();
    }
    // Horizontal line from x 0 to x 24 at y 21.
    graphics.DrawLine(pen, new Point(0, 21), new Point(24, 21));
  }

  /// <summary>
  /// Uses this object's own colour and weight; the protected overload lets callers supply others.
  /// </summary>
  public override void PaintThumbnail(Graphics graphics) => this.PaintThumbnail(this.Color, this.LineWeight, graphics);

  public override void PaintPreview(Graphics graphics)
  {
    // Draws a 100-pixel line at y 24 with twice the weight. Only the dash style is set; the custom
    // bit pattern is not turned into dashes here.
    Pen pen = new Pen(this.Color, (float) this.LineWeight * 2f);
    pen.DashStyle = this.LineType;
    graphics.DrawLine(pen, new Point(0, 24), new Point(100, 24));
  }
}
