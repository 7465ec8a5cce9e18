namespace Cyvovo.Core.UI.ObjectRenderSystem.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Core.UI.ObjectRenderSystem.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Baseline.
        /// </summary>
        public static string BaseLine {
            get {
                return ResourceManager.GetString("BaseLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing baselines in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string BaseLine_Desc {
            get {
                return ResourceManager.GetString("BaseLine_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Borehole.
        /// </summary>
        public static string Borehole {
            get {
                return ResourceManager.GetString("Borehole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing Boreholes in the schematic view in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string Borehole_Desc {
            get {
                return ResourceManager.GetString("Borehole_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Borehole Longitudinal Sections.
        /// </summary>
        public static string BoreholeLongSection {
            get {
                return ResourceManager.GetString("BoreholeLongSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing Borehole Longitudinal Section objects in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string BoreholeLongSection_Desc {
            get {
                return ResourceManager.GetString("BoreholeLongSection_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Borehole Section.
        /// </summary>
        public static string BoreholeSection {
            get {
                return ResourceManager.GetString("BoreholeSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing borehole longitudinal sections in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string BoreholeSection_Desc {
            get {
                return ResourceManager.GetString("BoreholeSection_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Borehole Symbol.
        /// </summary>
        public static string BoreholeSymbol {
            get {
                return ResourceManager.GetString("BoreholeSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing borehole symbols in the schematic view in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string BoreholeSymbol_Desc {
            get {
                return ResourceManager.GetString("BoreholeSymbol_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ColorStripe.
        /// </summary>
        public static string ColorStripe {
            get {
                return ResourceManager.GetString("ColorStripe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing ColorStripes in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string ColorStripe_Desc {
            get {
                return ResourceManager.GetString("ColorStripe_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ContourLine.
        /// </summary>
        public static string ContourLines {
            get {
                return ResourceManager.GetString("ContourLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing ContourLines in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string ContourLines_Desc {
            get {
                return ResourceManager.GetString("ContourLines_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleted.
        /// </summary>
        public static string DeletedFeatures {
            get {
                return ResourceManager.GetString("DeletedFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing deleted features in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string DeletedFeatures_Desc {
            get {
                return ResourceManager.GetString("DeletedFeatures_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example.
        /// </summary>
        public static string Example {
            get {
                return ResourceManager.GetString("Example", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The example rule for demonstration purposes in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string Example_Desc {
            get {
                return ResourceManager.GetString("Example_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to render correctly due to errors in the graphical renderer..
        /// </summary>
        public static string FailedToRender {
            get {
                return ResourceManager.GetString("FailedToRender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Isolines.
        /// </summary>
        public static string Isolines {
            get {
                return ResourceManager.GetString("Isolines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing isolines in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string Isolines_Desc {
            get {
                return ResourceManager.GetString("Isolines_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line.
        /// </summary>
        public static string Line {
            get {
                return ResourceManager.GetString("Line", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing Line objects in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string Line_Desc {
            get {
                return ResourceManager.GetString("Line_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line.
        /// </summary>
        public static string LineStyle {
            get {
                return ResourceManager.GetString("LineStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing line style in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string LineStyle_Desc {
            get {
                return ResourceManager.GetString("LineStyle_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locational.
        /// </summary>
        public static string Locational {
            get {
                return ResourceManager.GetString("Locational", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing Locational objects in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string Locational_Desc {
            get {
                return ResourceManager.GetString("Locational_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LogItem.
        /// </summary>
        public static string LogItem {
            get {
                return ResourceManager.GetString("LogItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing LogItems in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string LogItem_Desc {
            get {
                return ResourceManager.GetString("LogItem_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point.
        /// </summary>
        public static string NetNode {
            get {
                return ResourceManager.GetString("NetNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing Point objects that are network nodes in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string NetNode_Desc {
            get {
                return ResourceManager.GetString("NetNode_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pattern.
        /// </summary>
        public static string PatternStyle {
            get {
                return ResourceManager.GetString("PatternStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing pattern style in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string PatternStyle_Desc {
            get {
                return ResourceManager.GetString("PatternStyle_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point.
        /// </summary>
        public static string Point {
            get {
                return ResourceManager.GetString("Point", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing Point objects in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string Point_Desc {
            get {
                return ResourceManager.GetString("Point_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point Cloud (Advanced).
        /// </summary>
        public static string PointCloudAdvanced {
            get {
                return ResourceManager.GetString("PointCloudAdvanced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The advanced rule for drawing Point Clouds in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string PointCloudAdvanced_Desc {
            get {
                return ResourceManager.GetString("PointCloudAdvanced_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point Section.
        /// </summary>
        public static string PointSection {
            get {
                return ResourceManager.GetString("PointSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing Point Section objects in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string PointSection_Desc {
            get {
                return ResourceManager.GetString("PointSection_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RefLink.
        /// </summary>
        public static string RefLink {
            get {
                return ResourceManager.GetString("RefLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing RefLink objects in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string RefLink_Desc {
            get {
                return ResourceManager.GetString("RefLink_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RefLinkParts.
        /// </summary>
        public static string RefLinkParts {
            get {
                return ResourceManager.GetString("RefLinkParts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing RefLinkParts in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string RefLinkParts_Desc {
            get {
                return ResourceManager.GetString("RefLinkParts_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RefLink (Including RefLinkParts).
        /// </summary>
        public static string RefLinkWithRefLinkParts {
            get {
                return ResourceManager.GetString("RefLinkWithRefLinkParts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing RefLinks and RefLinkParts in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string RefLinkWithRefLinkParts_Desc {
            get {
                return ResourceManager.GetString("RefLinkWithRefLinkParts_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No compatible render handlers found for drawing type: {0}.
        /// </summary>
        public static string RenderManager_BuildDrawing_No_compatible_render_handlers {
            get {
                return ResourceManager.GetString("RenderManager_BuildDrawing_No_compatible_render_handlers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Render is slow with errors in the graphical renderer..
        /// </summary>
        public static string RenderSlow {
            get {
                return ResourceManager.GetString("RenderSlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sky and Horizon.
        /// </summary>
        public static string SkyAndHorizon {
            get {
                return ResourceManager.GetString("SkyAndHorizon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for rendering background sky and horizon in a 3D view. (Relevant for OpenScape, OpenReal).
        /// </summary>
        public static string SkyAndHorizon_Desc {
            get {
                return ResourceManager.GetString("SkyAndHorizon_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Solid.
        /// </summary>
        public static string Solid {
            get {
                return ResourceManager.GetString("Solid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing Solids in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string Solid_Desc {
            get {
                return ResourceManager.GetString("Solid_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surface.
        /// </summary>
        public static string Surface {
            get {
                return ResourceManager.GetString("Surface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing Surfaces in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string Surface_Desc {
            get {
                return ResourceManager.GetString("Surface_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Symbol.
        /// </summary>
        public static string Symbol {
            get {
                return ResourceManager.GetString("Symbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing symbols in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string Symbol_Desc {
            get {
                return ResourceManager.GetString("Symbol_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TempBoundary.
        /// </summary>
        public static string TempBoundary {
            get {
                return ResourceManager.GetString("TempBoundary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing temporary boundaries in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string TempBoundary_Description {
            get {
                return ResourceManager.GetString("TempBoundary_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TempSymbol.
        /// </summary>
        public static string TempSymbol {
            get {
                return ResourceManager.GetString("TempSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing cloned symbols in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string TempSymbol_Desc {
            get {
                return ResourceManager.GetString("TempSymbol_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terrain.
        /// </summary>
        public static string Terrain {
            get {
                return ResourceManager.GetString("Terrain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing Terrains in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string Terrain_Desc {
            get {
                return ResourceManager.GetString("Terrain_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terrain (Overlayed).
        /// </summary>
        public static string TerrainOverlayed {
            get {
                return ResourceManager.GetString("TerrainOverlayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing background terrains in the graphical rule tree extension for ObjectRenderSystem.  (Relevant for OpenMap). The settings of the terrain layer&apos;s drawing rule is ignored..
        /// </summary>
        public static string TerrainOverlayed_Desc {
            get {
                return ResourceManager.GetString("TerrainOverlayed_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing text in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string Text_Desc {
            get {
                return ResourceManager.GetString("Text_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text Symbol.
        /// </summary>
        public static string TextSymbol {
            get {
                return ResourceManager.GetString("TextSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing text in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string TextSymbol_Desc {
            get {
                return ResourceManager.GetString("TextSymbol_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeline.
        /// </summary>
        public static string Timeline {
            get {
                return ResourceManager.GetString("Timeline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing Timelines in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string Timeline_Desc {
            get {
                return ResourceManager.GetString("Timeline_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TIN.
        /// </summary>
        public static string TIN {
            get {
                return ResourceManager.GetString("TIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing TINs in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string TIN_Desc {
            get {
                return ResourceManager.GetString("TIN_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VectorSymbol.
        /// </summary>
        public static string VectorSymbol {
            get {
                return ResourceManager.GetString("VectorSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing temporary symbols in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string VectorSymbol_Desc {
            get {
                return ResourceManager.GetString("VectorSymbol_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WMS.
        /// </summary>
        public static string WMS {
            get {
                return ResourceManager.GetString("WMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing WMS in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string WMS_Desc {
            get {
                return ResourceManager.GetString("WMS_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WMS (Overlayed).
        /// </summary>
        public static string WMSOverlayed {
            get {
                return ResourceManager.GetString("WMSOverlayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The rule for drawing background WMS Maps in the graphical rule tree extension for ObjectRenderSystem..
        /// </summary>
        public static string WMSOverlayed_Desc {
            get {
                return ResourceManager.GetString("WMSOverlayed_Desc", resourceCulture);
            }
        }
    }
}
