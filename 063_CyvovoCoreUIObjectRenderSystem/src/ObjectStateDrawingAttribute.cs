/*
 * Reads per-state colours, line styles and point styles from an XML drawing-rules file and returns
 * them as packed colour integers and small attribute structs. The constructor loads the file
 * chosen by window type into a static document, so each new instance replaces the document that
 * every instance reads. Each getter takes an XPath, reads its values, and on any failure returns a
 * value built from the caller's defaults. A static flag makes only the first failure in the
 * process get logged.
 */
using System;
using System.IO;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using SmartPropertyGrid;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
  /// <summary>
  /// This <see cref="DrawingAttributes"/> class retrieves drawing attribites 
  /// commonly used for non mechanical states on <see cref="IObjectItemRenderHandler"/> 
  /// </summary>
  public class ObjectStateDrawingAttribute
  {

    /// <summary>
    /// Creates a new <see cref="ObjectStateDrawingAttribute"/> instance reading the state
    /// drawing attributes from the configuration file for the given window type.
    /// </summary>
    /// <param name="windowType">Window type used as postfix of the configuration file name</param>
    public ObjectStateDrawingAttribute(string windowType)
    {
      // With windowType "Plan" the file name ends in "ObjectStateDrawingAttribute.Plan.xml"; an
      // empty window type gives "ObjectStateDrawingAttribute.xml".
      string filePostFix = windowType != "" ? "." + windowType : "";
      filePostFix += ".xml";
      string filePath = EnvironmentBase.AppPath + @"\Configuration\Default\DrawingRules\ObjectStateDrawingAttribute" + filePostFix;

      m_Document = new XmlDocument();
      // A missing file leaves the document empty, so every later lookup finds no nodes and the
      // getters return their defaults.
      if (File.Exists(filePath))
      {
        m_Document.Load(filePath);
      }
    }

    /// <summary>
    /// Returns the colour in the first node matched by the XPath path, built from its R, G, B and A
    /// attributes. It returns defaultValue if the node or an attribute is missing or a value does
    /// not fit in a byte.
    /// </summary>
    public int GetColor(string path, int defaultValue)
    {
      try
      {
        // When nothing matches, the indexer below returns null, and the NullReferenceException it
        // causes is caught, so the default is used.
        XmlNodeList nodeList = m_Document.SelectNodes(path);
        byte r = Convert.ToByte(nodeList[0].Attributes["R"].Value);
        byte g = Convert.ToByte(nodeList[0].Attributes["G"].Value);
        byte b = Convert.ToByte(nodeList[0].Attributes["B"].Value);
        byte a = Convert.ToByte(nodeList[0].Attributes["A"].Value);

        // The channels are packed with R in the low byte and A in the high byte. For example,
        // R=255, G=128, B=0, A=255 gives 0xFF0080FF; any alpha of 128 or more makes the int
        // negative.
        return (r | (g << 8) | (b << 16) | (a << 24));
      }
      catch (Exception _e)
      {
        log4net.ILog log = log4net.LogManager.GetLogger(@"ObjectStateDrawingAttribute");
        if (!m_ErrorState)
        {
          log.ErrorFormat("Failed to read state color: {0}, {1}", _e.Message, _e.StackTrace);
        }
        m_ErrorState = true;
      }

      return defaultValue;
    }

    /// <summary>
    /// Reads LineColor, LineWeight, LineType and, for custom types, LineFactor and LinePattern
    /// under path. If any required element is missing or cannot be parsed, it returns the defaults
    /// instead.
    /// </summary>
    public LineDrawingAttributes GetLineDrawingAttributes(string path, double originalWeight, int defaultColor,
      double defaultWeight, int defaultPattern, int defaultFactor)
    {
      try
      {
        XmlNodeList nodeList1 = m_Document.SelectNodes(path + @"/LineColor");
        XmlNodeList nodeList2 = m_Document.SelectNodes(path + @"/LineWeight");
        XmlNodeList nodeList3 = m_Document.SelectNodes(path + @"/LineType");
        XmlNodeList nodeList4 = m_Document.SelectNodes(path + @"/LineFactor");
        XmlNodeList nodeList5 = m_Document.SelectNodes(path + @"/LinePattern");

        byte r = Convert.ToByte(nodeList1[0].Attributes["R"].Value);
        byte g = Convert.ToByte(nodeList1[0].Attributes["G"].Value);
        byte b = Convert.ToByte(nodeList1[0].Attributes["B"].Value);
        byte a = Convert.ToByte(nodeList1[0].Attributes["A"].Value);
        int color = (r | (g << 8) | (b << 16) | (a << 24));

        // A leading "+" or "-" makes the weight relative to originalWeight. With originalWeight
        // 1.0, "+0.5" gives 1.5 and "-0.5" gives 0.5, while "2" gives 2 regardless.
        double weight = (nodeList2[0].InnerText.StartsWith("+")) ?
          originalWeight + Convert.ToDouble(nodeList2[0].InnerText.Substring(1)) :
          (nodeList2[0].InnerText.StartsWith("-")) ?
          originalWeight - Convert.ToDouble(nodeList2[0].InnerText.Substring(1)) :
          Convert.ToDouble(nodeList2[0].InnerText);

        string type = nodeList3[0].InnerText.ToUpper();

        // LineFactor and LinePattern are only read for CUSTOM, so other types do not need those
        // elements in the file.
        int factor = (type != "CUSTOM") ? 1 : Convert.ToInt32(nodeList4[0].InnerText);
        int pattern = (type != "CUSTOM") ? 65535 : Convert.ToInt32(nodeList5[0].InnerText);
        if (type != "CUSTOM")
        {
          // Named types overwrite the factor and pattern; unrecognised names keep factor 1 and
          // pattern 65535.
          DecodeLineType(type, ref factor, ref pattern);
        }

        LineDrawingAttributes lineAttribs = new LineDrawingAttributes();
        lineAttribs.LineColor = color;
        lineAttribs.LineWeight = weight;
        lineAttribs.LineType = type;
        lineAttribs.LineFactor = factor;
        lineAttribs.LinePattern = pattern;

        return lineAttribs;
      }
      catch (Exception _e)
      {
        log4net.ILog log = log4net.LogManager.GetLogger(@"ObjectStateDrawingAttribute");
        if (!m_ErrorState)
        {
          log.ErrorFormat("Failed to read line state attributes: {0}, {1}", _e.Message, _e.StackTrace);
        }
        m_ErrorState = true;
      }

      // The fallback struct carries LineType "Custom" in this casing, while types read from the
      // file are upper-cased.
      return new LineDrawingAttributes(defaultColor, defaultWeight, defaultPattern, defaultFactor);
    }

    /// <summary>
    /// Reads the point colour and size under path. Either element missing or unparsable yields
    /// defaultColor and defaultSize.
    /// </summary>
    public PointDrawingAttributes GetPointDrawingAttributes(string path, int defaultColor, double defaultSize)
    {
      try
      {
        XmlNodeList nodeList1 = m_Document.SelectNodes(path + @"/PointColor");
        XmlNodeList nodeList2 = m_Document.SelectNodes(path + @"/PointSize");

        byte r = Convert.ToByte(nodeList1[0].Attributes["R"].Value);
        byte g = Convert.ToByte(nodeList1[0].Attributes["G"].Value);
        byte b = Convert.ToByte(nodeList1[0].Attributes["B"].Value);
        byte a = Convert.ToByte(nodeList1[0].Attributes["A"].Value);
        int color = (r | (g << 8) | (b << 16) | (a << 24));

        double size = Convert.ToDouble(nodeList2[0].InnerText);

        PointDrawingAttributes pointAttribs = new PointDrawingAttributes();
        pointAttribs.PointColor = color;
        pointAttribs.PointSize = size;

        return pointAttribs;
      }
      catch (Exception _e)
      {
        log4net.ILog log = log4net.LogManager.GetLogger(@"ObjectStateDrawingAttribute");
        if (!m_ErrorState)
        {
          log.ErrorFormat("Failed to read point state attributes: {0}, {1}", _e.Message, _e.StackTrace);
        }
        m_ErrorState = true;
      }

      return new PointDrawingAttributes(defaultColor, defaultSize);
    }

    /// <summary>
    /// Maps the upper-cased type names to fixed factor and pattern pairs. The names must match
    /// exactly, so the caller upper-cases first.
    /// </summary>
    private void DecodeLineType(string type, ref int factor, ref int pattern)
    {
      switch (type)
      {
        case @"DASH":
          factor = 1; pattern = 0xFF;
          break;
        case @"DASHDOT":
          factor = 1; pattern = 0x1C47;
          break;
        case @"DASHDOTDOT":
          factor = 1; pattern = 0xC93;
          break;
        case @"DOT":
          factor = 1; pattern = 0x101;
          break;
        case @"SOLID":
          factor = 1; pattern = 0xFFFF;
          break;
      }
    }

    /// <summary>
    /// Filled either from the file or, through the constructor, from the caller's defaults.
    /// </summary>
    public struct LineDrawingAttributes
    {
      public int LineColor;
      public double LineWeight;
      public string LineType;
      public int LinePattern;
      public int LineFactor;

      public LineDrawingAttributes(int color, double weight, int pattern, int factor)
      {
        LineColor = color;
        LineWeight = weight;
        LineType = "Custom";
        LinePattern = pattern;
        LineFactor = factor;
      }
    };

    public struct PointDrawingAttributes
    {
      public int PointColor;
      public double PointSize;

      public PointDrawingAttributes(int color, double size)
      {
        PointColor = color;
        PointSize = size;
      }
    };

    private static XmlDocument m_Document;
    /// <summary>
    /// Static, so once any read fails in any instance, later failures anywhere are no longer
    /// logged.
    /// </summary>
    private static bool m_ErrorState = false;
  }

}
