/*
 * Exports text primitives to a TrimBIM model in one of two modes, chosen by the static
 * ExportAsPoint flag. In billboard mode, used when the flag is false, each text primitive between
 * BeginRenderObject and EndRenderObject becomes a billboard text geometry definition with a
 * placement relative to the object. EndRenderObject then adds one geometry instance per
 * definition, using a shared colour material. In point mode, calls are forwarded to the nested
 * TextAsPoint handler, which draws the string into a square bitmap used as the texture of a point.
 * Its BeginRenderObject is held back until the first text primitive supplies the text and size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Tekla.Common.Geometry;
using Brimeto.Technology.TrimBim.Builder;
using Brimeto.Technology.TrimBim;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class TrimBIMTextRenderHandler : TextRenderHandlerBase
    {
        #region TextAsPoint

        /// <summary>
        /// Textured point handler for one text at a time: the outer handler sets TextInfo before
        /// each point, and each endDrawPrimitive ends the current object.
        /// </summary>
        class TextAsPoint : TrimBIMPointRenderHandler
        {

            private IObjectItem m_Item;

            private TraversalType m_TraversalType;
            /// <summary>
            /// Material cache keyed by the text string alone, so a repeated string reuses the
            /// material built for its first occurrence, whatever its font or colour.
            /// </summary>
            private Dictionary<string, SurfaceMaterialHandle> texts = new Dictionary<string, SurfaceMaterialHandle>();

            public TextAsPoint()
            {
            }

     

            #region ITrimBIMGeometryRenderHandler Members

            public TextRenderHandlerBase.TextInformation TextInfo { get; internal set; }

            public IDrawTextPrimitive.HorizontalAlignment HorizontalAlignment { get; internal set; }
            public IDrawTextPrimitive.VerticalAlignment VerticalAlignment { get; internal set; }

            /// <summary>
            /// Returns null when there is no text. Otherwise it draws the string in the draw colour
            /// at the top-left of a transparent square bitmap, registers the bitmap as a texture
            /// and wraps the texture index in a white double-sided material.
            /// </summary>
            protected override SurfaceMaterialHandle ComputeMaterial()
            {

                SurfaceMaterialHandle result = null;
                if (TextInfo != null && TextInfo.text != null && !string.IsNullOrEmpty(TextInfo.text))
                {

                    if (!texts.TryGetValue(TextInfo.text, out result))
                    {

                        var size = ComputeTextureSize();
                        // The bitmap is square, with its side equal to the longer measured edge:
                        // text measuring 120 by 30 gets a 120 by 120 image with the text in its
                        // upper part.
                        int imageSize = (int)System.Math.Max(size.Width, size.Height);
                        Bitmap textImage = new Bitmap(imageSize, imageSize, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                        using (Graphics graphics = Graphics.FromImage(textImage))
                        {
                            graphics.Clear(Color.Transparent);
                            using (SolidBrush solidBrush = new SolidBrush(DrawAttrs.Color))
                            {
                                graphics.DrawString(TextInfo.text, GetFont(), solidBrush, new Point(0, 0));
                            }
                        }
                        var textureId = m_TrimBIM.ModelBuilder.GeometryBuilder.SurfaceMaterialBuilder.Add(textImage).TextureIndex;
                        result = m_TrimBIM.ModelBuilder.GeometryBuilder.SurfaceMaterialBuilder.Add(new SurfaceMaterial(System.Drawing.Color.White, textureId, Sidedness.DoubleSided, LineStyle.NotDrawn, TrimBIMRenderTarget.MetallicValue, TrimBIMRenderTarget.RoughnessValue));


                        texts[TextInfo.text] = result;
                    }
                }

                return result;
            }

            /// <summary>
            /// Measures the string with the same font GetFont gives, on a small scratch bitmap;
            /// returns zero size when there is no text info or no text.
            /// </summary>
            public System.Drawing.SizeF ComputeTextureSize()
            {

                if (TextInfo == null || TextInfo.text == null)
                    return new System.Drawing.SizeF(0, 0);

                using (Graphics graphics = Graphics.FromImage(new Bitmap(10, 10, System.Drawing.Imaging.PixelFormat.Format32bppArgb)))
                {
                    var font = GetFont();
                    return graphics.MeasureString(TextInfo.text, GetFont());
                }
            }

            private Font GetFont()
            {
                // Font size is half the text height but never below 20, in points: height 60 gives
                // 30, and height 30 gives 20.
                return new System.Drawing.Font(new FontFamily(TextInfo.font), (float)System.Math.Max(20, TextInfo.height / 2));
            }

            #endregion

            #region IRenderHandler Members

            /// <summary>
            /// Remembers the object and traversal type so that endDrawPrimitive can end the object
            /// later.
            /// </summary>
            public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
            {
                m_Item = objectItem;
                m_TraversalType = traversalType;
                return base.BeginRenderObject(objectItem, args, traversalType);
            }

            /// <summary>
            /// Ending the primitive ends the whole object through the base class. EndRenderObject
            /// below does nothing, so the outer handler's later call does not end the object a
            /// second time.
            /// </summary>
            public override void endDrawPrimitive()
            {
                base.EndRenderObject(m_Item, m_TraversalType);
            }

            public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
            { }

            #endregion
        }

        #endregion

        /// <summary>
        /// False as initialised, which selects billboard text; true routes all calls through
        /// TextAsPoint.
        /// </summary>
        private static Boolean ExportAsPoint = false;

        public TrimBIMTextRenderHandler()
        {
        }

        #region IRenderHandler Members

        public override string Description
        {
            get { return "TrimBIM Text render handler"; }
        }

        /// <summary>
        /// Point mode builds a new TextAsPoint on each pass and copies the rule node, colour and
        /// unit mode into it. Billboard mode keeps the target, which must be a TrimBIMRenderTarget,
        /// and creates this handler's layer handle.
        /// </summary>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            if (ExportAsPoint)
            {
                m_PointRenderHandler = new TextAsPoint();
                m_PointRenderHandler.DrawingRuleNode = DrawingRuleNode;
                m_PointRenderHandler.DrawAttrs.Color = DrawAttrs.Color;
                m_PointRenderHandler.IsInWorldUnits = DrawAttrs.IsInWorldUnits;
                m_PointRenderHandler.BeginRendering(renderTarget);
            }
            else
            {
                m_TrimBIM = renderTarget as TrimBIMRenderTarget;
                m_LayerHandle = m_TrimBIM.CreateLayerHandle(this);
                
            }
        }

        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            // A false answer from the base stops the object in both modes.
            if (!base.BeginRenderObject(objectItem, args, traversalType))
            {
                return false;
            }
            if (ExportAsPoint)
            {
                // The point handler's BeginRenderObject is deferred to beginDrawPrimitive, because
                // its point size depends on the text, which is known only once a text primitive
                // starts.
                m_ObjectItem = objectItem;
                m_Args = args;
                m_TraversalType = traversalType;
                m_NeedsToCallBeginRenderObject = true;

            }
            else
            {
                // Billboard mode accepts only flat face set and flat triangle set traversals; any
                // other type returns false.
                if (traversalType != TraversalType.flatFaceSet && traversalType != TraversalType.flatTriangleSet)
                {
                    return false;
                }

                var center = objectItem.BoundingBox.Center;
                // Definitions and placements are collected per object in parallel lists, and
                // EndRenderObject turns them into instances.
                m_GeometryDefHandles = new List<GeometryDefinitionHandle>();
                m_LocalPlacements = new List<AffineTransform3>();

                m_Item = objectItem;
                m_ObjectInvalid = false;
                m_GeometryDefHandles = new List<GeometryDefinitionHandle>();
            }
     
            return true;
        }

        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            // The base call comes first; the code below then reads m_CurrentTextInformation.
            base.beginDrawPrimitive(primitiveType);
            if (ExportAsPoint && primitiveType == DrawPrimitiveType.dptText)
            {
                // The flag lets the deferred begin run once per object.
                if (m_NeedsToCallBeginRenderObject)
                {
                    m_NeedsToCallBeginRenderObject = false;
                    m_PointRenderHandler.TextInfo = m_CurrentTextInformation;
                    m_PointRenderHandler.VerticalAlignment = m_CurrentTextInformation.verticalAlignment;
                    m_PointRenderHandler.HorizontalAlignment = m_CurrentTextInformation.horizontalAlignment;
                    // World-unit text uses its height as the point size. Otherwise the point size
                    // is the longer edge of the measured texture, so text measuring 120 by 30
                    // gives 120.
                    if (m_PointRenderHandler.IsInWorldUnits)
                    {
                        m_PointRenderHandler.DrawAttrs.PointSize = m_PointRenderHandler.TextInfo.height;
                    }
                    else
                    {
                        var textureSize = m_PointRenderHandler.ComputeTextureSize();
                        m_PointRenderHandler.DrawAttrs.PointSize = System.Math.Max(textureSize.Height, textureSize.Width);
                    }
                    m_PointRenderHandler.BeginRenderObject(m_ObjectItem, m_Args, m_TraversalType);
                }
            }

        }

        public override void endDrawPrimitive()
        {
            // Point mode emits one point at the text anchor; TextAsPoint's endDrawPrimitive then
            // ends the object.
            if (ExportAsPoint)
            {
                m_PointRenderHandler.beginDrawPrimitive(DrawPrimitiveType.dptPoint);
                m_PointRenderHandler.TextInfo = m_CurrentTextInformation;
                m_PointRenderHandler.vertex3D(m_CurrentTextInformation.point.X, m_CurrentTextInformation.point.Y, m_CurrentTextInformation.point.Z);
                m_PointRenderHandler.endDrawPrimitive();
            }
            else
            {
                
                if (m_CurrentPrimitiveType == DrawPrimitiveType.dptText)
                {
                    // Alignment starts as CenterMiddle and keeps that value for any combination
                    // not listed. Top vertical alignment maps to the Bottom variants, cap height
                    // to Upper, middle to Middle and baseline to Baseline, each split by right,
                    // center and left.
                    TextStyle.AlignmentType align = TextStyle.AlignmentType.CenterMiddle;
                    switch (m_CurrentTextInformation.verticalAlignment)
                    {
                        case IDrawTextPrimitive.VerticalAlignment.eVaTop:
                            switch (m_CurrentTextInformation.horizontalAlignment)
                            {
                                case IDrawTextPrimitive.HorizontalAlignment.eHaRight:
                                    align = TextStyle.AlignmentType.RightBottom;
                                    break;
                                case IDrawTextPrimitive.HorizontalAlignment.eHaCenter:
                                    align = TextStyle.AlignmentType.CenterBottom;
                                    break;
                                case IDrawTextPrimitive.HorizontalAlignment.eHaLeft:
                                    align = TextStyle.AlignmentType.LeftBottom;
                                    break;
                            }
                            break;
                        case IDrawTextPrimitive.VerticalAlignment.eVaCapHeight:
                            switch (m_CurrentTextInformation.horizontalAlignment)
                            {
                                case IDrawTextPrimitive.HorizontalAlignment.eHaRight:
                                    align = TextStyle.AlignmentType.RightUpper;
                                    break;
                                case IDrawTextPrimitive.HorizontalAlignment.eHaCenter:
                                    align = TextStyle.AlignmentType.CenterUpper;
                                    break;
                                case IDrawTextPrimitive.HorizontalAlignment.eHaLeft:
                                    align = TextStyle.AlignmentType.LeftUpper;
                                    break;
                            }
                            break;
                        case IDrawTextPrimitive.VerticalAlignment.eVaMiddle:
                            switch (m_CurrentTextInformation.horizontalAlignment)
                            {
                                case IDrawTextPrimitive.HorizontalAlignment.eHaRight:
                                    align = TextStyle.AlignmentType.RightMiddle;
                                    break;
                                case IDrawTextPrimitive.HorizontalAlignment.eHaCenter:
                                    align = TextStyle.AlignmentType.CenterMiddle;
                                    break;
                                case IDrawTextPrimitive.HorizontalAlignment.eHaLeft:
                                    align = TextStyle.AlignmentType.LeftMiddle;
                                    break;
                            }
                            break;
                        case IDrawTextPrimitive.VerticalAlignment.eVaBaseline:
                            switch (m_CurrentTextInformation.horizontalAlignment)
                            {
                                case IDrawTextPrimitive.HorizontalAlignment.eHaRight:
                                    align = TextStyle.AlignmentType.RightBaseline;
                                    break;
                                case IDrawTextPrimitive.HorizontalAlignment.eHaCenter:
                                    align = TextStyle.AlignmentType.CenterBaseline;
                                    break;
                                case IDrawTextPrimitive.HorizontalAlignment.eHaLeft:
                                    align = TextStyle.AlignmentType.LeftBaseline;
                                    break;
                            }
                            break;
                    }
                    // Underline adds the Underline option, and world-unit text adds DoNotScale.
                    TextStyle.Option optionsFlags = 0;

                    if (m_CurrentTextInformation.underline)
                        optionsFlags = optionsFlags | TextStyle.Option.Underline;
                    if (m_CurrentTextInformation.isInWorldUnits)
                        optionsFlags = optionsFlags | TextStyle.Option.DoNotScale;

                    // The style takes the font, height, flags, offset, rotation converted from
                    // degrees, simple Unicode layout, the alignment chosen above, the height again
                    // and the vertical distance to the object.
                    BillboardText text = new BillboardText(new TextStyle(
                            m_CurrentTextInformation.font,
                            m_CurrentTextInformation.height,
                            optionsFlags,
                            m_CurrentTextInformation.offset.X,
                            m_CurrentTextInformation.offset.Y,
                            Tekla.Common.Geometry.Angle.FromDegrees(m_CurrentTextInformation.rotation),
                            TextStyle.LayoutType.UnicodeSimple,
                            align,
                            m_CurrentTextInformation.height,
                            m_CurrentTextInformation.verticalDistanceToObject
                        ), m_CurrentTextInformation.text);


                    var p = m_CurrentTextInformation.point;
                    // The axes stay the unit vectors, so rotation comes only from the text style.
                    // The translation is the anchor minus the object's global placement minus the
                    // custom origin. Anchor (105, 210, 3), placement (100, 200, 0) and a zero
                    // origin give (5, 10, 3).
                    AffineTransform3 affineTransfrom = new AffineTransform3(UnitVector3.UnitX, UnitVector3.UnitY, UnitVector3.UnitZ, new Vector3(p.X, p.Y, p.Z) - m_TrimBIM.ComputeGlobalPlacement(m_Item) - m_TrimBIM.CustomOrigin);
                    m_LocalPlacements.Add(affineTransfrom);
                    m_GeometryDefHandles.Add(m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryDefinitionBuilder.Add(text));
                }
            }
        }

        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            if (ExportAsPoint)
            {
                m_PointRenderHandler.EndRenderObject(item, traversalType);
            }
            else
            {
                if (m_ObjectInvalid) return;
                // The colour material is made once, on the first object, and shared by every later
                // object of this handler.
                if (m_MaterialHandle == null)
                {
                    m_MaterialHandle = m_TrimBIM.ModelBuilder.GeometryBuilder.SurfaceMaterialBuilder.Add(
                    new SurfaceMaterial(
                        this.DrawAttrs.Color,
                        uint.MaxValue,
                        Sidedness.DoubleSided,
                        LineStyle.NotDrawn,
                        TrimBIMRenderTarget.MetallicValue,
                        TrimBIMRenderTarget.RoughnessValue
                ));
                }
                // Each collected definition becomes one instance under the object's entity. It is
                // paired with the placement at the same index and with a layer derived from this
                // handler's layer for the item.
                for (int i = 0; i < m_GeometryDefHandles.Count; ++i)
                {
                    EntityHandle entityHandle = m_TrimBIM.GetEntityHandle(m_Item);
                    m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryInstanceBuilder.Add(entityHandle, m_LocalPlacements[i], m_GeometryDefHandles[i], m_MaterialHandle, m_TrimBIM.CreateLayerHandle(m_LayerHandle, item));
                }
            }
        }


        public override void EndRendering()
        {
            // Only point mode has work to finish here; billboard instances are added per object.
            if (ExportAsPoint)
            {
                m_PointRenderHandler.EndRendering();
            }
        }

        #endregion
        private TrimBIMRenderTarget m_TrimBIM;
        private LayerHandle m_LayerHandle;
        /// <summary>
        /// Parallel per-object lists: index i of each list describes the same text.
        /// </summary>
        private List<GeometryDefinitionHandle> m_GeometryDefHandles = null;
        private List<AffineTransform3> m_LocalPlacements = null;
        private IObjectItem m_Item = null;
        private bool m_ObjectInvalid;
        private SurfaceMaterialHandle m_MaterialHandle = null;
        private TextAsPoint m_PointRenderHandler;


        /// <summary>
        /// Arguments for the deferred BeginRenderObject in point mode, with the flag marking that
        /// it has not yet run for the current object.
        /// </summary>
        private IObjectItem m_ObjectItem = null;
        private RenderArgs m_Args = null;
        private TraversalType m_TraversalType;
        private bool m_NeedsToCallBeginRenderObject;
        }
}
