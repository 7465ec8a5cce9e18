/*
 * Renders alignment point annotations of a feature to TrimBIM by handing the drawing to three
 * nested handlers: one turns text into textured camera-facing points, one draws plain points, and
 * one draws a texture symbol. BeginRendering creates and starts those handlers. BeginRenderObject
 * stores the render arguments and traversal type. EndRenderObject walks the symbol set of the
 * drawing attributes, computes station points along the alignment for each symbol and draws them
 * through the matching handler. EndRendering ends the three handlers, so the calls must come in
 * that order. Point lists and label data are recomputed into shared fields for every symbol.
 */
using Novapoint.Core.UI.ObjectRenderProcessing;
using System;
using System.Collections.Generic;
using System.Drawing;
using Brimeto.Technology.TrimBim;
using Brimeto.Technology.TrimBim.Builder;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.Processing.Alignment;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Class for rendering an AlignmentPointInfo object with drawing attributes to TrimBIM.
    /// This depends on renderers for TEXTs and POINTs already existing.
    /// </summary>
    public class TrimBIMAlignmentPointInfoRenderHandler : TextRenderHandlerBase
    {
        /// <summary>
        /// Label text, position and style for each alignment point, rebuilt by
        /// CreateTextInformations for every text symbol and read only in the loop that follows it.
        /// </summary>
        private List<Tuple<TextInformation, TextAttributes>> m_TextInformations = null;

        /// <summary>
        /// Must be set, or read once through DrawingAttributes, before EndRenderObject, because
        /// that method reads it directly.
        /// </summary>
        private AlignmentPointInfoDrawingAttrs m_attributes = null;

        /// <summary>
        /// Points from the latest call to RenderAtPoints or CreateTextInformations; each call
        /// replaces the list.
        /// </summary>
        private List<AlignmentPoint> m_AlignmentPoints = null;

        /// <summary>
        /// Station helper fetched from the model's alignment cache for the current feature while
        /// label content is formatted.
        /// </summary>
        private KMStation m_KMStationHelper = null;

        /// <summary>
        /// Nested handlers are created in BeginRendering and ended in EndRendering; they are null
        /// before BeginRendering runs.
        /// </summary>
        private TextAsPoint m_TextRenderHandler = null;

        private TrimBIMPointRenderHandler m_PointRenderHandler = null;

        private SymbolAsPoint m_CircleRenderHandler = null;

        /// <summary>
        /// Arguments and traversal type from the last accepted BeginRenderObject, handed on to the
        /// nested handlers' BeginRenderObject calls.
        /// </summary>
        private RenderArgs m_Args = null;

        private TraversalType m_TraversalType;

        /// <summary>
        /// Constructor
        /// </summary>
        public TrimBIMAlignmentPointInfoRenderHandler()
        {
            m_attributes = null;
            m_TextInformations = null;
        }

        /// <summary>
        /// Method to set the name of the render handler.
        /// </summary>
        /// <returns>Name of the render handler.</returns>
        public override string Name
        {
            get { return "AlignmentPointInfo"; }
        }

        /// <summary>
        /// Method to set the description of the render handler.
        /// </summary>
        /// <returns>Description of the render handler.</returns>
        public override string Description => "TrimBIM AlignmentPointInfo render handler";

        /// <summary>
        /// Gets or sets drawing attributes
        /// </summary>
        public override DrawingAttributes DrawingAttributes
        {
            // Creates default attributes on first read, so the getter never returns null.
            get
            {
                if (m_attributes == null)
                {
                    m_attributes = new AlignmentPointInfoDrawingAttrs();
                }
                return m_attributes;
            }
            set
            {
                // A value that is null or not an AlignmentPointInfoDrawingAttrs clears the field,
                // and the next get replaces it with fresh defaults.
                m_attributes = value as AlignmentPointInfoDrawingAttrs;
            }
        }

        /// <summary>
        /// Method to check if the render handler is suitable for a certain objectItem.
        /// </summary>
        /// <returns>true if the render handler can handle rendering for the objectItem, otherwise false.</returns>
        public override bool CanRender(IObjectItem objectItem)
        {
            // Accepts only a live, undisposed QuadriFeatureItem that has at least one Center or
            // LocationCurve spatial attribute; the first match returns true, and a feature with no
            // spatial attributes returns false.
            QuadriFeatureItem featureItem = objectItem as QuadriFeatureItem;
            if (featureItem == null) { return false; }
            if (!featureItem.IsAlive || featureItem.IsDisposed()) { return false; }
            for (int i = 0; i < featureItem.SpatialAttributes.Count; i++)
            {
                var attribute = featureItem.SpatialAttributes.GetAttributeAt(i);
                if (SpatialAttributeDefinitions.Center == attribute.SpatialAttributeType.SpatialType ||
                    SpatialAttributeDefinitions.LocationCurve == attribute.SpatialAttributeType.SpatialType)
                { return true; }
            }
            return false;
        }

        /// <summary>
        /// Method to render a set of objectItems.
        /// </summary>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // New handlers are created on every rendering pass, so state held in them, such as the
            // text material cache, lasts for one pass only.
            m_TextRenderHandler = new TextAsPoint();
            m_PointRenderHandler = new TrimBIMPointRenderHandler();
            m_CircleRenderHandler = new SymbolAsPoint();
            m_TextRenderHandler.BeginRendering(renderTarget);
            m_PointRenderHandler.BeginRendering(renderTarget);
            m_CircleRenderHandler.BeginRendering(renderTarget);
        }

        /// <summary>
        /// Method to render a objectItem.
        /// </summary>
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            // If the base rejects the object, m_Args and m_TraversalType keep their earlier
            // values.
            if (!base.BeginRenderObject(objectItem, args, traversalType))
                return false;

            m_Args = args;
            m_TraversalType = traversalType;
            return true;
        }

        /// <summary>
        /// Method to end rendering of an objectItem.
        /// </summary>
        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            // All drawing happens here rather than in BeginRenderObject; for any other item type
            // the cast yields null, and that null is passed on to the symbol methods.
            QuadriFeatureItem featureItem = item as QuadriFeatureItem;

            // Station, interval and key point settings are read once and shared by every symbol in
            // the set.
            AlignmentStationType stationType = m_attributes.StationType;
            double interval = m_attributes.Interval;
            bool includedOriginalStartAndEnd = m_attributes.IncludedOriginalStartAndEnd;
            AlignmentKeyPointsType keyPointsType = m_attributes.KeyPointsType;

            // Symbols are matched by exact runtime type, so a subclass of TextAttributes,
            // PointAttributes or CircleAttributes matches no branch and is skipped.
            for (int i = 0; i < m_attributes.SymbolSet.Count(); i++)
            {
                DrawingAttributesBase symbol = m_attributes.SymbolSet.GetItem(i);
                var t = symbol.GetType();
                if (t == typeof(TextAttributes))
                {
                    RenderTextSymbol(m_TextRenderHandler, traversalType, featureItem, symbol, stationType, interval, includedOriginalStartAndEnd, keyPointsType);
                }
                else if (t == typeof(PointAttributes))
                {
                    PointAttributes casted = symbol as PointAttributes;
                    if (casted != null)
                    {
                        double pointSize = casted.Style.PointSize;
                        Color color = casted.Style.Color;
                        // The insertion point's X and Y are passed as the offset and shift for
                        // CreateAlignmentPoints3D.
                        PointF insertionPoint = casted.Geometry.InsertionPoint;
                        float x = insertionPoint.X;
                        float y = insertionPoint.Y;

                        RenderPointSymbol(m_PointRenderHandler, traversalType, featureItem, x, y, pointSize, color, stationType, interval, includedOriginalStartAndEnd, keyPointsType);
                    }
                }
                else if (t == typeof(CircleAttributes))
                {
                    CircleAttributes casted = symbol as CircleAttributes;
                    if (casted != null)
                    {
                        // The radius serves as the symbol's point size, and the center's X and Y
                        // become the offset and shift for the point computation.
                        double radius = casted.Geometry.Radius;
                        Color color = casted.Style.Color;
                        PointF centerPoint = casted.Geometry.Center;
                        float x = centerPoint.X;
                        float y = centerPoint.Y;

                        RenderCircleSymbol(m_CircleRenderHandler, traversalType, featureItem, x, y, radius, color, stationType, interval, includedOriginalStartAndEnd, keyPointsType);
                    }
                }
            }
        }

        /// <summary>
        /// Method to end rendering.
        /// </summary>
        public override void EndRendering()
        {
            // Ends the nested handlers started in BeginRendering; before BeginRendering these
            // fields are null.
            m_TextRenderHandler.EndRendering();
            m_PointRenderHandler.EndRendering();
            m_CircleRenderHandler.EndRendering();
        }

        /// <summary>
        /// Font size is half the height but never below 20: a height of 30 gives 20, and a height
        /// of 60 gives 30.
        /// </summary>
        private Font GetFont(string fontName, double height)
        {
            return new Font(new FontFamily(fontName), (float)System.Math.Max(20, height / 2));
        }

        /// <summary>
        /// Draws each label as a text primitive with centered, baseline alignment plus the label's
        /// offset and rotation, opening and closing the handler's object around every label.
        /// </summary>
        private void RenderTextSymbol(TrimBIMTextRenderHandler renderHandler, TraversalType traversalType, QuadriFeatureItem featureItem, DrawingAttributesBase symbolItem, AlignmentStationType stationType,
            double interval, bool includedOriginalStartAndEnd, AlignmentKeyPointsType keyPointsType)
        {
            TextAttributes textAttributes = symbolItem as TextAttributes;
            m_TextInformations = CreateTextInformations(featureItem, textAttributes, stationType, interval, includedOriginalStartAndEnd, keyPointsType);
            foreach (var (textInfo, textAttr) in m_TextInformations)
            {
                double height = textInfo.height;
                renderHandler.DrawAttrs.IsInWorldUnits = textInfo.isInWorldUnits;
                renderHandler.DrawAttrs.Font = GetFont(textInfo.font, height);
                renderHandler.DrawAttrs.Color = textAttr.Style.Color;
                renderHandler.DrawAttrs.Underline = textInfo.underline;
                renderHandler.DrawAttrs.VerticalDistanceToObject = 0;
                if (renderHandler.BeginRenderObject(featureItem, m_Args, m_TraversalType))
                {
                    renderHandler.beginDrawPrimitive(DrawPrimitiveType.POINTS);

                    renderHandler.textString(textInfo.text);
                    renderHandler.textRotation(textInfo.rotation);
                    renderHandler.textAlignment(IDrawTextPrimitive.HorizontalAlignment.CENTER, IDrawTextPrimitive.VerticalAlignment.BASELINE, textInfo.offset.X, textInfo.offset.Y);
                    renderHandler.vertex3D(textInfo.point.X, textInfo.point.Y, textInfo.point.Z);

                    renderHandler.endDrawPrimitive();
                    renderHandler.EndRenderObject(featureItem, traversalType);
                }
            }
        }

        /// <summary>
        /// Draws each label as a single vertex through TextAsPoint, which renders the text into a
        /// texture in ComputeMaterial; TextInfo is set first so that its font and texture
        /// computations read this label.
        /// </summary>
        private void RenderTextSymbol(TextAsPoint renderHandler, TraversalType traversalType, QuadriFeatureItem featureItem, DrawingAttributesBase symbolItem, AlignmentStationType stationType,
            double interval, bool includedOriginalStartAndEnd, AlignmentKeyPointsType keyPointsType)
        {
            TextAttributes textAttributes = symbolItem as TextAttributes;
            m_TextInformations = CreateTextInformations(featureItem, textAttributes, stationType, interval, includedOriginalStartAndEnd, keyPointsType);
            foreach (var (textInfo, textAttr) in m_TextInformations)
            {
                double height = textInfo.height;
                renderHandler.TextInfo = textInfo;
                renderHandler.IsInWorldUnits = textInfo.isInWorldUnits;
                // In world units the point size is the label height itself; otherwise it is the
                // pixel line height of the label's font at that height, taken from GetFontHeight.
                if (m_TextRenderHandler.IsInWorldUnits)
                {
                    renderHandler.DrawAttrs.PointSize = textInfo.height;
                }
                else
                {
                    renderHandler.DrawAttrs.PointSize = renderHandler.GetFontHeight();
                }

                renderHandler.DrawAttrs.Color = textAttr.Style.Color;
                if (renderHandler.BeginRenderObject(featureItem, m_Args, m_TraversalType))
                {
                    // One vertex per label; TextAsPoint's endDrawPrimitive also ends the object,
                    // and its EndRenderObject does nothing.
                    renderHandler.beginDrawPrimitive(DrawPrimitiveType.TRIANGLE_STRIP);

                    renderHandler.vertex3D(textInfo.point.X, textInfo.point.Y, textInfo.point.Z);

                    renderHandler.endDrawPrimitive();
                    renderHandler.EndRenderObject(featureItem, traversalType);
                }
            }
        }

        /// <summary>
        /// Draws the chainage icon texture at every alignment point, sized in world units by
        /// pointSize.
        /// </summary>
        private void RenderCircleSymbol(SymbolAsPoint renderHandler, TraversalType traversalType, QuadriFeatureItem featureItem, double offset, double shift, double pointSize, Color color,
            AlignmentStationType stationType, double interval, bool includedOriginalStartAndEnd, AlignmentKeyPointsType keyPointsType)
        {
            double height = pointSize;
            double width = pointSize;
            // SymbolAttrs is created once and reused by later calls on the same handler.
            if (renderHandler.SymbolAttrs == null)
                renderHandler.SymbolAttrs = new SymbolDrawingAttrs();
            renderHandler.SymbolAttrs.Color = Color.White;
            renderHandler.SymbolAttrs.TextureFile = @"Configuration\Icons\symbol_chainage.png";
            renderHandler.SymbolAttrs.PointSize = pointSize;
            renderHandler.SymbolAttrs.AbsoluteWidth = width;
            renderHandler.SymbolAttrs.AbsoluteHeight = height;
            renderHandler.SymbolAttrs.VerticalAlign = 0;
            renderHandler.SymbolAttrs.IsInWorldUnits = true;
            renderHandler.IsInWorldUnits = renderHandler.SymbolAttrs.IsInWorldUnits;
            renderHandler.DrawAttrs.Color = renderHandler.SymbolAttrs.Color;
            // Point size includes the alignment padding; with VerticalAlign 0 it is max(w +
            // |w·HorizontalAlign|, h), so pointSize 10 with HorizontalAlign 0.5 gives max(15, 10)
            // = 15.
            renderHandler.DrawAttrs.PointSize = System.Math.Max(width + System.Math.Abs(width * renderHandler.SymbolAttrs.HorizontalAlign), height + System.Math.Abs(height * renderHandler.SymbolAttrs.VerticalAlign));

            RenderAtPoints(renderHandler, traversalType, featureItem, offset, shift, stationType, interval, includedOriginalStartAndEnd, keyPointsType);
        }

        private void RenderPointSymbol(TrimBIMPointRenderHandler renderHandler, TraversalType traversalType, QuadriFeatureItem featureItem, double offset, double shift, double pointSize, Color color,
            AlignmentStationType stationType, double interval, bool includedOriginalStartAndEnd, AlignmentKeyPointsType keyPointsType)
        {
            // Plain points use the symbol's size and color in screen units, not world units.
            renderHandler.DrawAttrs.PointSize = pointSize;
            renderHandler.DrawAttrs.Color = color;
            renderHandler.IsInWorldUnits = false;

            RenderAtPoints(renderHandler, traversalType, featureItem, offset, shift, stationType, interval, includedOriginalStartAndEnd, keyPointsType);
        }

        private void RenderAtPoints(IDrawBasicPrimitive renderHandler, TraversalType traversalType, QuadriFeatureItem featureItem, double offset, double shift, AlignmentStationType stationType,
            double interval, bool includedOriginalStartAndEnd, AlignmentKeyPointsType keyPointsType)
        {
            // Points are recomputed for every symbol because offset and shift differ per symbol,
            // and the result replaces m_AlignmentPoints.
            m_AlignmentPoints = AlignmentElementUtil.CreateAlignmentPoints3D(featureItem, stationType, keyPointsType, interval, includedOriginalStartAndEnd, offset, shift);
            // All points go into one primitive inside one object; if BeginRenderObject returns
            // false, nothing is drawn.
            if (renderHandler.BeginRenderObject(featureItem, m_Args, traversalType))
            {
                renderHandler.beginDrawPrimitive(DrawPrimitiveType.TRIANGLE_STRIP);
                foreach (var point in m_AlignmentPoints)
                {
                    // A point without a defined height goes through vertex3DWithUndefinedZ instead
                    // of vertex3D.
                    if (point.IsUndefinedZ == false)
                    {
                        renderHandler.vertex3D(point.X, point.Y, point.Z);
                    }
                    else
                    {
                        renderHandler.vertex3DWithUndefinedZ(point.X, point.Y, point.Z);
                    }
                }
                renderHandler.endDrawPrimitive();
                renderHandler.EndRenderObject(featureItem, traversalType);
            }
        }

        /// <summary>
        /// Builds one label per alignment point and pairs each label with its TextAttributes.
        /// Points are offset by the text's insertion point, and the content template is formatted
        /// per point with the feature's station helper and station equation from the model's
        /// alignment cache. A null textAttributes yields an empty list.
        /// </summary>
        private List<Tuple<TextInformation, TextAttributes>> CreateTextInformations(QuadriFeatureItem featureItem, TextAttributes textAttributes, AlignmentStationType stationType,
            double interval, bool includedOriginalStartAndEnd, AlignmentKeyPointsType keyPointsType)
        {
            List<Tuple<TextInformation, TextAttributes>> textInformations = new List<Tuple<TextInformation, TextAttributes>>();
            if (textAttributes == null) { return textInformations; }
            var p = textAttributes.Geometry.InsertionPoint;
            float offsetX = p.X;
            float offsetY = p.Y;
            // Same point computation as RenderAtPoints, using the insertion point as offset and
            // shift.
            m_AlignmentPoints = AlignmentElementUtil.CreateAlignmentPoints3D(featureItem, stationType, keyPointsType, interval, includedOriginalStartAndEnd, offsetX, offsetY);
            AlignmentElementCacheManager alignmentElementCacheManager = AlignmentElementCacheManager.GetInstance(featureItem.Model);
            m_KMStationHelper = alignmentElementCacheManager.GetKMStation(featureItem.FeatureId);
            StaEquation staEquation = alignmentElementCacheManager.GetStaEquation(featureItem.FeatureId);
            for (int i = 0; i < m_AlignmentPoints.Count; i++)
            {
                AlignmentPoint p1 = m_AlignmentPoints[i];
                string content = DrawingAttributeUtil.FormatContent(textAttributes.TextContent, m_KMStationHelper, staEquation, p1);
                TextInformation textInformation = CreateTextInformation(p1, content, textAttributes.FontStyle,
                    textAttributes.Geometry.Rotation, textAttributes.Geometry.RotationBase);
                if (textInformation != null)
                {
                    textInformation.feature = featureItem;
                    textInformations.Add(new Tuple<TextInformation, TextAttributes>(textInformation, textAttributes));
                }
            }
            return textInformations;
        }

        /// <summary>
        /// Copies position, font name, underline and size from the font style; the rotation
        /// combines the configured degrees and rotation base with the alignment angle at the point.
        /// </summary>
        private TextInformation CreateTextInformation(AlignmentPoint point, in string content, in FontStyleAttributes fontStyle, double rotationDegrees, RotationBaseType rotationBase)
        {
            TextInformation info = new TextInformation();
            var font = fontStyle.Font;
            info.point = new Point3D(point.X, point.Y, point.Z);
            info.text = content;
            info.font = font.Name;
            info.underline = font.Underline;
            info.height = font.Size;
            info.horizontalAlignment = DrawingAttributeUtil.GetDrawTextPrimitiveHorizontalAlign(fontStyle.TextAlignmentType);
            info.verticalAlignment = DrawingAttributeUtil.GetDrawTextPrimitiveVerticalAlign(fontStyle.TextAlignmentType);
            info.rotation = DrawingAttributeUtil.GetCompletedRadians(rotationDegrees, rotationBase, point.GetAngle().Radians);
            info.verticalDistanceToObject = 0;
            info.isInWorldUnits = fontStyle.IsInWorldUnit;
            // World-unit heights are scaled by 2.3625, so a font size of 10 gives a height of
            // 23.625.
            if (info.isInWorldUnits)
            {
                info.height *= 2.3625;
            }
            return info;
        }

        /// <summary>
        /// Private class to render text symbols camera align.
        /// </summary>
        class TextAsPoint : TrimBIMPointRenderHandler
        {
            /// <summary>
            /// Text information
            /// </summary>
            public TextRenderHandlerBase.TextInformation TextInfo { get; internal set; }

            /// <summary>
            /// Materials already built, keyed only by the text string, so a repeated string reuses
            /// the first material, including its color.
            /// </summary>
            Dictionary<string, SurfaceMaterialHandle> texts = new Dictionary<string, SurfaceMaterialHandle>();

            protected override SurfaceMaterialHandle ComputeMaterial()
            {
                SurfaceMaterialHandle hSuf = null;
                // Returns null when TextInfo or its text is null or empty; a cached string returns
                // its stored material, and any other string gets a new material built below.
                if (TextInfo != null && TextInfo.text != null && !string.IsNullOrEmpty(TextInfo.text) && !texts.TryGetValue(TextInfo.text, out hSuf))
                {
                    // The texture is a square whose side is the larger of the measured text width
                    // and height.
                    int size = ComputeTextureSize();
                    Bitmap bitmap = new Bitmap(size, size, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    using (Graphics gr = Graphics.FromImage(bitmap))
                    {
                        gr.Clear(Color.Transparent);
                        using (SolidBrush brush = new SolidBrush(DrawAttrs.Color))
                        {
                            int height = 0;
                            SizeF sz = ComputeTextureSizeF();
                            // Vertical draw position is a quarter of the larger side, minus half
                            // the text height, plus a fifth of it; a measured size of 100 by 20
                            // gives 25 - 10 + 4 = 19.
                            height = (int)(System.Math.Max(sz.Width, sz.Height) * 0.5 * 0.5);
                            height -= (int)(sz.Height * 0.5);
                            height += (int)(sz.Height * 0.2);
                            gr.DrawString(TextInfo.text, GetFont(), brush, new Point(0, height));
                        }
                    }
                    // The bitmap becomes a texture, and a white double-sided material is built on
                    // it, so the visible color comes from the brush used to draw the text.
                    uint textureId = m_TrimBIM.ModelBuilder.GeometryBuilder.SurfaceMaterialBuilder.Add(bitmap).TextureIndex;
                    hSuf = m_TrimBIM.ModelBuilder.GeometryBuilder.SurfaceMaterialBuilder.Add(new SurfaceMaterial(Color.White, textureId, Sidedness.DoubleSided, LineStyle.Regular,
                        TrimBIMRenderTarget.MetallicValue, TrimBIMRenderTarget.RoughnessValue));
                    texts[TextInfo.text] = hSuf;
                }
                return hSuf;
            }

            /// <summary>
            /// Computes the side length of a square texture holding the text.
            /// </summary>
            /// <returns>Texture size</returns>
            public int ComputeTextureSize()
            {
                // Returns 0 when there is no text; otherwise it measures with GetFont on a small
                // scratch bitmap and returns the larger dimension, each truncated to int, so 100.7
                // by 20.3 gives 100.
                if (TextInfo == null || TextInfo.text == null)
                {
                    return 0;
                }
                else
                {
                    int w = 0, h = 0;
                    using (Graphics gr = Graphics.FromImage(new Bitmap(10, 10, System.Drawing.Imaging.PixelFormat.Format32bppArgb)))
                    {
                        var font = GetFont();
                        SizeF size = gr.MeasureString(TextInfo.text, font);
                        w = (int)size.Width;
                        h = (int)size.Height;
                    }
                    return System.Math.Max(w, h);
                }
            }

            /// <summary>
            /// Computes the measured size of the text.
            /// </summary>
            /// <returns>Size of text</returns>
            public SizeF ComputeTextureSizeF()
            {
                // Same measurement as ComputeTextureSize, but it keeps the fractional width and
                // height and returns (0, 0) when there is no text.
                SizeF size = new SizeF(0, 0);
                if (TextInfo == null || TextInfo.text == null)
                {
                    return size;
                }
                else
                {
                    using (Graphics gr = Graphics.FromImage(new Bitmap(10, 10, System.Drawing.Imaging.PixelFormat.Format32bppArgb)))
                    {
                        var font = GetFont();
                        size = gr.MeasureString(TextInfo.text, font);
                    }
                    return size;
                }
            }

            /// <summary>
            /// Uses the full TextInfo.height as the font size, unlike GetFont, and returns
            /// Font.Height, the font's line spacing in pixels.
            /// </summary>
            public float GetFontHeight()
            {
                Font font = new Font(new FontFamily(TextInfo.font), (float)(TextInfo.height));
                return font.Height;
            }

            public Font GetFont()
            {
                // Same sizing rule as the outer GetFont: half the height, at least 20.
                return new Font(new FontFamily(TextInfo.font), (float)System.Math.Max(20, TextInfo.height / 2));
            }

            /// <summary>
            /// Item and traversal type remembered by BeginRenderObject so that endDrawPrimitive can
            /// end the object itself.
            /// </summary>
            Cyvovo.Core.UI.ObjectRenderSystem.TraversalType m_TraversalType;
            IObjectItem m_Item;
            public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
            {
                m_Item = objectItem;
                m_TraversalType = traversalType;
                return base.BeginRenderObject(objectItem, args, traversalType);
            }

            public override void endDrawPrimitive()
            {
                // Ending the primitive closes the object through the base class's EndRenderObject;
                // the base endDrawPrimitive is not called.
                base.EndRenderObject(m_Item, m_TraversalType);
            }

            /// <summary>
            /// Left empty so that the EndRenderObject call callers make after endDrawPrimitive does
            /// not end the object a second time.
            /// </summary>
            public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
            {

            }
        }

        /// <summary>
        /// Private class to render symbols camera align.
        /// </summary>
        class SymbolAsPoint : TrimBIMPointRenderHandler
        {
            /// <summary>
            /// Render target
            /// </summary>
            public TrimBIMRenderTarget RenderTarget { get; internal set; }

            /// <summary>
            /// The symbol drawing attributes.
            /// </summary>
            public SymbolDrawingAttrs SymbolAttrs
            {
                get;
                set;
            }

            protected override Bitmap ComputeTextureBitmap()
            {
                // Loads the configured texture as a bitmap; an empty path or a file name ending in
                // tga gives null.
                string file = RenderPluginHelper.getTextureAbsolutePath(SymbolAttrs.TextureFile);
                if (string.IsNullOrEmpty(file) || file.ToLower().EndsWith("tga")) { return null; }
                Bitmap bitmap = System.Drawing.Image.FromFile(file) as Bitmap;
                int top = 0;
                int left = 0;
                int nHeight = bitmap.Height;
                int nWidth = bitmap.Width;

                // Vertical alignment pads the height by twice the aligned share: a 32 by 32 image
                // with VerticalAlign 0.5 gets nT = 32 and a height of 64, and stays at top 0.
                if (0 != SymbolAttrs.VerticalAlign)
                {
                    int nT = (int)(bitmap.Height * SymbolAttrs.VerticalAlign);
                    nT *= 2;
                    nHeight = bitmap.Height + System.Math.Abs(nT);
                    top = SymbolAttrs.VerticalAlign > 0 ? 0 : nT;
                }
                // Horizontal padding works the same way, but a positive HorizontalAlign puts the
                // image at left = nL, on the right of the wider bitmap.
                if (0 != SymbolAttrs.HorizontalAlign)
                {
                    int nL = (int)(bitmap.Width * SymbolAttrs.HorizontalAlign);
                    nL *= 2;
                    nWidth = bitmap.Width + System.Math.Abs(nL);
                    left = SymbolAttrs.HorizontalAlign > 0 ? nL : 0;
                }
                if (nHeight != bitmap.Height || nWidth != bitmap.Width)
                {
                    Bitmap ret = new Bitmap(nWidth, nHeight);
                    bitmap.MakeTransparent();
                    // Copies the image pixel by pixel into the padded bitmap at the computed
                    // top-left corner.
                    for (int i = 0; i < bitmap.Width; i++)
                    {
                        for (int j = 0; j < bitmap.Height; j++)
                        {
                            ret.SetPixel(i + left, j + top, bitmap.GetPixel(i, j));
                        }
                    }
                    bitmap = ret;
                }
                // A non-square bitmap is centered in a square of its larger side: 64 by 32 gives s
                // = 2, a 64 by 64 bitmap and yOff = 16.
                float s = (float)bitmap.Width / (float)bitmap.Height;
                if (s != 1)
                {
                    int maxSize = System.Math.Max(bitmap.Width, bitmap.Height);
                    Bitmap ret = new Bitmap(maxSize, maxSize);
                    ret.MakeTransparent();
                    int xOff = 0;
                    int yOff = 0;
                    if (s > 1)
                    {
                        yOff = (maxSize - bitmap.Height) / 2;
                    }
                    else
                    {
                        xOff = (maxSize - bitmap.Width) / 2;
                    }
                    for (int i = 0; i < bitmap.Width; i++)
                    {
                        for (int j = 0; j < bitmap.Height; j++)
                        {
                            ret.SetPixel(i + xOff, j + yOff, bitmap.GetPixel(i, j));
                        }
                    }
                    bitmap = ret;
                }
                return bitmap;
            }
        }
    }
}
