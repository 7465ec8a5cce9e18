/*
 * Holds the drawing attributes for a cut/fill display. It keeps two maps from a starting elevation
 * to a color, one for cut and one for fill, and saves them to XML and reads them back alongside
 * the common attributes. Each overridden method first handles the common part and then the color
 * map. The reader finds the cut and fill lists by their position among the child elements, so it
 * depends on the writer putting CutMapColors before FillMapColors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
  public class CutFillDrawingAttrs : DrawingAttrsBase
  {
    /// <summary>
    /// Pairs the cut and fill elevation-to-color dictionaries; both start out empty through Reset.
    /// </summary>
    public class CutFillColorMap
    {
      public Dictionary<double, Color> CutMapColors = null;
      public Dictionary<double, Color> FillMapColors = null;

      public CutFillColorMap()
      {
        Reset();
      }

      public virtual void Reset()
      {
        CutMapColors = new Dictionary<double, Color>();
        FillMapColors = new Dictionary<double, Color>();
      }

      public virtual void Assign(CutFillColorMap source)
      {
        // Only the dictionary references are copied, so afterwards both maps share the same
        // dictionaries, and an entry added through one shows up in the other.
        CutMapColors = source.CutMapColors;
        FillMapColors = source.FillMapColors;
      }

      public override string ToString()
      {
        return "Cut/Fill Colors";
      }
    }

    // Fields
    //
    CutFillColorMap _tinCutFillColorMap;

    // ===========================================================
    public CutFillDrawingAttrs()
    {
      Reset();
    }

    // ===========================================================
    public override void Assign(DrawingAttributes source)
    {
      AssignCommon(source);

      CutFillDrawingAttrs drawingAttrs = source as CutFillDrawingAttrs;
      // A source of any other DrawingAttributes type gets only the common part copied, and the
      // current color map is kept.
      if (null != drawingAttrs)
      {
        TinCutFillColorMap.Assign(drawingAttrs.TinCutFillColorMap);
      }
    }

    // ===========================================================
    public override void Reset()
    {
      ResetCommon();

      // Replaces the map with a new instance whose dictionaries are empty, instead of clearing the
      // old ones.
      TinCutFillColorMap = new CutFillColorMap();
    }

    // ===========================================================
    public override void WriteToXML(XmlWriter xmlWriter)
    {
      WriteToXMLCommon(xmlWriter);

      WriteCutFillColorMap(xmlWriter, TinCutFillColorMap);
    }

    // ===========================================================
    public override void ReadFromXML(XmlNode xmlNode)
    {
      ReadFromXMLCommon(xmlNode);

      foreach (XmlNode node in xmlNode.ChildNodes)
      {
        // If there are several CutFillColorMap children, the last one wins; if there are none, the
        // map already held is kept.
        if (node.Name.Equals("CutFillColorMap"))
        {
          TinCutFillColorMap = ReadCutFillMapColorsFromXML(node);
        }
      }
    }

    [LocalizableDisplayNameAttribute("TinCutFillColorMap", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
     LocalizableDescriptionAttribute("Desc_TinCutFillColorMap", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
    public CutFillColorMap TinCutFillColorMap
    {
      get { return _tinCutFillColorMap; }
      set { _tinCutFillColorMap = value; }
    }

    // ===========================================================
    private CutFillColorMap ReadCutFillMapColorsFromXML(XmlNode node)
    {
      CutFillColorMap cutFillColorMap = new CutFillColorMap();

      // Child 0 is taken as the cut list and child 1 as the fill list, whatever their names. In
      // each entry, child 0 is the elevation, which defaults to 0.0, and child 1 is the color.
      // Dictionary.Add throws on a repeated elevation.
      for (int i = 0; i < node.ChildNodes[0].ChildNodes.Count; ++i)
      {
        XmlNode cut_ElevationColorMap = node.ChildNodes[0].ChildNodes[i];
        double cutFromElevation = ReadDouble(cut_ElevationColorMap.ChildNodes[0], 0.0);
        Color cutColor = ReadColor(cut_ElevationColorMap.ChildNodes[1]);
        cutFillColorMap.CutMapColors.Add(cutFromElevation, cutColor);
      }

      for (int i = 0; i < node.ChildNodes[1].ChildNodes.Count; ++i)
      {
        XmlNode fill_ElevationColorMap = node.ChildNodes[1].ChildNodes[i];
        double fillFromElevation = ReadDouble(fill_ElevationColorMap.ChildNodes[0], 0.0);
        Color fillColor = ReadColor(fill_ElevationColorMap.ChildNodes[1]);
        cutFillColorMap.FillMapColors.Add(fillFromElevation, fillColor);
      }
      return cutFillColorMap;
    }

    // ===========================================================
    private void WriteCutFillColorMap(XmlWriter xmlWriter, CutFillColorMap cutFillColorMap)
    {
      Color color;

      // Writes CutFillColorMap > CutMapColors, then FillMapColors > ElevationColorMap >
      // FromElevation plus Color. This matches the positions ReadCutFillMapColorsFromXML indexes
      // into.
      xmlWriter.WriteStartElement("CutFillColorMap");

      // Write cut map colors
      //
      xmlWriter.WriteStartElement("CutMapColors");
      // Entries come out in dictionary enumeration order, and nothing sorts them by elevation.
      foreach (KeyValuePair<double, Color> kvp in cutFillColorMap.CutMapColors)
      {
        xmlWriter.WriteStartElement("ElevationColorMap");
        {
          xmlWriter.WriteStartElement("FromElevation");
          xmlWriter.WriteValue(kvp.Key);
          xmlWriter.WriteEndElement();

          color = (Color)kvp.Value;
          WriteColor(xmlWriter, "Color", color);
        }
        xmlWriter.WriteEndElement();
      }
      xmlWriter.WriteEndElement();

      // Write fill map colors
      //
      xmlWriter.WriteStartElement("FillMapColors");
      foreach (KeyValuePair<double, Color> kvp in cutFillColorMap.FillMapColors)
      {
        xmlWriter.WriteStartElement("ElevationColorMap");
        {
          xmlWriter.WriteStartElement("FromElevation");
          xmlWriter.WriteValue(kvp.Key);
          xmlWriter.WriteEndElement();

          color = (Color)kvp.Value;
          WriteColor(xmlWriter, "Color", color);
        }
        xmlWriter.WriteEndElement();
      }
      xmlWriter.WriteEndElement();

      // Close cut/fill color map
      //
      xmlWriter.WriteEndElement();
    }
  } // CutFillDrawingAttrs
} // Cyvovo.Novapoint.Core.UI
