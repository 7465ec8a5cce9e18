/*
 * Default render plugin that maps render type names to new default drawing-attribute objects and
 * reports which type names it supports. It applies to no render target and provides no render
 * handler factory. Enabled, Name and Owner are plain settable properties. A lazily created
 * ResourceManager reads the assembly's DefaultOSGResources, and a resource culture can be stored
 * alongside it.
 */
namespace Cyvovo.Novapoint.Core.UI
{
  using Cyvovo.Beldalio.Core.UI;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Reflection;
  using System.Resources;
  using System.Runtime.InteropServices;
  using Cyvovo.Core.UI.ObjectRenderSystem;

  public class RenderPlugin : IRenderPlugin
  {
      private object m_owner;
      private bool m_enabled;
      private string m_name;
      private List<IRenderHandlerFactory> m_Factories;

      /// <summary>
      /// The factory list starts as null, and nothing in this class creates it.
      /// </summary>
      public RenderPlugin() {
          this.m_Factories = null;
      }

      /// <summary>
      /// Subclasses override this method to claim a target.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public virtual bool AppliesTo(IRenderTarget renderTarget) {
          return false;
      }

      /// <summary>
      /// Matches renderType by exact, case-sensitive string equality against a fixed set of names
      /// and returns a new attributes object on each call, so callers may change the result freely.
      /// Null is returned both for unknown names and for known names with no default here, such as
      /// BaseLine, PointCloud or WMS, so the result alone does not tell the two cases apart. Some
      /// names share a type: Terrain and TerrainOverlayed both give TerrainDrawingAttrs, and Text
      /// and TextSection both give TextDrawingAttrs.
      /// </summary>
      public virtual DrawingAttributes CreateDefaultDrawingAttributesForType(string renderType) {
          if ("Alignment" == renderType) {
              return new AlignmentDrawingAttrs();
          }
          if ("BaseLine" == renderType) {
              return null;
          }
          if ("Borehole" == renderType) {
              return null;
          }
          if ("BoreholeSymbol" == renderType) {
              return null;
          }
          if ("ColorStripe" == renderType) {
              return new ColorStripeDrawingAttrs();
          }
          if ("ContourLines" == renderType) {
              return new ContourLinesDrawingAttrs();
          }
          if ("CutFill" == renderType) {
              return new CutFillDrawingAttrs();
          }
          if ("DeletedFeatures" == renderType) {
              return new DeletedFeaturesDrawingAttrs();
          }
          if ("Isolines" == renderType) {
              return new IsolinesDrawingAttrs();
          }
          if ("Label" == renderType) {
              return new LabelDrawingAttrs();
          }
          if ("LabData" == renderType) {
              return null;
          }
          if ("Line" == renderType) {
              return new LineDrawingAttrs();
          }
          if ("LineStyle" == renderType) {
              return new LineStyleDrawingAttrs();
          }
          if ("LogItem" == renderType) {
              return new LogItemDrawingAttrs();
          }
          if ("PatternStyle" == renderType) {
              return new PatternStyleDrawingAttrs();
          }
          if ("PipeArrow" == renderType) {
              return new WSPipeArrowDrawingAttrs();
          }
          if ("Point" == renderType) {
              return new PointDrawingAttrs();
          }
          if ("PointSection" == renderType) {
              return new PointSectionDrawingAttrs();
          }
          if ("PointCloud" == renderType) {
              return null;
          }
          if ("PointCloudAdvanced" == renderType) {
              return null;
          }
          if ("PolygonOfTrees" == renderType) {
              return new PolygonOfTreesDrawingAttrs();
          }
          if ("Solid" == renderType) {
              return new SolidDrawingAttrs();
          }
          if ("SNF" == renderType) {
              return null;
          }
          if ("Surface" == renderType) {
              return new SurfaceDrawingAttrs();
          }
          if ("Symbol" == renderType) {
              return new SymbolDrawingAttrs();
          }
          // TempSymbol differs from Symbol only in the two values set here: a vertical alignment
          // of 0 and a fixed absolute height.
          if ("TempSymbol" == renderType) {
              SymbolDrawingAttrs attrs = new SymbolDrawingAttrs();
              attrs.VerticalAlign = 0.0;
              attrs.AbsoluteHeight = 0x12;
              return attrs;
          }
          if ("TempBoundary" == renderType) {
              return new TempBoundaryDrawingAttrs();
          }
          if ("Terrain" == renderType) {
              return new TerrainDrawingAttrs();
          }
          if ("TerrainOverlayed" == renderType) {
              return new TerrainDrawingAttrs();
          }
          if ("Text" == renderType) {
              return new TextDrawingAttrs();
          }
          if ("TextSymbol" == renderType) {
              return new TextSymbolDrawingAttrs();
          }
          if ("TextSection" == renderType) {
              return new TextDrawingAttrs();
          }
          if ("TextSymbolSection" == renderType) {
              return null;
          }
          if ("TIN" == renderType) {
              return new TinDrawingAttrs();
          }
          if ("VectorSymbol" == renderType) {
              return new VectorSymbolDrawingAttrs();
          }
          if ("WeaknessZone" == renderType) {
              return null;
          }
          if ("WMS" == renderType) {
              return null;
          }
          if ("WMSOverlayed" == renderType) {
              return null;
          }
          return null;
      }

      /// <summary>
      /// Builds a new list on each call. It is not the same set as the names handled above:
      /// AlignmentSection has no branch there and TextSymbolSection maps to null, while names that
      /// map to null, such as BaseLine and WMS, are left out of this list.
      /// </summary>
      public virtual List<string> GetSupportedDrawingAttributesTypes() {
          List<string> list = new List<string>();
          list.Add("Alignment");
          list.Add("ContourLines");
          list.Add("ColorStripe");
          list.Add("CutFill");
          list.Add("DeletedFeatures");
          list.Add("Isolines");
          list.Add("Label");
          list.Add("Line");
          list.Add("LineStyle");
          list.Add("LogItem");
          list.Add("PatternStyle");
          list.Add("PipeArrow");
          list.Add("Point");
          list.Add("PointSection");
          list.Add("AlignmentSection");
          list.Add("Solid");
          list.Add("Surface");
          list.Add("Symbol");
          list.Add("TempSymbol");
          list.Add("TempBoundary");
          list.Add("Terrain");
          list.Add("TerrainOverlayed");
          list.Add("Text");
          list.Add("TextSymbol");
          list.Add("TextSection");
          list.Add("TextSymbolSection");
          list.Add("TIN");
          list.Add("VectorSymbol");
          return list;
      }

      /// <summary>
      /// Returns no factory for any type; subclasses supply one by overriding.
      /// </summary>
      public virtual IRenderHandlerFactory GetRenderHandlerFactoryForType(string renderType) {
          return null;
      }

      /// <summary>
      /// Marshalled as a one-byte boolean for both get and set.
      /// </summary>
      public virtual bool Enabled {
          [return: MarshalAs(UnmanagedType.U1)]
          get {
              return this.m_enabled;
          }
          [param: MarshalAs(UnmanagedType.U1)]
          set {
              this.m_enabled = value;
          }
      }

      public virtual string Name {
          get {
              return this.m_name;
          }
          set {
              this.m_name = value;
          }
      }

      public virtual object Owner {
          get {
              return this.m_owner;
          }
          set {
              this.m_owner = value;
          }
      }

      /// <summary>
      /// Created on first access and reused after that; it looks up the resource name
      /// Cyvovo.Novapoint.Core.UI.DefaultOSGResources in the executing assembly.
      /// </summary>
      internal static ResourceManager ResourceManager {
          get {
              if (m_manager == null) {
                  m_manager = new ResourceManager("Cyvovo.Novapoint.Core.UI.DefaultOSGResources", Assembly.GetExecutingAssembly());
              }
              return m_manager;
          }
      }

      /// <summary>
      /// Only stored here; nothing in this class passes it to the ResourceManager.
      /// </summary>
      internal static CultureInfo Culture {
          get {
              return m_resourceCulture;
          }
          set {
              m_resourceCulture = value;
          }
      }

      /// <summary>
      /// Static, so every RenderPlugin instance shares the one manager and the one culture.
      /// </summary>
      private static ResourceManager m_manager = null;
      private static CultureInfo m_resourceCulture = null;
  }
}
