/*
 * Models a rule-tree node that owns a list of render handler proxies and an optional blend color,
 * and moves both to and from XML. Reading passes each RenderHandler child through
 * ReadRenderHandlerFromXMLStatic. That method maps a deprecated ClassID to a short type name
 * through a static table, asks the factory registry in DrawingRuleTreeReadArgs for matching
 * drawing attributes, and drops handlers whose targets miss the requested window. Writing emits
 * the node flags as attributes, lets the base class write, then writes one RenderHandler element
 * per proxy. Setters and handler edits report a Drawing change through OnChanged, and
 * ComputeBlendedColor layers this node's and its ancestors' colors over a base color.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;

using Cyvovo.Core.Configuration;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Core.UI.ObjectRenderSystem {
  /// <summary>
  /// Contains a collection of RenderHandlerProxy-Objects that allows
  /// to draw the input data on the screen.
  /// 
  /// If any input data record is qualified with set of rules
  /// and it is reached in rule-tree, then the record data
  /// iterates through this collection to be drawn
  /// using the list of the render handlers.
  /// </summary>
  public class DrawingRuleTreeNode : ConditionRuleNode {
    #region Static inits
    /// <summary>
    /// The logger is keyed by the declaring type, so its messages appear under this class's full
    /// name.
    /// </summary>
    private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Fills the ClassID lookup table once, before any static member can run, so classIdToType
    /// always sees a populated dictionary.
    /// </summary>
    static DrawingRuleTreeNode() {
      m_replacements = new Dictionary<string, string>();
      InitiateReplacements();
    }
    #endregion


    /// <summary>
    /// Only the proxy list is emptied; the proxies themselves are not disposed here, and the base
    /// class still runs its own Dispose for both values of disposing.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        // release all RenderHandlerProxies
        m_RenderHandlers.Clear();
      }
      base.Dispose(disposing);
    }


    #region Color change


    /// <summary>
    /// Wraps a Color in a reference type so that a null NodeColor can mean the node adds no blend
    /// layer; Color is a struct and cannot be null.
    /// </summary>
    public class DrawingRuleTreeNodeColor {
      private Color c;
      public DrawingRuleTreeNodeColor(Color c) {
        this.c = c;
      }
      /// <summary>
      /// Lets callers write (DrawingRuleTreeNodeColor)someColor, as ReadFromXML does; each
      /// conversion creates a new wrapper.
      /// </summary>
      public static explicit operator DrawingRuleTreeNodeColor(Color c) {
        return new DrawingRuleTreeNodeColor(c);
      }

      public Color ToColor() {
        return c;
      }
    }

    #endregion

    #region Public Properties
    /// <summary>
    /// Drawing rule can contain N number of RenderHandlers that are applied to the input data
    /// </summary>
    public Collection<RenderHandlerProxy> RenderHandlers { get { return m_RenderHandlers; } }
    #endregion




    #region Public methods
    /// <summary>
    /// Notifies that mode has been changed so that tree's
    /// Revision ready will be incremented
    /// </summary>
    /// <param name="renderHandler"></param>
    public void AddRenderHandler(RenderHandlerProxy renderHandler) {
      // The collection accepts duplicates, and the Drawing change is raised after the add so
      // listeners see the new handler.
      RenderHandlers.Add(renderHandler);
      OnChanged(RuleChangeFlags.Drawing);
    }

    /// <summary>
    /// Removes RenderHandler from the drawing rule
    /// 
    /// Notifies that mode has been changed so that tree's
    /// Revision ready will be incremented
    /// </summary>
    /// <param name="renderHandler"></param>
    public void RemoveRenderHandler(RenderHandlerProxy renderHandler) {
      // Collection.Remove returns false when the proxy is absent, but the change notification is
      // raised anyway.
      RenderHandlers.Remove(renderHandler);
      OnChanged(RuleChangeFlags.Drawing);
    }

    /// <summary>
    /// Gets, sets if drawing of any input data record
    /// will be drawn by RenderHandlers that are
    /// part of this rule.
    /// </summary>
    public bool Enabled {
      get {
        return m_enabled;
      }
      // Like the other setters here, this raises the Drawing change even when the new value equals
      // the old one.
      set {
        m_enabled = value;
        OnChanged(RuleChangeFlags.Drawing);
      }
    }

    /// <summary>
    /// Gets sets the whether this drawingNode is
    /// a user created node or is it automatically
    /// added (when user wants to render a single
    /// dataRecord).
    /// </summary>
    public bool SystemNode {
      get {
        return m_systemNode;
      }
      set {
        m_systemNode = value;
        OnChanged(RuleChangeFlags.Drawing);
      }
    }


    /// <summary>
    /// Gets sets the node's blended color. if none -> null
    /// </summary>
    public DrawingRuleTreeNodeColor NodeColor {
      get {
        return m_nodeColor;
      }
      set {
        m_nodeColor = value;
        OnChanged(RuleChangeFlags.Drawing);
      }
    }
    public Color ComputeBlendedColor(Color colorToBeBlended) {
      return ComputeBlendedColor(this, colorToBeBlended);
    }
    /// <summary>
    /// Uses GDI+ as a one-pixel compositor. The base color is painted first, then the color nodes
    /// on the path to the root are drawn over it with normal alpha blending, and the pixel is read
    /// back. Example: an opaque white base under a node color of A=128, R=255, G=0, B=0 gives
    /// roughly opaque (255, 127, 127). With no colors on the path, the base color comes back.
    /// </summary>
    internal static Color ComputeBlendedColor(IRuleNode node, Color colorToBeBlended) {
      // Premultiplied 32-bit ARGB keeps alpha in the pixel, so a translucent base color keeps its
      // transparency in the result.
      var bm = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
      var g = System.Drawing.Graphics.FromImage(bm);
      g.FillRectangle(new SolidBrush(colorToBeBlended), 0, 0, 1, 1);

      ComputeBlendedColor(node, g);
      return bm.GetPixel(0, 0);
    }

    /// <summary>
    /// Recurses through Parent until it reaches null, so the node's own color is painted first and
    /// each ancestor's color lands on top. A nearly opaque ancestor color therefore hides its
    /// descendants' colors. Nodes of other types, or nodes without a NodeColor, add nothing, but
    /// the walk still passes through them.
    /// </summary>
    private static void ComputeBlendedColor(IRuleNode ruleNode, Graphics g) {
      if (ruleNode == null) return;

      var rule = ruleNode as DrawingRuleTreeNode;
      if (rule != null && rule.NodeColor != null) {
        g.FillRectangle(new SolidBrush(rule.NodeColor.ToColor()), 0, 0, 1, 1);
      }

      ComputeBlendedColor(ruleNode.Parent, g);
    }

    #endregion

    #region XML
    /// <summary>
    /// Returns the XML of the complete drawing rule, 
    /// including the XML of the drawing attributes
    /// associated with it.
    /// </summary>
    /// <param name="xmlWriter">target XmlWriter.</param>
    /// <param name="writeArgs">the ruletree write args object used to configure the call</param>
    public override void WriteToXML(XmlWriter xmlWriter, RuleTreeWriteArgsBase writeArgs) {
      // Attributes are written only when they differ from what ReadFromXML assumes when they are
      // missing: SystemNode only when true, and Enabled only when false.
      if (m_systemNode) {
        xmlWriter.WriteAttributeString("SystemNode", m_systemNode.ToString(CultureInfo.InvariantCulture));
      }

      if (!m_enabled) {
        xmlWriter.WriteAttributeString("Enabled", m_enabled.ToString(CultureInfo.InvariantCulture));
      }
      if (NodeColor != null) {
        Color c = NodeColor.ToColor();
        // Stored as decimal A,R,G,B; for example, semi-transparent red becomes "128,255,0,0".
        // ReadFromXML splits on the commas in the same order.
        xmlWriter.WriteAttributeString("NodeColor", string.Format("{0},{1},{2},{3}", c.A, c.R, c.G, c.B));
      }

      // These attributes go out before the base call, because XmlWriter rejects attributes once an
      // element has child content.
      base.WriteToXML(xmlWriter, writeArgs);
    }

    /// <summary>
    /// Writes one RenderHandler element per proxy, in collection order. Type and DrawOrder are
    /// always present; Enabled is written only when false, and Target only when targets exist. The
    /// proxy's drawing attributes then write into the same element.
    /// </summary>
    public static void WriteRenderHandlersToXmlStatic(XmlWriter xmlWriter, RuleTreeWriteArgsBase writeArgs, Collection<RenderHandlerProxy> renderHandlers) {
      foreach (RenderHandlerProxy renderHandler in renderHandlers) {
        xmlWriter.WriteStartElement("RenderHandler");

        xmlWriter.WriteAttributeString("Type", renderHandler.Type);

        //Write a zero by default / if not writing other settings.
        xmlWriter.WriteAttributeString("DrawOrder", renderHandler.DrawOrder.ToString(CultureInfo.InvariantCulture));

        if (!renderHandler.Enabled) {
          xmlWriter.WriteAttributeString("Enabled", renderHandler.Enabled.ToString(CultureInfo.InvariantCulture));
        }

        // Targets are joined with " | ", so PlanWindow and Window3D give "PlanWindow | Window3D".
        // The reader splits on '|' and trims. With no Target attribute, the reader applies no
        // window filtering.
        if (renderHandler.Targets != null && renderHandler.Targets.Count > 0) {
          string targetList = "";
          bool first = true;

          foreach (RenderHandlerProxy.Target t in renderHandler.Targets) {
            if (!first) {
              targetList += " | ";
            }

            switch (t) {
            case RenderHandlerProxy.Target.PlanWindow:
              targetList += "PlanWindow";
              break;
            case RenderHandlerProxy.Target.Window3D:
              targetList += "Window3D";
              break;
            case RenderHandlerProxy.Target.LongSectionWindow:
              targetList += "LongSectionWindow";
              break;
            case RenderHandlerProxy.Target.CrossSectionWindow:
              targetList += "CrossSectionWindow";
              break;
            }
            first = false;
          }
          xmlWriter.WriteAttributeString("Target", targetList);
        }
        (renderHandler.DrawingAttributes).WriteToXML(xmlWriter);

        // Closes the RenderHandler element after the drawing attributes have written into it.
        xmlWriter.WriteEndElement();
      }
    }

    /// <summary>
    /// Base extra elements come first, followed by the RenderHandler elements.
    /// </summary>
    protected override void WriteExtraElementsToXml(XmlWriter xmlWriter, RuleTreeWriteArgsBase writeArgs) {
      if (xmlWriter == null) {
        throw new ArgumentNullException("xmlWriter");
      }
      // write render-handlers to XML
      base.WriteExtraElementsToXml(xmlWriter, writeArgs);
      WriteRenderHandlersToXmlStatic(xmlWriter, writeArgs, m_RenderHandlers);
    }

    /// <summary>
    /// Overridden to read DrawingRules.
    /// 
    /// Creates RenderHandlerProxy-Objects from attributes (e.g. attribute-handlers)
    /// of the xml element "RenderHandler".
    /// </summary>
    /// <param name="xmlElement">target XmlElement.</param>
    /// <param name="readArgs"></param>
    public override void ReadFromXML(XmlElement xmlElement, RuleTreeReadArgsBase readArgs) {
      // Handlers are read before the node's flags and before the base class, and are added without
      // raising OnChanged. A handler that fails to parse or is filtered out by window is skipped,
      // and the rest are still read.
      foreach (XmlElement renderHandlerNode in xmlElement.SelectChildElements("RenderHandler")) {
        ReadRenderHandlerFromXML(renderHandlerNode, readArgs);
      }

      // read and ready the SystemNode flag.
      string systemNode = xmlElement.GetAttribute("SystemNode");
      // bool.TryParse writes false into the field on failure. A missing or unparsable value
      // therefore means not a system node, overriding the field initializer's true.
      if (string.IsNullOrWhiteSpace(systemNode) || !bool.TryParse(systemNode, out m_systemNode)) {
        m_systemNode = false;
      }

      // read and ready the state (Enabled/Disabled)
      string enabled = xmlElement.GetAttribute("Enabled");
      // A missing or unparsable Enabled attribute means enabled, matching the writer, which only
      // emits Enabled="False".
      if (string.IsNullOrWhiteSpace(enabled) || !bool.TryParse(enabled, out m_enabled)) {
        m_enabled = true;
      }

      // Read Blended Color
      string color = xmlElement.GetAttribute("NodeColor");
      // A value without exactly four comma-separated parts is ignored, and NodeColor keeps its
      // current value. With four parts, non-numeric text makes int.Parse throw, and numbers
      // outside 0–255 make Color.FromArgb throw.
      if (!String.IsNullOrEmpty(color)) {
        string[] components = color.Split(new char[] { ',' });
        if (components.Length == 4) {
          int a = int.Parse(components[0]);
          int r = int.Parse(components[1]);
          int g = int.Parse(components[2]);
          int b = int.Parse(components[3]);

          // Set through the property, so this value raises a Drawing change during reading, unlike
          // the fields assigned above.
          NodeColor = (DrawingRuleTreeNodeColor)Color.FromArgb(a, r, g, b);
        }
      }

      // The base class reads last, after this node's handlers and flags are in place.
      base.ReadFromXML(xmlElement, readArgs);
    }


    /// <summary>
    /// Type.GetType returns null when the name cannot be resolved; subclasses can override the
    /// lookup.
    /// </summary>
    protected virtual Type GetRenderHandlerType(string classId) {
      return Type.GetType(classId);
    }

    /// <summary>
    /// Keys hold the whole attribute text, including ClassID=" and the closing quote, so lookups
    /// must wrap the raw value the same way. Several class IDs share one short name; for example,
    /// the plan, cross-section and long-section line handlers all become Line.
    /// </summary>
    private static void InitiateReplacements() {
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.BaseLineOSGRenderHandler, Novapoint.Core.UI.BaseLineOSGRenderPlugin\""] = "BaseLine";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.GeoSuiteCrossSectionOpenGLBoreholeHandler, Novapoint.Core.UI.GeoSuiteRenderHandlers\""] = "Borehole";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.GeoSuiteLongSectionOpenGLBoreholeHandler, Novapoint.Core.UI.GeoSuiteRenderHandlers\""] = "Borehole";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.GeoSuiteOSGBoreholeHandler, Novapoint.Core.UI.GeoSuiteRenderHandlers\""] = "Borehole";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.GeoSuiteBoreholeSymbolRenderHandler, Novapoint.Core.UI.GeoSuiteRenderHandlers\""] = "BoreholeSymbol";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.ContourLinesOSGHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "ContourLines";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOSGDeletedFeaturesHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "DeletedFeatures";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.IsolinesOSGHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "IsoLines";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.GeoSuiteLongSectionOpenGLLabDataHandler, Novapoint.Core.UI.GeoSuiteRenderHandlers\""] = "LabData";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOSGLineHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "Line";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultCrossSectionOpenGLLineHandler, Novapoint.Core.UI.DefaultCrossSectionOpenGLRender\""] = "Line";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultLongSectionOpenGLLineHandler, Novapoint.Core.UI.DefaultLongSectionOpenGLRender\""] = "Line";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.LineStyleOpenGLRenderHandler, Novapoint.Core.UI.StyleOpenGLRenderPlugin\""] = "LineStyle";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.OSG.LineStyleOSGRenderHandler, Novapoint.Core.UI.StyleOSGRenderPlugin\""] = "LineStyle";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.NetworkOSGLocationalHandler, Novapoint.Core.UI.NetworkOSGRenderPlugin\""] = "Locational";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.OSG.LogItemOSGRenderHandler, Novapoint.Core.UI.LogItemOSGRenderPlugin\""] = "LogItem";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.LogItemOSGRenderHandler, Novapoint.Core.UI.LogItemOSGRenderPlugin\""] = "LogItem";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.PatternStyleOSGRenderHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "PatternStyle";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOSGPointHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "Point";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultCrossSectionOpenGLPointHandler, Novapoint.Core.UI.DefaultCrossSectionOpenGLRender\""] = "Point";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultLongSectionOpenGLPointHandler, Novapoint.Core.UI.DefaultLongSectionOpenGLRender\""] = "Point";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.PointCloudOSGHandler, Novapoint.PointCloud\""] = "PointCloud";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Extensions.PointCloud.PointCloudOSGHandler, Novapoint.PointCloud\""] = "PointCloudAdvanced";
      // The same key was set two lines above, and this later assignment replaces it, so that class
      // ID resolves to PointCloudAdvanced.
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.PointCloudOSGHandler, Novapoint.PointCloud\""] = "PointCloudAdvanced";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOSGSolidHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "Solid";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.SNFOSGHandler, Novapoint.Core.UI.SpatialToNetworkFeatureOSGRenderPlugin\""] = "SNF";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOSGSurfaceHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "Surface";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultCrossSectionSurfaceHandler, Novapoint.Core.UI.DefaultCrossSectionOpenGLRender\""] = "Surface";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultLongSectionSurfaceHandler, Novapoint.Core.UI.DefaultLongSectionOpenGLRender\""] = "Surface";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultCrossSectionSurfaceHandler, Novapoint.Core.UI.DefaultLongSectionOpenGLRender\""] = "Surface";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOpenGLSurfaceHandler, Novapoint.Core.UI.DefaultOpenGLRenderPlugin\""] = "Surface";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOSGSymbolHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "Symbol";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.OSGSymbolRenderHanlder, Novapoint.Core.UI.SymbolsOSGRenderPlugin\""] = "Symbol";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOSGTempBoundaryHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "TempBoundary";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Terrain.UI.TerrainOsgHandler, Novapoint.Terrain\""] = "Terrain";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Terrain.UI.TerrainOsgOverlayHandler, Novapoint.Terrain\""] = "TerrainOverlayed";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOSGTextHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "Text";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOSGTextSymbolHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "TextSymbol";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.SectionOpenGLSymbolRenderHandler, Novapoint.Core.UI.SectionSymbolsOpenGLRenderPlugin\""] = "Symbol";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.TinOSGHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "TIN";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.TIN.TinOSGHandler, Novapoint.Core.UI.TIN.TinOSGRenderPlugin\""] = "TIN";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOSGTriangulationHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "TIN";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.VectorSymbolOSGRenderHandler, Novapoint.Core.UI.SymbolsOSGRenderPlugin\""] = "VectorSymbol";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.OSG.VectorSymbolOSGRenderHandler, Novapoint.Core.UI.SymbolsOSGRenderPlugin\""] = "VectorSymbol";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.WeaknessZoneOSGHandler, Novapoint.Core.UI.WeaknessZoneOSGRenderPlugin\""] = "WeaknessZone";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Wms.UI.WmsOsgHandler, Novapoint.WMS\""] = "Terrain";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOSGWMSHandler, Novapoint.Core.UI.DefaultOSGRenderPlugin\""] = "Terrain";
      m_replacements["ClassID=\"Cyvovo.Novapoint.Core.UI.WmsRenderHandler, Novapoint.Core.UI.WmsOSGRenderPlugin\""] = "Terrain";

      m_replacements["ClassID=\"Cyvovo.Novapoint.Wms.UI.WmsOsgOverlayHandler, Novapoint.WMS\""] = "TerrainOverlayed";
    }

    /// <summary>
    /// Logs and returns null for an unknown class ID. The caller then leaves the proxy's Type null
    /// and skips that attribute.
    /// </summary>
    private static string classIdToType(string classID) {
      if (!m_replacements.ContainsKey(classID)) {
        m_Log.ErrorFormat("RenderHandler type for classId {0} is unknown! Objects affected by this won't be drawn!", classID);
        return null;
      } else {
        return m_replacements[classID];
      }

    }
    /// <summary>
    /// Builds one proxy from a RenderHandler element; it starts enabled and takes its factory
    /// registry from the read args. Returns null when the node has no attributes, the args are not
    /// DrawingRuleTreeReadArgs, the type has no registered drawing attributes, a target name is
    /// unknown, or the targets miss the requested window. Attribute names not listed below are
    /// ignored.
    /// </summary>
    public static RenderHandlerProxy ReadRenderHandlerFromXMLStatic(XmlNode renderHandlerNode, RuleTreeReadArgsBase readArgs) {
      DrawingRuleTreeReadArgs drawingReadArgs = null;
      // XmlNode.Attributes is null for nodes that are not elements.
      if (renderHandlerNode.Attributes == null) return null;

      drawingReadArgs = readArgs as DrawingRuleTreeReadArgs;

      if (drawingReadArgs == null) {
        m_Log.Error("Parsing the RenderHandler node without args will fail! Skipping");
        return null;
      }

      RenderHandlerProxy newRenderHandler = new RenderHandlerProxy {
        Enabled = true,
        RenderHandlerFactoriesRegistry = drawingReadArgs.FactoryRegistry
      };

      // Attributes are handled in document order. If both Type and ClassID appear, the later one
      // overwrites the Type set by the earlier one.
      foreach (XmlAttribute ruleNodeAttribute in renderHandlerNode.Attributes) {
        switch (ruleNodeAttribute.Name) {
          // was old xml, pre gentech 3.0
          // move from oldxml to ProxyType
          case "ClassID":

            // Example: ClassID value "Cyvovo.Novapoint.Core.UI.DefaultOSGPointHandler,
            // Novapoint.Core.UI.DefaultOSGRenderPlugin" is looked up as ClassID="…" around that
            // text and yields Point.
            newRenderHandler.Type = classIdToType("ClassID=\"" + ruleNodeAttribute.Value + "\"");
            // An unknown class ID moves on to the next attribute instead of discarding the
            // handler.
            if (string.IsNullOrEmpty(newRenderHandler.Type)) {
              m_Log.ErrorFormat("DEPRECATED usage of drawing rule: update your drawing rule to use Type= instead of ClassId=\"{0}\" in the RenderHandler tag! [Unknown ClassID]", ruleNodeAttribute.Value);
              continue;
            } else {
              m_Log.WarnFormat("DEPRECATED usage of drawing rule: update your drawing rule to use Type=\"{0}\" instead of ClassId=\"{1}\" in the RenderHandler tag!", newRenderHandler.Type, ruleNodeAttribute.Value);
              // Requires FactoryRegistry on the read args. If the registry yields null, the whole
              // handler is discarded below.
              newRenderHandler.DrawingAttributes = drawingReadArgs.FactoryRegistry.CreateDrawingAttributes(correctType(newRenderHandler.Type));

              if (newRenderHandler.DrawingAttributes == null) {
                m_Log.ErrorFormat("DrawingAttributes of type \"{0}\" seems not to be supported!", ruleNodeAttribute.Value);
                m_Log.Error("Maybe you forgot to register the render plug-in defining them");
                m_Log.Error("in the config file, e.g. NovapointBase.Config.xml,");
                m_Log.Error("within the <ui:RenderManager>'s <ui:Plugins> section. Like this:");
                m_Log.Error("<ui:RenderManager>");
                m_Log.Error("         <ui:Plugins>");
                m_Log.Error("                   <ui:Plugin ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOSGRenderPlugin, Novapoint.Core.UI.DefaultOSGRenderPlugin\"/>");
                m_Log.Error("HERE YOUR PLUGIN-> <ui:Plugin ClassID=\"YOUR_PLUGIN_FULL_CLASS_NAME, DLL_WHERE_YOUR_PLUGIN_IS_DEFINED\"/>");
                m_Log.Error("         </ui:Plugins>");
                m_Log.Error("</ui:RenderManager>");
                return null;
              }
              // The drawing attributes receive the whole RenderHandler element, not just this
              // attribute.
              newRenderHandler.DrawingAttributes.ReadFromXML(renderHandlerNode);
              break;
            }

          // new xml, introduces ProxyTypes
          case "Type":
            // Surrounding whitespace is trimmed, and a blank value is logged and skipped.
            newRenderHandler.Type = ruleNodeAttribute.Value.Trim();
            if (string.IsNullOrEmpty(newRenderHandler.Type)) {
              m_Log.Error("RenderHandler type is null!");
              continue;
            } else {
              // correctType changes only the name passed to the registry: Type="WMS", in any case,
              // keeps WMS on the proxy but gets Terrain drawing attributes.
              newRenderHandler.DrawingAttributes = drawingReadArgs.FactoryRegistry.CreateDrawingAttributes(correctType(newRenderHandler.Type));

              if (newRenderHandler.DrawingAttributes == null) {
                m_Log.ErrorFormat("DrawingAttributes of type \"{0}\" seems not to be supported!", ruleNodeAttribute.Value);
                m_Log.Error("Maybe you forgot to register the render plug-in defining them");
                m_Log.Error("in the config file, e.g. NovapointBase.Config.xml,");
                m_Log.Error("within the <ui:RenderManager>'s <ui:Plugins> section. Like this:");
                m_Log.Error("<ui:RenderManager>");
                m_Log.Error("         <ui:Plugins>");
                m_Log.Error("                   <ui:Plugin ClassID=\"Cyvovo.Novapoint.Core.UI.DefaultOSGRenderPlugin, Novapoint.Core.UI.DefaultOSGRenderPlugin\"/>");
                m_Log.Error("HERE YOUR PLUGIN-> <ui:Plugin ClassID=\"YOUR_PLUGIN_FULL_CLASS_NAME, DLL_WHERE_YOUR_PLUGIN_IS_DEFINED\"/>");
                m_Log.Error("         </ui:Plugins>");
                m_Log.Error("</ui:RenderManager>");
                return null;
              }
              newRenderHandler.DrawingAttributes.ReadFromXML(renderHandlerNode);
              break;
            }
          case "Target":
            Collection<RenderHandlerProxy.Target> targetList = new Collection<RenderHandlerProxy.Target>();

            // Names are split on '|', trimmed and matched ignoring case, so " planWindow |
            // Window3D" gives PlanWindow and then Window3D. Any unrecognised piece discards the
            // whole handler, including an empty piece from a trailing '|'.
            string[] targets = ruleNodeAttribute.Value.Split(new char[] { '|' });
            foreach (string t in targets) {
              switch (t.Trim().ToLower()) {
                case "planwindow":
                  targetList.Add(RenderHandlerProxy.Target.PlanWindow);
                  break;
                case "window3d":
                  targetList.Add(RenderHandlerProxy.Target.Window3D);
                  break;
                case "longsectionwindow":
                  targetList.Add(RenderHandlerProxy.Target.LongSectionWindow);
                  break;
                case "crosssectionwindow":
                  targetList.Add(RenderHandlerProxy.Target.CrossSectionWindow);
                  break;
                default:
                  m_Log.ErrorFormat("Invalid target: {0}", t);
                  return null;
              }
            }

            newRenderHandler.Targets = targetList;

            // When the args name a window, the handler is kept only if the name is "all" or
            // matches one of its listed targets.
            if (drawingReadArgs != null && !string.IsNullOrWhiteSpace(drawingReadArgs.WindowName)) {
              bool ok;

              if (drawingReadArgs.WindowName.ToLower() == "all") {
                ok = true;
              } else {
                // Matches the raw split names ignoring case, so WindowName must use a target
                // spelling such as "Window3D".
                ok = targets.Any(t => drawingReadArgs.WindowName.Equals(t.Trim(), StringComparison.OrdinalIgnoreCase));
              }

              if (!ok) {
                return null;
              }
            }
            break;
          case "DrawOrder":
            // Convert.ToInt32 throws on non-integer text, and the exception propagates to the
            // caller instead of skipping the handler.
            newRenderHandler.DrawOrder = Convert.ToInt32(ruleNodeAttribute.Value);
            break;
          case "Enabled":
            // Convert.ToBoolean accepts true or false in any case and throws on other text.
            newRenderHandler.Enabled = Convert.ToBoolean(ruleNodeAttribute.Value);
            break;
        }
      }
      // A node with neither a Type nor a ClassID attribute still returns a proxy, with
      // DrawingAttributes left unset.
      return newRenderHandler;
    }

    /// <summary>
    /// Links the parsed drawing attributes back to this node and appends the proxy; null results
    /// from the static reader are dropped.
    /// </summary>
    private void ReadRenderHandlerFromXML(XmlNode renderHandlerNode, RuleTreeReadArgsBase readArgs) {
      RenderHandlerProxy newRenderHandler = ReadRenderHandlerFromXMLStatic(renderHandlerNode, readArgs);


      if (newRenderHandler != null) {
        //This cast should be fine... Should only be the mainnode in the rule that can return null, hence not accesed by this method.
        //This clause could perhaps be a bit harsh in some cases, but we dont currently see a valid reason for using a different node.
        newRenderHandler.DrawingAttributes.TreeNode = this as DrawingRuleTreeNode;
        RenderHandlers.Add(newRenderHandler);
      }
    }

    #endregion




    #region Private Members
    /// <summary>
    /// Maps WMS, in any case, to Terrain and returns every other name unchanged.
    /// </summary>
    private static string correctType(string type) {
      if (type.Equals("WMS", StringComparison.InvariantCultureIgnoreCase)) {
        type = "Terrain";
      }
      return type;
    }


    /// <summary>
    /// Null means the node contributes no layer to ComputeBlendedColor.
    /// </summary>
    private DrawingRuleTreeNodeColor m_nodeColor = null;


    /// <summary>
    /// Readonly, so RenderHandlers always exposes the same list instance and only its contents
    /// change.
    /// </summary>
    private readonly Collection<RenderHandlerProxy> m_RenderHandlers =
      new Collection<RenderHandlerProxy>();

    private bool m_enabled = true;

    /// <summary>
    /// A new node starts as a system node, but ReadFromXML sets false when the SystemNode attribute
    /// is absent.
    /// </summary>
    private bool m_systemNode = true;
    /// <summary>
    /// Shared by all instances; filled by the static constructor.
    /// </summary>
    private static Dictionary<string, string> m_replacements;
    #endregion
  }

  /// <summary>
  /// Carries what the handler reader needs: an optional window filter and the registry that creates
  /// drawing attributes. FactoryRegistry must be set before reading any node with a Type or ClassID
  /// attribute.
  /// </summary>
  public class DrawingRuleTreeReadArgs : RuleTreeReadArgsBase {
    /// <summary>
    /// Null or blank disables window filtering, and "all" in any case accepts every handler that
    /// lists targets.
    /// </summary>
    public string WindowName { get; set; }

    public RenderFactoryRegistry FactoryRegistry { get; set; }


  }
}
