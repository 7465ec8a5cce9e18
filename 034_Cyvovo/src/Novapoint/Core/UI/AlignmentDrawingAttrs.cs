/*
 * Holds the display settings for an alignment: label spacing, label text size, decimal count, and
 * separate colours for clothoid, arc and straight-segment pieces. It also owns a nested
 * LineDrawingAttrs, and all thumbnail and preview painting is handed to that object. The
 * constructor calls Reset, which fills every field with defaults and creates a fresh nested line
 * object. Assign, WriteToXML and ReadFromXML each run the base class's common step first and then
 * handle this type's own values. The nested line settings take part in Assign but are not written
 * to or read from XML here.
 */
using System;
using System.Drawing;
using System.Xml;
using VisualHint.SmartPropertyGrid;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

#nullable disable
namespace Cyvovo.Novapoint.Core.UI;

public class AlignmentDrawingAttrs : DrawingAttrsBase
{
  private double m_labelsDistance;
  private uint m_numberOfDecimals;
  private Color m_clothoidColor;
  private Color m_arcColor;
  private Color m_lineSegmentColor;
  private double m_LabelsTextSize;
  /// <summary>
  /// Created by Reset. Both paint methods forward to it, and Assign copies into this instance
  /// instead of replacing it.
  /// </summary>
  private LineDrawingAttrs m_LineAttrs;

  public AlignmentDrawingAttrs() => this.Reset();

  [LocalizableDescription("Desc_LabelsDistance", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [LocalizableDisplayName("LabelsDistance", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [SortedProperty(2)]
  public double LabelsDistance
  {
    get => this.m_labelsDistance;
    set => this.m_labelsDistance = value;
  }

  [SortedProperty(4)]
  [LocalizableDisplayName("LabelsTextSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [LocalizableDescription("Desc_LabelsTextSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  public double LabelsTextSize
  {
    get => this.m_LabelsTextSize;
    // Values under 1.0 are raised to 1.0, so 0.5 is stored as 1.0. Reset, Assign and ReadFromXML
    // all go through this setter, so their values are clamped as well.
    set => this.m_LabelsTextSize = value < 1.0 ? 1.0 : value;
  }

  [LocalizableDescription("Desc_NumberOfDecimals", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [LocalizableDisplayName("NumberOfDecimals", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
  [SortedProperty(5)]
  public uint NumberOfDecimals
  {
    get => this.m_numberOfDecimals;
    set => this.m_numberOfDecimals = value;
  }

  public Color ClothoidColor
  {
    get => this.m_clothoidColor;
    set => this.m_clothoidColor = value;
  }

  public Color ArcColor
  {
    get => this.m_arcColor;
    set => this.m_arcColor = value;
  }

  public Color LineSegmentColor
  {
    get => this.m_lineSegmentColor;
    set => this.m_lineSegmentColor = value;
  }

  /// <summary>
  /// Read-only, so callers can change the nested line settings in place but cannot swap the object;
  /// within this class only Reset replaces it.
  /// </summary>
  public LineDrawingAttrs LineAttrs => this.m_LineAttrs;

  public override void Reset()
  {
    this.ResetCommon();
    this.LabelsDistance = 20.0;
    this.LabelsTextSize = 10.0;
    this.NumberOfDecimals = 3U;
    Color blue = Color.Blue;
    this.Color = blue;
    this.ClothoidColor = Color.Blue;
    this.ArcColor = Color.Red;
    this.LineSegmentColor = Color.Green;
    // A new nested instance is created on each Reset, so a reference taken earlier from LineAttrs
    // no longer belongs to this object afterwards.
    this.m_LineAttrs = new LineDrawingAttrs();
  }

  public override void Assign(DrawingAttributes srcAttributes)
  {
    this.AssignCommon(srcAttributes);
    // Sources that are not alignments stop after the common step. For an alignment source, the
    // nested line settings, the label distance and size, and SpatialAttributesToUseInfo are
    // copied, while NumberOfDecimals and the three colours keep their current values.
    if (!(srcAttributes is AlignmentDrawingAttrs attrs))
      return;
    LineDrawingAttrs mLineAttrs = this.m_LineAttrs;
    // Skips the nested copy when this object has no nested line settings; otherwise the source's
    // nested object is passed to it as is.
    if (mLineAttrs != null)
      mLineAttrs.Assign((DrawingAttributes) attrs.m_LineAttrs);
    this.LabelsDistance = attrs.LabelsDistance;
    this.LabelsTextSize = attrs.LabelsTextSize;
    this.SpatialAttributesToUseInfo = attrs.SpatialAttributesToUseInfo;
  }

  public override void WriteToXML(XmlWriter xmlWriter)
  {
    this.WriteToXMLCommon(xmlWriter);
    // Each value becomes a child element named after its property, which are the names ReadFromXML
    // matches on.
    DrawingAttrsBase.WriteDouble(xmlWriter, "LabelsTextSize", this.LabelsTextSize);
    DrawingAttrsBase.WriteDouble(xmlWriter, "LabelsDistance", this.LabelsDistance);
    DrawingAttrsBase.WriteUnsignedInteger(xmlWriter, "NumberOfDecimals", this.NumberOfDecimals);
    Color clothoidColor = this.ClothoidColor;
    DrawingAttrsBase.WriteColor(xmlWriter, "ClothoidColor", clothoidColor);
    Color arcColor = this.ArcColor;
    DrawingAttrsBase.WriteColor(xmlWriter, "ArcColor", arcColor);
    Color segmentColor = this.LineSegmentColor;
    DrawingAttrsBase.WriteColor(xmlWriter, "LineSegmentColor", segmentColor);
  }

  public override void ReadFromXML(XmlNode xmlNode)
  {
    // Children with unknown names are skipped, and values absent from the node keep whatever the
    // object held before, so calling Reset first gives defaults for missing elements.
    this.ReadFromXMLCommon(xmlNode);
    foreach (XmlNode childNode in xmlNode.ChildNodes)
    {
      string name = childNode.Name;
      // LabelsDistance and NumberOfDecimals pass their Reset defaults (20.0 and 3) to the base
      // readers. LabelsTextSize is parsed straight from the text and then clamped by its setter.
      if (0 == name.CompareTo("LabelsDistance"))
        this.LabelsDistance = DrawingAttrsBase.ReadDouble(childNode, 20.0);
      else if (0 == name.CompareTo("LabelsTextSize"))
        this.LabelsTextSize = Module1.AnyStringToDouble(childNode.InnerText);
      else if (0 == name.CompareTo("NumberOfDecimals"))
        this.NumberOfDecimals = (uint) DrawingAttrsBase.ReadInteger(childNode, 3);
      else if (0 == name.CompareTo("ClothoidColor"))
      {
        Color color = DrawingAttrsBase.ReadColor(childNode);
        this.ClothoidColor = color;
      }
      else if (0 == name.CompareTo("ArcColor"))
      {
        Color color = DrawingAttrsBase.ReadColor(childNode);
        this.ArcColor = color;
      }
      else if (0 == name.CompareTo("LineSegmentColor"))
      {
        Color color = DrawingAttrsBase.ReadColor(childNode);
        this.LineSegmentColor = color;
      }
    }
  }

  /// <summary>
  /// Both paint methods draw nothing when the nested line object is null and otherwise delegate to
  /// it.
  /// </summary>
  public override void PaintThumbnail(Graphics graphics)
  {
    LineDrawingAttrs mLineAttrs = this.m_LineAttrs;
    if (mLineAttrs == null)
      return;
    mLineAttrs.PaintThumbnail(graphics);
  }

  public override void PaintPreview(Graphics graphics)
  {
    LineDrawingAttrs mLineAttrs = this.m_LineAttrs;
    if (mLineAttrs == null)
      return;
    mLineAttrs.PaintPreview(graphics);
  }
}
