/*
 * Renders GeoSuite borehole diagrams for section points into an OpenSceneGraph scene.
 * BeginRendering resolves the section and OSG render targets, builds symbol and pattern file paths
 * from the application path and the model's culture, and creates GeoSuite data adapters only when
 * the active model changes. Each object then goes through BeginRenderObject, which starts a fresh
 * per-section geometry map, and sectionIndex, which picks the section that later draw calls
 * target. Helpers turn line attributes into OSG material state, map text insertion points to
 * alignments and split underline-marked text, while EndRendering and Dispose release the cached
 * native geometry references.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

using GeoSuite.Cad;
using GeoSuite.Core.Data.BoreholeDraw;
using GeoSuite.Core.IO;

using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.OSG;

/// <summary>
///     Classes for rendering a section point with attributes in OpenSceneGraph content
/// </summary>
namespace Cyvovo.Novapoint.Core.UI
{
    public partial class GeoSuiteSectionOSGDiagramHandler : SectionPointRenderHandlerBase, IDrawSectionPrimitive, IOsgRenderHandler
    {
        public override string Description { get { return "GeoSuite Diagram OSG Borehole Render Handler"; } }

        /// <summary>
        /// Begin rendering.
        /// </summary>
        /// <param name="renderTarget">generic render target</param>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            base.BeginRendering(renderTarget);

            // Either cast can yield null; if the target is not an OsgRenderTargetBase, all setup
            // below is skipped and m_renderHelper keeps whatever it held from an earlier pass.
            m_SectionRenderTarget = renderTarget as ISectionRenderTarget;
            m_OsgRenderTarget = m_SectionRenderTarget as OsgRenderTargetBase;

            if(null != m_OsgRenderTarget)
            {
                m_renderHelper = new OSGRenderHandlerHelper(m_OsgRenderTarget, this);
                m_renderHelper.BeginRendering();

                // Resets a global counter at the start of every pass that has an OSG target.
                global::Module1.Counter = 0;

                // The application instance, binder and active model are each checked for null; if
                // any is missing, the symbol folder, pattern file and adapters keep their values
                // from the previous pass.
                if (null != global::Cyvovo.Novapoint.Novapoint.Instance)
                {
                    Binder binder = global::Cyvovo.Novapoint.Novapoint.CurrentBinder;
                    if(null != binder)
                    {
                        QuadriModel quadriModel = binder.ActiveModel;

                        if(null != quadriModel)
                        {
                            var app = ApplicationBase.Instance;
                            var env = app.Environment;
                            var cInfo = QuadriHelper.GetCultureInfo(quadriModel);
                            const int maxParam = 4;
                            object[] param = new object[maxParam];
                            param[0] = EnvironmentBase.AppPath;
                            param[1] = $@"Configuration\Styles\Symbols";
                            const string zipFileName = @"GeoSuite.zip";                            
                            // Only a culture whose name lowercases to exactly "no" selects the
                            // norway subfolder; any other name, such as "sv-SE", selects sweden.
                            var country = cInfo.Name.ToLower() == "no" ? "norway" : "sweden";
                            param[2] = zipFileName;
                            param[3] = country;
                            // The four params fill the template in order, giving for example
                            // AppPath\Configuration\Styles\Symbols\GeoSuite.zip\norway\ with a
                            // trailing backslash.
                            m_symbolFolder = string.Format(@"{0}\{1}\{2}\{3}\", param);

                            const string pattFile = @"BGS.pat";
                            const string pattSubFolder = @"Configuration\Styles\Patterns";
                            var appPath = EnvironmentBase.AppPath;
                            const string fileNametemplate = @"{0}\{1}\{2}";

                            // Gives AppPath\Configuration\Styles\Patterns\BGS.pat, rebuilt on
                            // every pass, the same way as the symbol folder.
                            m_patternFileName = string.Format(fileNametemplate, appPath, pattSubFolder, pattFile);

                            // The adapters are cached per model: they are rebuilt only when the
                            // active model's id differs from the stored one, and m_currentModel
                            // starts out null, so the first model seen always triggers
                            // initialization.
                            if (!((ObjectModel)quadriModel).ModelId.Equals(m_currentModel))
                            {
                                m_dbsAdapter = QuadriHelper.InitDbsAdapter(quadriModel);
                                m_dbsConnector = new DbsConnector(cInfo);

                                m_quadriAdapter = new QuadriAdapter(quadriModel);
                                m_currentModel = ((ObjectModel)quadriModel).ModelId;
                            }
                        }
                    }
                }

                m_renderHelper.BeginRendering();
            }
        }

        /// <summary>
        /// Begin render object.
        /// </summary>
        /// <remarks>Called once per object to be rendered</remarks>
        /// <param name="objectItem">Object to be rendered</param>
        /// <param name="args">Render arguments</param>
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            // Relies on m_renderHelper having been created in BeginRendering, which only happens
            // when the target was an OSG target.
            m_renderHelper.BeginRenderObject(objectItem, args);
            // A new map for each object, so geometries collected per section never carry over from
            // one object to the next.
            m_GeometriesInSection = new Dictionary<int, List<GeometryRefPtr>>();
            return true;
        }

        /// <summary>
        /// The target section for following commands
        /// </summary>
        /// <param name="sectionIndex">section number</param>
        /// <returns>True to draw this section</returns>
        public override bool sectionIndex(uint sectionIndex)
        {
            // Stored locally and pushed to the section render target, so later primitives land in
            // this section; returning true always asks for the section to be drawn.
            this.m_TargetSection = sectionIndex;
            m_SectionRenderTarget.CurrentSectionIndex = (int)sectionIndex;
            return true;
        }

        /// <summary>
        /// Accepts the section item without using it.
        /// </summary>
        public override void currentSectionItem(ISectionItemWrapper sectionItem)
        {
        }


        /// <summary>
        /// End rendering.
        /// </summary>
        public unsafe override void EndRendering()
        {
            // Drops the target reference first, then the cached geometry, vertex and index
            // references are reset to zero before the helper ends its own pass.
            m_OsgRenderTarget = null;

            m_Geometry.op_Assign(0L);
            m_Vertices.op_Assign(0L);
            m_Indices.op_Assign(0L);

            m_renderHelper.EndRendering();
        }

        public override DrawingAttributes DrawingAttributes
        {
            get
            {
                // Lazily creates default GeoSuite diagram attributes on first read, and each read
                // also keeps m_DrawAttrs pointing at the same instance.
                if(null == m_DrawingAttributes)
                {
                    m_DrawingAttributes = new GeoSuiteDiagramDrawingAttributes();
                }
                m_DrawAttrs = m_DrawingAttributes;
                return m_DrawingAttributes;
            }
            set
            {
                // A value that is not GeoSuiteDiagramDrawingAttributes becomes null here, so the
                // next get replaces it with fresh defaults.
                GeoSuiteDiagramDrawingAttributes drawingAttrs = value as GeoSuiteDiagramDrawingAttributes;
                m_DrawingAttributes = drawingAttrs;
                m_DrawAttrs = drawingAttrs;
            }
        }

        public override string Name
        {
            get { return "BoreholeDiagram"; }
        }

        /// <summary>
        /// Builds OSG state for a line from the helper's material generator: width from the
        /// handler's drawing attributes, and stipple from the passed line attributes.
        /// </summary>
        private OsgStateSetWrapper CreateStateSet(LineDrawingAttrs lineAttributes)
        {
            OSGMaterialGeneratorRegistry matReg = OSGMaterialGeneratorRegistry.Instance;
            string materialGeneratorName = m_renderHelper.MaterialGeneratorId;
            OSGMaterialGenerator mat = matReg.CreateOSGMaterialGenerator(materialGeneratorName);

            // Line width is clamped to at least 1.0, so a weight of 0.4 is drawn as 1.0 while 2.5
            // stays 2.5.
            double lineWeight = (1.00 > m_DrawingAttributes.LineWeight) ? 1.00 : m_DrawingAttributes.LineWeight;
            mat.ApplyLineWidth(lineWeight, OSGMaterialGenerator.LineSmoothPolicy.SMOOTH);

            // An explicit non-solid LinePattern takes priority and is used with its repeat factor;
            // only a solid pattern (all 16 bits set) falls through to the dash style below.
            if(0xFFFF != lineAttributes.LinePattern)
            {
                float lineRepeatFactor = lineAttributes.LinePatternFactor;
                const ushort solidPattern = 0xFFFF;
                ushort osgPattern = lineAttributes.LinePattern;
                if (solidPattern != osgPattern)
                {
                    mat.ApplyLinePattern(osgPattern, lineRepeatFactor);
                }
            }
            else if(0 != (int)lineAttributes.LineType)
            {
                // Each named dash style maps to a fixed 16-bit stipple pattern; Solid (value 0) is
                // excluded above and any other style, such as Custom, gets no pattern.
                switch(lineAttributes.LineType)
                {
                    case DashStyle.Dash:
                        mat.ApplyLinePattern(0xF0F0, (float)lineAttributes.LinePatternFactor);
                        break;
                    case DashStyle.Dot:
                        mat.ApplyLinePattern(0x1111, (float)lineAttributes.LinePatternFactor);
                        break;
                    case DashStyle.DashDot:
                        mat.ApplyLinePattern(0xF18F, (float)lineAttributes.LinePatternFactor);
                        break;
                    case DashStyle.DashDotDot:
                        mat.ApplyLinePattern(0xF22F, (float)lineAttributes.LinePatternFactor);
                        break;
                    default:
                        break;
                }
            }

            // The material is generated after width and pattern are applied, so both end up in the
            // returned state set.
            return mat.GenerateMaterial();
        }
        /// <summary>
        /// Draw borehole that contains soil test with method code AGF
        /// specified code AGF stands for "Pagaende undersokningsborr" in genereal it means that borehole investigation 
        /// has not yet finished
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool drawBoreHoleThatContainsSoilTestMethodCodeAGF(osg.OsgFeatureNodeContainer* featureNodeCont, QuadriFeatureItem featureItem, double x0, double y0, double z0)
        {
            QuadriBaseAttribute attribute = null;

            // Investigations lacking a termination depth, a method code, or whose code is not AGF
            // are skipped with continue; the first one passing all three checks is drawn.
            var asociatedBoreholeInvestigations = GeoSuiteBoreholeHelper.GetAssociatedBoreholeInvestigationFeatures(featureItem);
            foreach (var investigationFeature in asociatedBoreholeInvestigations)
            {
                var attrSet = investigationFeature.Attributes;
                attribute = null;

                if (!attrSet.TryGetAttribute((int)QuadriDefinedAttribute.DefinedId.DefinedIdInvestigationTerminationDepth, ref attribute)) continue;
                {
                    var doubleAttribute = attribute as QuadriDoubleAttribute;
                    if (null == doubleAttribute) continue;

                    {
                        var endDepth = doubleAttribute.Value;
                        // The attribute variable is reused, so this lookup overwrites the depth
                        // attribute already read into doubleAttribute.
                        if (!attrSet.TryGetAttribute((int)QuadriDefinedAttribute.DefinedId.DefinedIdMethodOfIvestigationCode, ref attribute)) continue;
                        var methodOfInvestigationCodeAttribute = attribute as QuadriEnumAttribute;
                        if (null == methodOfInvestigationCodeAttribute) continue;

                        const QuadriEnumAttribute.ActualValueEnum methodOfInvestigationCode = QuadriEnumAttribute.ActualValueEnum.AGF;
                        if (methodOfInvestigationCodeAttribute.ActualValue != methodOfInvestigationCode) continue;
                        {
                            // Draws with the investigation's termination depth as end depth and
                            // the parent feature's name, then returns at once, so at most one AGF
                            // investigation per borehole is drawn.
                            drawAGSBoreHole(featureNodeCont, investigationFeature, x0, y0, z0, endDepth, featureItem.Name);
                            return true;
                        }
                    }
                }
            }
            // False tells the caller no associated investigation had method code AGF.
            return false;
        }
        private void SetTextInfoAlingmentFromGSText(TextRenderHandlerBase.TextInformation textInfo,  GSText text)
        {
            // With a null argument nothing happens, and insertion types not listed below leave the
            // current alignment as it was.
            if ((null != textInfo) && (null != text))
            {
                // The nine insertion types form a 3x3 grid; the Middle row maps to vertical
                // Center.
                switch (text.InsertionType)
                {
                    case InsertionType.Top_Left:
                        textInfo.verticalAlignment = IDrawTextPrimitive.VerticalAlignment.Top;
                        textInfo.horizontalAlignment = IDrawTextPrimitive.HorizontalAlignment.Left;
                        break;

                    case InsertionType.Top_Center:
                        textInfo.verticalAlignment = IDrawTextPrimitive.VerticalAlignment.Top;
                        textInfo.horizontalAlignment = IDrawTextPrimitive.HorizontalAlignment.Center;
                        break;
                    case InsertionType.Top_Right:
                        textInfo.verticalAlignment = IDrawTextPrimitive.VerticalAlignment.Top;
                        textInfo.horizontalAlignment = IDrawTextPrimitive.HorizontalAlignment.Right;
                        break;

                    case InsertionType.Middle_Left:
                        textInfo.verticalAlignment = IDrawTextPrimitive.VerticalAlignment.Center;
                        textInfo.horizontalAlignment = IDrawTextPrimitive.HorizontalAlignment.Left;
                        break;
                    case InsertionType.Middle_Center:
                        textInfo.verticalAlignment = IDrawTextPrimitive.VerticalAlignment.Center;
                        textInfo.horizontalAlignment = IDrawTextPrimitive.HorizontalAlignment.Center;
                        break;
                    case InsertionType.Middle_Right:
                        textInfo.verticalAlignment = IDrawTextPrimitive.VerticalAlignment.Center;
                        textInfo.horizontalAlignment = IDrawTextPrimitive.HorizontalAlignment.Right;
                        break;

                    case InsertionType.Bottom_Left:
                        textInfo.verticalAlignment = IDrawTextPrimitive.VerticalAlignment.Bottom;
                        textInfo.horizontalAlignment = IDrawTextPrimitive.HorizontalAlignment.Left;
                        break;
                    case InsertionType.Bottom_Center:
                        textInfo.verticalAlignment = IDrawTextPrimitive.VerticalAlignment.Bottom;
                        textInfo.horizontalAlignment = IDrawTextPrimitive.HorizontalAlignment.Center;
                        break;
                    case InsertionType.Bottom_Right:
                        textInfo.verticalAlignment = IDrawTextPrimitive.VerticalAlignment.Bottom;
                        textInfo.horizontalAlignment = IDrawTextPrimitive.HorizontalAlignment.Right;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns null for null input, otherwise the text pieces between %%u markers, each flagged
        /// as underlined or not.
        /// </summary>
        private List<Tuple<string, bool>> SplitUnderLinedTexts(string inputText)
        {
            if (null == inputText)
            {
                return null;
            }
            var isUnderlined = false;
            // The text must be longer than three characters and start with %%u for the first piece
            // to count as underlined.
            if (inputText.Length > 3)
            {
                isUnderlined = inputText.Substring(0, 3) == @"%%u";
            }
            var underlineCtlSeq = @"%%u";
            // Splitting on the marker removes it; for "%%uABC%%uDEF" the parts are ABC and DEF,
            // ABC underlined and DEF not, while "AB%%uCD" gives AB plain and CD underlined.
            string[] parts = inputText.Split(new[] {underlineCtlSeq}, StringSplitOptions.RemoveEmptyEntries);
            var splittedText = new List<Tuple<string, bool>>();
            var underlined = isUnderlined;

            for (int partIdx = 0; partIdx < parts.Length; partIdx++)
            {
                string currentText = parts[partIdx];
                // Whitespace-only pieces are dropped without toggling the flag, so the next kept
                // piece keeps the state the skipped one would have had.
                if (!string.IsNullOrWhiteSpace(currentText))
                {
                    splittedText.Add(new Tuple<string, bool>(currentText, underlined));
                    underlined = !underlined;
                }
            }
            return splittedText;
        }

        private void ReleaseManagedResources()
        {
            // Managed cleanup currently consists only of the native release step.
            ReleaseNativeResources();
        }

        private void ReleaseNativeResources()
        {
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The nested try/finally blocks make every step run even if an earlier one throws:
            // managed release, base disposal, then the index, vertex and geometry references in
            // that order.
            if(disposing)
            {
                try
                {
                    ReleaseManagedResources();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        try
                        {
                            ((IDisposable)m_Indices).Dispose();
                        }
                        finally
                        {
                            try
                            {
                                ((IDisposable)m_Vertices).Dispose();
                            }
                            finally
                            {
                                ((IDisposable)m_Geometry).Dispose();
                            }
                        }
                    }
                }
                return;
            }
            // On the finalizer path only native resources are released before the base class is
            // told disposing is false.
            try
            {
                ReleaseNativeResources();
            }
            finally
            {
                base.Dispose(false);
            }
        }

        #region Fields


        private log4net.ILog m_Log;
        private GeoSuiteDiagramDrawingAttributes m_DrawingAttributes;

        private OsgRenderTargetBase m_OsgRenderTarget;

        /// <summary>
        /// Section node for the section currently being drawn.
        /// </summary>
        private LayerNodeWrapper m_SectionNode;       // Section node for current section
        private uint m_TargetSection;                       // Current section
        /// <summary>
        /// The three cached references are reset at the end of each pass and disposed together in
        /// Dispose.
        /// </summary>
        private readonly GeometryRefPtr m_Geometry = new GeometryRefPtr();      // Cached reference
        private readonly VertexArrayRefPtr m_Vertices = new VertexArrayRefPtr();                                  // Cached reference
        private readonly IndexArrayRefPtr m_Indices = new IndexArrayRefPtr();               // Cached reference
        private osg.PrimitiveSet.Mode m_PrimitiveMode;
        private OsgStateSetWrapper m_Material;

        /// <summary>
        /// Created in BeginRendering for each OSG pass and used for object begin, material
        /// generator lookup and end of rendering.
        /// </summary>
        private OSGRenderHandlerHelper m_renderHelper;

        //GeoSuite Related
        private global::GeoSuite.Core.IO.DbsAdapter m_dbsAdapter;
        private global::GeoSuite.Core.IO.DbsConnector m_dbsConnector;
        private global::GeoSuite.Core.IO.QuadriAdapter m_quadriAdapter;
        private IBoreholeDraw m_boreHoleDraw;
        
        /// <summary>
        /// Id of the model the GeoSuite adapters were built for; null until the first model is
        /// seen.
        /// </summary>
        private Guid? m_currentModel;
        private string m_symbolFolder ;
        private string m_patternFileName;

        /// <summary>
        /// Native pointer, null at construction.
        /// </summary>
        private unsafe Quadri.Math.LineString2D* m_sectionBaseline = null;

        private Dictionary<ulong, Texture2DRefPtr> m_featureTextureMap;
        /// <summary>
        /// Keyed by int, replaced with an empty map for each object in BeginRenderObject.
        /// </summary>
        private Dictionary<int, List<GeometryRefPtr>> m_GeometriesInSection;
        #endregion // Fields
    }
}
