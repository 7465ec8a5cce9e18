/*
 * Defines the abstract base for line render handlers, which route line geometry through a filter
 * into abstract primitive callbacks and can also draw info labels along the line. The constructor
 * installs a QuadriToDrawPrimitiveFilter built on this object, with a line visitor registered in
 * it. Subclasses supply the vertex and primitive callbacks, plus factories for the symbol and text
 * handlers used for labels. BeginRendering creates up to six child handlers on first need, styles
 * them from DrawAttrs.LabelAttributes and starts them; EndRendering ends whichever ones exist. The
 * setters and the DrawAttrs getter keep m_LineAttributes and m_DrawAttrs pointing at the same
 * object.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;
using System.Drawing;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.UI
{
    public abstract class LineRenderHandlerBase : RenderHandlerBase, IDrawBasicPrimitive
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public LineRenderHandlerBase()
        {
            // m_LineAttributes is left at its default null, so the first read of DrawAttrs creates
            // a default LineDrawingAttrs.
            m_DrawAttrs = null;
            m_InfoLabelsChainageSymbolRH = null;
            m_InfoLabelsChainageTextRH = null;
            m_InfoLabelsMarkerSymbolRH = null;
            m_InfoLabelsMarkerTextRH = null;
            m_InfoLabelsVerticalMarkerSymbolRH = null;
            m_InfoLabelsVerticalMarkerTextRH = null;

            // If building or installing the filter throws, the base part is disposed with
            // isDisposing true before the exception is rethrown, so the base cleanup still runs
            // for a failed construction.
            try
            {
                // Set the filter.
                QuadriToDrawPrimitiveFilter quadriFilter = new QuadriToDrawPrimitiveFilter(this);
                // The visitor is registered under a string key before the filter is handed to
                // setFilter, so the installed filter already holds it.
                quadriFilter.registerDrawVisitor("QuadriDrawLinesNVDBVisitor", new QuadriDrawLinesNVDBVisitor());
                setFilter(quadriFilter);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }
        #endregion

        #region Operations for IDrawBasicPrimitive

        /// <summary>
        /// Subclasses implement these IDrawBasicPrimitive callbacks; the filter created in the
        /// constructor is given this object.
        /// </summary>
        public abstract void beginDrawPrimitive(DrawPrimitiveType primitiveType);
        public abstract void vertex2D(double x, double y);
        public abstract void vertex3D(double x, double y, double z);
        public abstract void vertex3DWithUndefinedZ(double x, double y, double z);
        public abstract void vertex4D(double x, double y, double z, double w);
        public abstract void index(uint index);
        public abstract void endDrawPrimitive();
        /// <summary>
        /// These factories may return null; each initializer then leaves its field null and tries
        /// again on the next BeginRendering, because its null check runs again.
        /// </summary>
        protected abstract SymbolRenderHandlerBase createNewInstanceOfSymbolRenderHandler();
        protected abstract TextRenderHandlerBase createNewInstanceOfTextRenderHandler();

        #endregion

        #region Properties that are unique for the LineRenderHandlerBase class

        /// <summary>
        /// Represents the attributes of this render handler.
        /// If you want to set attributes, always set them via LineDrawingAttrs instead of
        /// directly accessing this field
        /// </summary>
        protected Cyvovo.Core.UI.ObjectRenderSystem.DrawingAttrsBase m_DrawAttrs;
        /// <summary>
        /// This is the typed view of m_DrawAttrs; both fields are assigned together wherever either
        /// is set.
        /// </summary>
        protected LineDrawingAttrs m_LineAttributes;

        #endregion

        #region Implementing the wrapper class for LineDrawingAttrs m_LineAttributes, delegating static to m_DrawAttrs

        public override Cyvovo.Core.UI.ObjectRenderSystem.DrawingAttributes DrawingAttributes
        {
            get
            {
                // This goes through DrawAttrs, so the getter never returns null.
                return DrawAttrs;
            }
            set
            {
                // The as cast yields null for a value of any other type. Both fields then become
                // null, and the next DrawAttrs read replaces them with a fresh default instead of
                // throwing.
                LineDrawingAttrs drawAttrs = value as LineDrawingAttrs;
                m_LineAttributes = drawAttrs;
                m_DrawAttrs = drawAttrs;
            }
        }
        #endregion

        #region Implementing the RenderHandlerBase abstract functions

        public override string Name
        {
            get
            {
                return "Line";
            }
        }

        /// <summary>
        /// Chainage handlers are set up whenever ShowInfoLabels is true. Both horizontal and
        /// vertical marker handlers also need ShowHorizontalLabels. Each child is styled only when
        /// it is created and is reused after that, so later changes to LabelAttributes do not reach
        /// existing children. Each child is started first and then given this handler's
        /// DrawingRuleNode.
        /// </summary>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            if (DrawAttrs.ShowInfoLabels)
            {
                initializeChainageSymbolRenderHandler();
                if (null != m_InfoLabelsChainageSymbolRH)
                {
                    m_InfoLabelsChainageSymbolRH.BeginRendering(renderTarget);
                    m_InfoLabelsChainageSymbolRH.DrawingRuleNode = DrawingRuleNode;
                }

                initializeChainageTextRenderHandler();
                if (null != m_InfoLabelsChainageTextRH)
                {
                    m_InfoLabelsChainageTextRH.BeginRendering(renderTarget);
                    m_InfoLabelsChainageTextRH.DrawingRuleNode = DrawingRuleNode;
                }

                if (DrawAttrs.LabelAttributes.ShowHorizontalLabels)
                {
                    initializeMarkerSymbolRenderHandler();
                    if (null != m_InfoLabelsMarkerSymbolRH)
                    {
                        m_InfoLabelsMarkerSymbolRH.BeginRendering(renderTarget);
                        m_InfoLabelsMarkerSymbolRH.DrawingRuleNode = DrawingRuleNode;
                    }

                    initializeMarkerTextRenderHandler();
                    if (null != m_InfoLabelsMarkerTextRH)
                    {
                        m_InfoLabelsMarkerTextRH.BeginRendering(renderTarget);
                        m_InfoLabelsMarkerTextRH.DrawingRuleNode = DrawingRuleNode;
                    }

                    initializeVerticalMarkerSymbolRenderHandler();
                    if (null != m_InfoLabelsVerticalMarkerSymbolRH)
                    {
                        m_InfoLabelsVerticalMarkerSymbolRH.BeginRendering(renderTarget);
                        m_InfoLabelsVerticalMarkerSymbolRH.DrawingRuleNode = DrawingRuleNode;
                    }

                    initializeVerticalMarkerTextRenderHandler();
                    if (null != m_InfoLabelsVerticalMarkerTextRH)
                    {
                        m_InfoLabelsVerticalMarkerTextRH.BeginRendering(renderTarget);
                        m_InfoLabelsVerticalMarkerTextRH.DrawingRuleNode = DrawingRuleNode;
                    }
                }
            }
        }

        /// <summary>
        /// This ends every child handler that is non-null, including ones created in an earlier
        /// pass, whether or not the current BeginRendering started them.
        /// </summary>
        public override void EndRendering()
        {
            if (null != m_InfoLabelsChainageSymbolRH)
            {
                m_InfoLabelsChainageSymbolRH.EndRendering();
            }
            if (null != m_InfoLabelsChainageTextRH)
            {
                m_InfoLabelsChainageTextRH.EndRendering();
            }
            if (null != m_InfoLabelsMarkerSymbolRH)
            {
                m_InfoLabelsMarkerSymbolRH.EndRendering();
            }
            if (null != m_InfoLabelsMarkerTextRH)
            {
                m_InfoLabelsMarkerTextRH.EndRendering();
            }
            if (null != m_InfoLabelsVerticalMarkerSymbolRH)
            {
                m_InfoLabelsVerticalMarkerSymbolRH.EndRendering();
            }
            if (null != m_InfoLabelsVerticalMarkerTextRH)
            {
                m_InfoLabelsVerticalMarkerTextRH.EndRendering();
            }
        }

        /// <summary>
        /// Returns null for a null feature item. Otherwise it returns the first entry of
        /// SpatialAttributes, or null when the set is empty. For example, a set of three attributes
        /// yields the one at index 0.
        /// </summary>
        public static QuadriBaseSpatialAttribute FindSpatialAttribute(QuadriFeatureItem featureItem)
        {
            if (featureItem == null)
            {
                return null;
            }

            QuadriBaseSpatialAttribute quadriSpatialAttribute;
            int numAttributes;
            QuadriSpatialAttributeSet possibleSpatialAttributeSet;
            int i;
            string wantedAttribute = null;

            possibleSpatialAttributeSet = featureItem.SpatialAttributes;
            numAttributes = possibleSpatialAttributeSet.Count;
            i = 0;
            quadriSpatialAttribute = null;

            // Matching by GetName with == runs only when wantedAttribute is non-null; otherwise
            // control falls through to the first-attribute choice.
            if (wantedAttribute != null)
            {
                while (i < numAttributes)
                {
                    quadriSpatialAttribute = possibleSpatialAttributeSet.GetAttributeAt(i);
                    if (quadriSpatialAttribute.GetName() == wantedAttribute)
                    {
                        return quadriSpatialAttribute;
                    }
                    i++;
                }
            }

            if (numAttributes > 0)
            {
                quadriSpatialAttribute = possibleSpatialAttributeSet.GetAttributeAt(0);
            }

            return quadriSpatialAttribute;
        }
        #endregion

        #region Members to decide if and how linear chainage, horizontal and vertical labels are drawn.

        /// <summary>
        /// Render handles for chainage (each n-th meter) info labels.
        /// Two are used: a symbol renderer for drawing line dots at the corresponding place and a text renderer for drawing chainage value.
        /// </summary>
        private SymbolRenderHandlerBase m_InfoLabelsChainageSymbolRH;
        private TextRenderHandlerBase m_InfoLabelsChainageTextRH;

        /// <summary>
        /// Render handles for horizontal markers label. Two are created here, a symbol and text renderer.
        /// </summary>
        private SymbolRenderHandlerBase m_InfoLabelsMarkerSymbolRH;
        private TextRenderHandlerBase m_InfoLabelsMarkerTextRH;

        /// <summary>
        /// Render handles for vertical markers label. Two are created here, a symbol and text renderer.
        /// </summary>
        private SymbolRenderHandlerBase m_InfoLabelsVerticalMarkerSymbolRH;
        private TextRenderHandlerBase m_InfoLabelsVerticalMarkerTextRH;

        /// <summary>
        /// The handler is created once. One LabelsSymbolSize value is used for point size, width
        /// and height in world units, and the texture comes from LabelsTexture.
        /// </summary>
        private void initializeChainageSymbolRenderHandler()
        {
            if (null == m_InfoLabelsChainageSymbolRH)
            {
                SymbolDrawingAttrs symbolAttrs;

                m_InfoLabelsChainageSymbolRH = createNewInstanceOfSymbolRenderHandler();

                if (null != m_InfoLabelsChainageSymbolRH)
                {
                    symbolAttrs = m_InfoLabelsChainageSymbolRH.DrawAttrs;

                    symbolAttrs.Color = Color.White;
                    symbolAttrs.TextureFile = DrawAttrs.LabelAttributes.LabelsTexture;
                    symbolAttrs.PointSize = DrawAttrs.LabelAttributes.LabelsSymbolSize;
                    symbolAttrs.AbsoluteHeight = DrawAttrs.LabelAttributes.LabelsSymbolSize;
                    symbolAttrs.AbsoluteWidth = DrawAttrs.LabelAttributes.LabelsSymbolSize;
                    symbolAttrs.VerticalAlign = 0;
                    symbolAttrs.IsInWorldUnits = true;
                }
            }
        }

        private void initializeChainageTextRenderHandler()
        {
            if (null == m_InfoLabelsChainageTextRH)
            {
                TextDrawingAttrs textAttrs;

                m_InfoLabelsChainageTextRH = createNewInstanceOfTextRenderHandler();

                if (null != m_InfoLabelsChainageTextRH)
                {
                    textAttrs = m_InfoLabelsChainageTextRH.DrawAttrs;

                    // LabelsSymbolSize is reused as the text's vertical distance, so the chainage
                    // text is offset from its point by the size of the dot drawn there.
                    textAttrs.Color = DrawAttrs.LabelAttributes.LabelsColor;
                    textAttrs.FontSize = DrawAttrs.LabelAttributes.LabelsTextSize;
                    textAttrs.IsInWorldUnits = true;
                    textAttrs.VerticalDistanceToObject
                        = DrawAttrs.LabelAttributes.LabelsSymbolSize;
                }
            }
        }

        private void initializeMarkerSymbolRenderHandler()
        {
            if (null == m_InfoLabelsMarkerSymbolRH)
            {
                SymbolDrawingAttrs symbolAttrs;

                m_InfoLabelsMarkerSymbolRH = createNewInstanceOfSymbolRenderHandler();

                if (null != m_InfoLabelsMarkerSymbolRH)
                {
                    symbolAttrs = m_InfoLabelsMarkerSymbolRH.DrawAttrs;

                    // The color and PointSize must be assigned before the texture line below,
                    // because CreateTriangleIconFile reads both back from symbolAttrs.
                    symbolAttrs.Color = DrawAttrs.LabelAttributes.LabelsHorizontalColor;
                    symbolAttrs.PointSize = DrawAttrs.LabelAttributes.LabelsMarkerSize;
                    symbolAttrs.AbsoluteHeight = DrawAttrs.LabelAttributes.LabelsMarkerSize;
                    symbolAttrs.AbsoluteWidth = DrawAttrs.LabelAttributes.LabelsMarkerSize;
                    // The icon size is PointSize * 24 * 2 + 1. For example, a marker size of 0.5
                    // gives 0.5 * 48 + 1 = 25. The false flag here, and true in the vertical
                    // variant, is the only argument that differs between the two marker icons
                    // apart from color.
                    symbolAttrs.TextureFile = global::Module1.CreateTriangleIconFile(symbolAttrs.Color, (float)(symbolAttrs.PointSize * 24.0 * 2.0 + 1.0), false);
                    symbolAttrs.VerticalAlign = 0;
                    symbolAttrs.IsInWorldUnits = true;
                }
            }
        }

        private void initializeMarkerTextRenderHandler()
        {
            if (null == m_InfoLabelsMarkerTextRH)
            {
                TextDrawingAttrs textAttrs;

                m_InfoLabelsMarkerTextRH = createNewInstanceOfTextRenderHandler();

                if (null != m_InfoLabelsMarkerTextRH)
                {
                    textAttrs = m_InfoLabelsMarkerTextRH.DrawAttrs;

                    // The horizontal marker text uses the horizontal color and sits at a positive
                    // distance equal to LabelsMarkerSize.
                    textAttrs.Color = DrawAttrs.LabelAttributes.LabelsHorizontalColor;
                    textAttrs.FontSize = DrawAttrs.LabelAttributes.LabelsMarkerTextSize;
                    textAttrs.IsInWorldUnits = true;
                    textAttrs.VerticalDistanceToObject
                        = DrawAttrs.LabelAttributes.LabelsMarkerSize;
                }
            }
        }

        private void initializeVerticalMarkerSymbolRenderHandler()
        {
            if (null == m_InfoLabelsVerticalMarkerSymbolRH)
            {
                SymbolDrawingAttrs symbolAttrs;

                m_InfoLabelsVerticalMarkerSymbolRH = createNewInstanceOfSymbolRenderHandler();

                if (null != m_InfoLabelsVerticalMarkerSymbolRH)
                {
                    symbolAttrs = m_InfoLabelsVerticalMarkerSymbolRH.DrawAttrs;

                    // This mirrors the horizontal marker symbol but uses LabelsVerticalColor and
                    // passes true to CreateTriangleIconFile.
                    symbolAttrs.Color = DrawAttrs.LabelAttributes.LabelsVerticalColor;
                    symbolAttrs.PointSize = DrawAttrs.LabelAttributes.LabelsMarkerSize;
                    symbolAttrs.AbsoluteHeight = DrawAttrs.LabelAttributes.LabelsMarkerSize;
                    symbolAttrs.AbsoluteWidth = DrawAttrs.LabelAttributes.LabelsMarkerSize;
                    symbolAttrs.TextureFile = global::Module1.CreateTriangleIconFile(symbolAttrs.Color, (float)(symbolAttrs.PointSize * 24.0 * 2.0 + 1.0), true);
                    symbolAttrs.VerticalAlign = 0;
                    symbolAttrs.IsInWorldUnits = true;
                }
            }
        }

        private void initializeVerticalMarkerTextRenderHandler()
        {
            if (null == m_InfoLabelsVerticalMarkerTextRH)
            {
                TextDrawingAttrs textAttrs;

                m_InfoLabelsVerticalMarkerTextRH = createNewInstanceOfTextRenderHandler();

                if (null != m_InfoLabelsVerticalMarkerTextRH)
                {
                    textAttrs = m_InfoLabelsVerticalMarkerTextRH.DrawAttrs;

                    textAttrs.Color = DrawAttrs.LabelAttributes.LabelsVerticalColor;
                    textAttrs.FontSize = DrawAttrs.LabelAttributes.LabelsMarkerTextSize;
                    textAttrs.IsInWorldUnits = true;
                    // The distance is negative, which puts this text opposite the horizontal
                    // marker text. For example, a text size of 2 and a marker size of 1 give -(2 +
                    // 1) = -3, against +1 for the horizontal text.
                    textAttrs.VerticalDistanceToObject
                        = -(DrawAttrs.LabelAttributes.LabelsMarkerTextSize + DrawAttrs.LabelAttributes.LabelsMarkerSize);
                }
            }
        }
        #endregion

        #region Access to the m_LineAttributes instance member as a property, m_DrawAttrs cast as a LineDrawingAttrs

        /// <summary>
        /// The getter creates a default LineDrawingAttrs on first use and resets m_DrawAttrs to it
        /// on every read, so it never returns null. The setter accepts null, and the next get then
        /// replaces that with a new default.
        /// </summary>
        public LineDrawingAttrs DrawAttrs
        {
            get
            {
                if (m_LineAttributes == null)
                {
                    m_LineAttributes = new LineDrawingAttrs();
                }
                LineDrawingAttrs drawAttrs = m_LineAttributes;
                m_DrawAttrs = drawAttrs;
                return drawAttrs;
            }
            set
            {
                m_LineAttributes = value;
                m_DrawAttrs = value;
            }
        }
        #endregion

        #region Overriding the Dispose function

        /// <summary>
        /// The managed path runs managedDispose, which also performs the unmanaged cleanup; the
        /// finalizer path runs only unmanagedDispose. In both paths, the finally block passes the
        /// same flag on to the base Dispose, even if this class's cleanup throws.
        /// </summary>
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDisposing)
        {
            if (isDisposing)
            {
                try
                {
                    managedDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            try
            {
                unmanagedDispose();
            }
            finally
            {
                base.Dispose(false);
            }
        }
        private void managedDispose()
        {
            unmanagedDispose();
        }

        private void unmanagedDispose()
        {
        }
        #endregion
    }
}
