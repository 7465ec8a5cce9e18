/*
 * Renders alignment features into a TrimBIM target as line strips grouped by segment kind. Linear,
 * arc and clothoid segments each go to their own line render handler, whose colour and line weight
 * come from the colour entry in the alignment segment drawing attributes. BeginRendering must run
 * before any object, because it copies those colours and starts the three sub-handlers. For each
 * object, the segments are fetched from a shared cache in EndRenderObject, and EndRendering closes
 * all three sub-handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class TrimBIMAlignmentSegmentInfoRenderHandler : TextRenderHandlerBase
    {
        /// <summary>
        /// Each segment kind gets its own line handler so that each can carry its own colour; the
        /// attributes start null and are created on first read.
        /// </summary>
        public TrimBIMAlignmentSegmentInfoRenderHandler()
        {
            m_attributes = null;
            m_LineRenderHandler = new TrimBIMLineRenderHandler();
            m_ArcRenderHandler = new TrimBIMLineRenderHandler();
            m_ClothoidRenderHandler = new TrimBIMLineRenderHandler();
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {
            get
            {
                return "AlignmentSegmentInfo";
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description
        {
            get
            {
                return "TrimBIM AlignmentSegmentInfo render handler";
            }
        }

        /// <summary>
        /// Gets and sets the drawing attributes.
        /// </summary>
        public override DrawingAttributes DrawingAttributes
        {
            get
            {
                // A null field, including one left when the setter receives an object of another
                // type, yields new default attributes here.
                if (null == m_attributes)
                {
                    m_attributes = new AlignmentSegmentInfoDrawingAttrs();
                }

                return m_attributes;
            }
            set
            {
                m_attributes = value as AlignmentSegmentInfoDrawingAttrs;
            }
        }

        /// <summary>
        /// Returns whether or not this render handler can render a given item.
        /// </summary>
        public override bool CanRender(IObjectItem objectItem)
        {
            // Accepts only live, undisposed feature items that carry at least one horizontal or
            // vertical design curve attribute; anything else is rejected.
            QuadriFeatureItem qfi = objectItem as QuadriFeatureItem;
            if (null == qfi)
            {
                return false;
            }

            if ((qfi.IsAlive == false || qfi.IsDisposed()))
            {
                return false;
            }

            for (int i = 0; i < qfi.SpatialAttributes.Count; i++)
            {
                QuadriBaseSpatialAttribute attr = qfi.SpatialAttributes.GetAttributeAt(i);
                if (attr.SpatialAttributeType.SpatialType == QuadriDesignCurveAttributeType.HorizontalCurve ||
                    attr.SpatialAttributeType.SpatialType == QuadriDesignCurveAttributeType.VerticalCurve)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Begins rendering.
        /// </summary>
        /// <param name="renderTarget">The render target to begin renderintg to.</param>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // The setup reads m_attributes directly, not through the lazy getter, so attributes
            // must already exist when rendering begins; colours are set before the sub-handlers
            // start.
            m_TrimBIM = renderTarget as TrimBIMRenderTarget;
            SetupSegmentColorDrawingAttributes();

            m_LineRenderHandler.BeginRendering(renderTarget);
            m_ArcRenderHandler.BeginRendering(renderTarget);
            m_ClothoidRenderHandler.BeginRendering(renderTarget);
        }

        /// <summary>
        /// Begins rendering of an item.
        /// </summary>
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            // When the base handler declines the item, the sub-handlers are not started for it.
            if (false == base.BeginRenderObject(objectItem, args, traversalType))
            {
                return false;
            }

            m_Args = args;
            m_TraversalType = traversalType;
            m_LineRenderHandler.BeginRenderObject(objectItem, args, traversalType);
            m_ArcRenderHandler.BeginRenderObject(objectItem, args, traversalType);
            m_ClothoidRenderHandler.BeginRenderObject(objectItem, args, traversalType);

            return true;
        }

        /// <summary>
        /// Ends rendering of an item.
        /// </summary>
        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            // Segments of all three kinds are emitted before the sub-handlers end the object, so
            // they are recorded as part of it.
            QuadriAlignment alignment = QuadriAlignmentHelper.GetAlignment(item as QuadriFeatureItem);
            RenderSegmentsByType(alignment, QuadriDesignCurveSegmentType.LinearCurveSegment, m_LineRenderHandler);
            RenderSegmentsByType(alignment, QuadriDesignCurveSegmentType.CircularArcSegment, m_ArcRenderHandler);
            RenderSegmentsByType(alignment, QuadriDesignCurveSegmentType.ClothoidSegment, m_ClothoidRenderHandler);

            m_LineRenderHandler.EndRenderObject(item, traversalType);
            m_ArcRenderHandler.EndRenderObject(item, traversalType);
            m_ClothoidRenderHandler.EndRenderObject(item, traversalType);
        }

        /// <summary>
        /// Each cached polyline of the given kind becomes one line strip, with its points in order;
        /// an alignment whose arcs are cached as two polylines yields two strips on the arc
        /// handler.
        /// </summary>
        private void RenderSegmentsByType(QuadriAlignment alignment, QuadriDesignCurveSegmentType segmentType, TrimBIMLineRenderHandler lineStripRenderHandler)
        {
            AlignmentSegmentsCacheManager cacheManager = AlignmentSegmentsCacheManager.GetInstance();
            List<LineString3D> list = new List<LineString3D>();
            cacheManager.GetSegmentsByType(list, alignment, segmentType);
            for (int i = 0; i < list.Count; i++)
            {
                LineString3D points = list[i];
                lineStripRenderHandler.beginDrawPrimitive(DrawPrimitiveType.LineStrip);
                for (int j = 0; j < points.Count; j++)
                {
                    lineStripRenderHandler.vertex3D(points[j].X, points[j].Y, points[j].Z);
                }
                lineStripRenderHandler.endDrawPrimitive();
            }
        }
        /// <summary>
        /// Ends rendering.
        /// </summary>
        public override void EndRendering()
        {
            m_LineRenderHandler.EndRendering();
            m_ArcRenderHandler.EndRendering();
            m_ClothoidRenderHandler.EndRendering();
        }

        /// <summary>
        /// Only SegmentColorAttributes entries take effect, and text and polyline entries are
        /// skipped. Each colour entry overwrites the one before it, so the last one wins, and its
        /// single line weight goes to all three handlers.
        /// </summary>
        private void SetupSegmentColorDrawingAttributes()
        {
            SegmentSymbolsAttributes segSymbolSet = m_attributes.SymbolSet;

            for (int i = 0; i < segSymbolSet.Count(); ++i)
            {
                DrawingAttributesBase drawAttrsBase = segSymbolSet.GetItem(i);
                Type _dynamicType = drawAttrsBase.GetType();

                // The checks compare exact runtime types, so subclasses of these attribute types
                // pass through without effect.
                if (typeof(SegmentParamTextAttributes) == _dynamicType)
                {
                    continue;
                }

                if (typeof(SegmentColorAttributes) == _dynamicType)
                {
                    SegmentColorAttributes colorAttr = drawAttrsBase as SegmentColorAttributes;
                    m_LineRenderHandler.DrawAttrs.Color = colorAttr.LineColor;
                    m_ArcRenderHandler.DrawAttrs.Color = colorAttr.ArcColor;
                    m_ClothoidRenderHandler.DrawAttrs.Color = colorAttr.ClothoidColor;
                    m_LineRenderHandler.DrawAttrs.LineWeight = colorAttr.LineWeight;
                    m_ArcRenderHandler.DrawAttrs.LineWeight = colorAttr.LineWeight;
                    m_ClothoidRenderHandler.DrawAttrs.LineWeight = colorAttr.LineWeight;
                    continue;
                }

                if (typeof(SegmentPolylineAttributes) == _dynamicType)
                {
                    continue;
                }
            }
            return;
        }

        private AlignmentSegmentInfoDrawingAttrs m_attributes;
        private TrimBIMRenderTarget m_TrimBIM;
        private RenderArgs m_Args;
        private TraversalType m_TraversalType;

        private TrimBIMLineRenderHandler m_LineRenderHandler;
        private TrimBIMLineRenderHandler m_ArcRenderHandler;
        private TrimBIMLineRenderHandler m_ClothoidRenderHandler;

    }
}
