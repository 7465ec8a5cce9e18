/*
 * Draws alignments by forwarding each rendering call to up to eight sub-handlers: clothoid, arc
 * and line-segment line and text handlers, a chainage line handler and a general text handler.
 * Each sub-handler is created on first access through an abstract initialize method, and its color
 * is copied again from the shared AlignmentDrawingAttrs on every access. allRenderHandlers
 * collects the non-null sub-handlers, so the Begin and End calls reach each distinct instance
 * once. AlignmentRenderFilter, installed by the constructor, reads a feature's design curve and
 * calls the virtual StartAlignment, horizontal, vertical and EndAlignment hooks in that order.
 * Here those hooks do nothing; concrete handlers override them.
 */
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.UI;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Composite handler. It does no drawing in its own rendering overrides, and the overridable
    /// geometry hooks are the only place where a subclass receives alignment data.
    /// </summary>
    public abstract class AlignmentRenderHandlerBase : RenderHandlerBase, IDrawPrimitive
    {
        public abstract RenderModeType RenderMode { get; }
        public enum RenderModeType
        {
            Parametric = 0,
            Graphics = 1
        };
        /// <summary>
        /// Base-typed view of the same object as m_AlignmentAttributes. Both setters and the
        /// DrawAttrs getter keep the two fields pointing at one instance.
        /// </summary>
        protected DrawingAttrsBase m_DrawAttrs = null;

        protected AlignmentDrawingAttrs m_AlignmentAttributes;

        /// <summary>
        /// The initializer sets this to false, but the constructor then sets it to true, so a new
        /// handler reports Is2D as true until it is changed.
        /// </summary>
        private bool is2D = false;

        // sub render handlers.
        protected LineRenderHandlerBase m_ClothoidRenderHandler = null;
        protected TextRenderHandlerBase m_ClothoidTextRenderHandler = null;

        protected LineRenderHandlerBase m_ArcRenderHandler = null;
        protected TextRenderHandlerBase m_ArcTextRenderHandler = null;

        protected LineRenderHandlerBase m_LineSegmentRenderHandler = null;
        protected TextRenderHandlerBase m_LineSegmentTextRenderHandler = null;

        protected LineRenderHandlerBase m_ChainageLinesRenderHandler = null;
        protected TextRenderHandlerBase m_TextRenderHandler = null;

        protected DrawPrimitiveType m_PrimitiveType;

        /// <summary>
        /// The filter gets a back-reference to this handler and later calls its hooks.
        /// </summary>
        public AlignmentRenderHandlerBase()
                : base()
        {
            // If setFilter throws, isSucceeded stays false and the finally block disposes the base
            // part before the exception propagates.
            var isSucceeded = false;
            try
            {
                setFilter(new AlignmentRenderFilter(this));
                this.is2D = true;
                isSucceeded = true;
            }
            finally
            {
                if (!isSucceeded)
                    base.Dispose(true);
            }
        }

        #region abstract helper methods

        /// <summary>
        /// Each initializer is expected to assign its matching m_ field. The accessors only check
        /// that field afterwards and return whatever it holds, which may still be null.
        /// </summary>
        protected abstract void initializeClothoidRenderHandler();
        protected abstract void initializeClothoidTextRenderHandler();
        protected abstract void initializeLineSegmentRenderHandler();
        protected abstract void initializeLineSegmentTextRenderHandler();
        protected abstract void initializeArcRenderHandler();
        protected abstract void initializeArcTextRenderHandler();
        protected abstract void initializeChainageLinesRenderHandler();
        protected abstract void initializeTextRenderHandler();

        #endregion

        #region RenderHandlerBase

        /// <summary>
        /// The getter goes through DrawAttrs, so it never returns null. The setter uses a type
        /// test, so a value that is not AlignmentDrawingAttrs clears both fields, and the next read
        /// creates a fresh default AlignmentDrawingAttrs.
        /// </summary>
        public override DrawingAttributes DrawingAttributes
        {
            get
            {
                return DrawAttrs;
            }
            set
            {
                var attrs = value as AlignmentDrawingAttrs;
                m_AlignmentAttributes = attrs;
                m_DrawAttrs = attrs;
                // nothing more to do
                // the render handlers shall use the same attribute reference as the current handler.
            }
        }

        /// <summary>
        /// Passes m_DrawAttrs itself, not DrawAttrs, so the filter sees null if no attributes have
        /// been set or read yet.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanRender(IObjectItem objectItem)
        {
            // FindAndSetDesignCurveAttribute is only reached for items that pass the filter. A
            // non-QuadriFeatureItem becomes null through the as cast, and that method returns at
            // once for null.
            if (global::Module1.PassesRenderFilter(objectItem, m_DrawAttrs))
            {
                // If we can't render there's no reason to update the design curve attribute.
                FindAndSetDesignCurveAttribute(objectItem as QuadriFeatureItem);
                return true;
            }
            return false;
        }

        public override string Name
        {
            get
            {
                return "Alignment";
            }
        }


        /// <summary>
        /// Get or Set the drawing attrs used by this handler.
        /// Sets the sub render handlers to use the same instance.
        /// </summary>
        public AlignmentDrawingAttrs DrawAttrs
        {
            // Lazily creates a default attribute set, then also stores it in m_DrawAttrs so that
            // code reading the base-typed field sees the same instance.
            get
            {
                if (null == m_AlignmentAttributes)
                {
                    m_AlignmentAttributes = new AlignmentDrawingAttrs();
                }
                var retAttrs = m_AlignmentAttributes;
                this.m_DrawAttrs = retAttrs;
                return retAttrs;
            }
            set
            {
                // Null is accepted here; the next get then replaces it with a new default
                // instance.
                m_AlignmentAttributes = value;
                // save this base class reference also for the parent class
                m_DrawAttrs = value;
            }
        }

        /// <summary>
        /// Each pass calls allRenderHandlers again, which reruns the accessors. Sub-handlers that
        /// are still missing get initialized, and colors changed in DrawAttrs since the last pass
        /// are applied before BeginRendering reaches them.
        /// </summary>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            foreach (var renderHandler in allRenderHandlers())
            {
                renderHandler.BeginRendering(renderTarget);
            }
        }


        /// <summary>
        /// Begin handling of supplied objectItem in all sub render handlers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginRenderObject(IObjectItem objectItem, Cyvovo.Core.UI.ObjectRenderSystem.RenderArgs args, TraversalType traversalType)
        {
            // The non-short-circuit |= makes every sub-handler see the object even after one has
            // accepted it. The result is true if any one accepts: for example, if clothoid returns
            // false and text returns true, the result is true.
            bool isHandled = false;
            foreach (var handler in allRenderHandlers())
                isHandled |= handler.BeginRenderObject(objectItem, args, traversalType);

            return isHandled;
        }


        /// <summary>
        /// End handling of supplied objectItem
        /// </summary>
        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            // Ends the object on every sub-handler, including those whose BeginRenderObject
            // returned false.
            foreach (var handler in allRenderHandlers())
                handler.EndRenderObject(item, traversalType);
        }

        public override void EndRendering()
        {
            foreach (var renderHandler in allRenderHandlers())
                renderHandler.EndRendering();
        }

        #endregion

        #region accessors


        /// <summary>
        /// Every read copies ClothoidColor onto the sub-handler, so a color set directly on the
        /// sub-handler's attributes is overwritten at the next access. If the initializer leaves
        /// the field null, this returns null and the initializer runs again on the next read.
        /// </summary>
        public LineRenderHandlerBase ClothoidLineRenderHandler
        {
            get
            {
                if (null == m_ClothoidRenderHandler)
                {
                    initializeClothoidRenderHandler();
                }
                // initialize the color
                if (null != m_ClothoidRenderHandler)
                {
                    var color = DrawAttrs.ClothoidColor;
                    m_ClothoidRenderHandler.DrawAttrs.Color = color;
                }

                return m_ClothoidRenderHandler;
            }
        }

        /// <summary>
        /// Same lazy pattern; the clothoid text uses the same ClothoidColor as the clothoid line.
        /// </summary>
        public TextRenderHandlerBase ClothoidTextRenderHandler
        {
            get
            {
                if (null == m_ClothoidTextRenderHandler)
                {
                    initializeClothoidTextRenderHandler();
                }
                // initialize the color
                if (null != m_ClothoidTextRenderHandler)
                {
                    var color = DrawAttrs.ClothoidColor;
                    m_ClothoidTextRenderHandler.DrawAttrs.Color = color;
                }

                return m_ClothoidTextRenderHandler;
            }
        }

        /// <summary>
        /// Same lazy pattern; takes ArcColor.
        /// </summary>
        public LineRenderHandlerBase ArcLineRenderHandler
        {
            get
            {
                if (null == m_ArcRenderHandler)
                {
                    initializeArcRenderHandler();
                }
                // initialize the color
                if (null != m_ArcRenderHandler)
                {
                    var color = this.DrawAttrs.ArcColor;
                    m_ArcRenderHandler.DrawAttrs.Color = color;
                }

                return m_ArcRenderHandler;
            }
        }

        /// <summary>
        /// Same lazy pattern; arc text shares ArcColor with the arc line.
        /// </summary>
        public TextRenderHandlerBase ArcTextRenderHandler
        {
            get
            {
                if (null == m_ArcTextRenderHandler)
                {
                    initializeArcTextRenderHandler();
                }
                // initialize the color
                if (null != m_ArcTextRenderHandler)
                {
                    var color = this.DrawAttrs.ArcColor;
                    m_ArcTextRenderHandler.DrawAttrs.Color = color;
                }

                return m_ArcTextRenderHandler;
            }
        }

        /// <summary>
        /// Same lazy pattern; takes LineSegmentColor.
        /// </summary>
        public LineRenderHandlerBase LineSegmentLineRenderHandler
        {
            get
            {
                if (null == m_LineSegmentRenderHandler)
                {
                    initializeLineSegmentRenderHandler();
                }
                // initialize the color
                if (null != m_LineSegmentRenderHandler)
                {
                    var color = DrawAttrs.LineSegmentColor;
                    m_LineSegmentRenderHandler.DrawAttrs.Color = color;
                }

                return m_LineSegmentRenderHandler;
            }
        }


        /// <summary>
        /// Same lazy pattern; line-segment text shares LineSegmentColor.
        /// </summary>
        public TextRenderHandlerBase LineSegmentTextRenderHandler
        {
            get
            {
                if (null == m_LineSegmentTextRenderHandler)
                {
                    initializeLineSegmentTextRenderHandler();
                }
                // initialize the color
                if (null != m_LineSegmentTextRenderHandler)
                {
                    var color = DrawAttrs.LineSegmentColor;
                    m_LineSegmentTextRenderHandler.DrawAttrs.Color = color;
                }

                return m_LineSegmentTextRenderHandler;
            }
        }

        /// <summary>
        /// Same lazy pattern, but chainage lines take the general DrawAttrs.Color instead of a
        /// segment-specific color.
        /// </summary>
        public LineRenderHandlerBase ChainageLineRenderHandler
        {
            get
            {
                if (null == m_ChainageLinesRenderHandler)
                {
                    initializeChainageLinesRenderHandler();
                }
                // initialize the color
                if (null != m_ChainageLinesRenderHandler)
                {
                    m_ChainageLinesRenderHandler.DrawAttrs.Color = DrawAttrs.Color;
                }

                return m_ChainageLinesRenderHandler;
            }
        }


        /// <summary>
        /// Same lazy pattern; general text also takes DrawAttrs.Color.
        /// </summary>
        public TextRenderHandlerBase TextRenderHandler
        {
            get
            {
                if (null == m_TextRenderHandler)
                {
                    initializeTextRenderHandler();
                }
                if (null != m_TextRenderHandler)
                {
                    var color = DrawAttrs.Color;
                    m_TextRenderHandler.DrawAttrs.Color = color;
                }

                return m_TextRenderHandler;
            }
        }

        public bool Is2D
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return is2D;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                is2D = value;
            }
        }

        #endregion

        #region Alignment drawing methods

        /// <summary>
        /// The default false makes AlignmentRenderFilter.Process return before any segment hook or
        /// EndAlignment, so an override must return true to receive geometry. geometricLength is
        /// the design curve's 2D length.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool StartAlignment(double geometricLength)
        {
            return false;
        }

        /// <summary>
        /// AlignmentRenderFilter passes the start and end points of the first horizontal segment,
        /// not of the whole curve.
        /// </summary>
        public virtual void BeginHorizontalCurve(Point2D start, Point2D end)
        { }
        /// <summary>
        /// AlignmentRenderFilter never calls the arc, circle, clothoid, derived or parabolic hooks;
        /// it calls only HorizontalLineSegment and VerticalLineSegment.
        /// </summary>
        public virtual void HorizontalArcSegment(int sequenceNumber,
                                                         Point2D start,
                                                         Point2D end,
                                                         double startMeasure,
                                                         double endMeasure,
                                                         double length,
                                                         int date,
                                                         [MarshalAs(UnmanagedType.U1)] bool isTangentialToNextSegment,
                                                         double bearingAngle,
                                                         double radius,
                                                         [MarshalAs(UnmanagedType.U1)] bool isCCW)
        { }
        public virtual void HorizontalCircleSegment(int sequenceNumber,
                                                            Point2D start,
                                                            Point2D end,
                                                            double startMeasure,
                                                            double endMeasure,
                                                            double length,
                                                            int date,
                                                            [MarshalAs(UnmanagedType.U1)] bool isTangentialToNextSegment,
                                                            double radius,
                                                            [MarshalAs(UnmanagedType.U1)] bool isCCW)
        { }
        /// <summary>
        /// Called by AlignmentRenderFilter once per horizontal segment, with a date of 0 and the
        /// bearing in radians.
        /// </summary>
        public virtual void HorizontalLineSegment(int sequenceNumber,
                                                          Point2D start,
                                                          Point2D end,
                                                          double startMeasure,
                                                          double endMeasure,
                                                          double length,
                                                          int date,
                                                          [MarshalAs(UnmanagedType.U1)] bool isTangentialToNextSegment,
                                                          double bearingAngle)
        { }
        public virtual void HorizontalClothoidSegment(int sequenceNumber,
                                                              Point2D start,
                                                              Point2D end,
                                                              double startMeasure,
                                                              double endMeasure,
                                                              double length,
                                                              int date,
                                                              double bearingAngle,
                                                              [MarshalAs(UnmanagedType.U1)] bool isTangentialToNextSegment,
                                                              double radiusAtStartPoint,
                                                              [MarshalAs(UnmanagedType.U1)] bool isStartCCW,
                                                              double radiusAtEndPoint,
                                                              [MarshalAs(UnmanagedType.U1)] bool isEndCCW)
        { }
        public virtual void HorizontalDerivedSegment(int sequenceNumber,
                                                             Point2D start,
                                                             Point2D end,
                                                             double startMeasure,
                                                             double endMeasure,
                                                             double length,
                                                             int date,
                                                             [MarshalAs(UnmanagedType.U1)] bool isTangentialToNextSegment,
                                                             double offset,
                                                             [MarshalAs(UnmanagedType.U1)] bool isOffsetInput)
        { }
        /// <summary>
        /// Called only when at least one horizontal segment was reported.
        /// </summary>
        public virtual void EndHorizontalCurve()
        { }

        /// <summary>
        /// Receives the elevation at the start of the first vertical segment.
        /// </summary>
        public virtual void BeginVerticalCurve(double startElevation)
        { }
        public virtual void VerticalArcSegment(int sequenceNumber,
                                                       double startMeasure,
                                                       double endMeasure,
                                                       double startElevation,
                                                       double endElevation,
                                                       double length,
                                                       double bearingAngle,
                                                       double radius,
                                                       [MarshalAs(UnmanagedType.U1)] bool isCCW)
        { }
        public virtual void VerticalCircleSegment(int sequenceNumber,
                                                          double startMeasure,
                                                          double endMeasure,
                                                          double startElevation,
                                                          double endElevation,
                                                          double length,
                                                          double radius,
                                                          [MarshalAs(UnmanagedType.U1)] bool isCCW)
        { }
        /// <summary>
        /// Called by AlignmentRenderFilter once per vertical segment; bearingAngle is the slope
        /// angle in radians.
        /// </summary>
        public virtual void VerticalLineSegment(int sequenceNumber,
                                                        double startMeasure,
                                                        double endMeasure,
                                                        double startElevation,
                                                        double endElevation,
                                                        double length,
                                                        double bearingAngle)
        { }
        public virtual void VerticalClothoidSegment(int sequenceNumber,
                                                            double startMeasure,
                                                            double endMeasure,
                                                            double startElevation,
                                                            double endElevation,
                                                            double length,
                                                            int date,
                                                            double bearingAngle,
                                                            [MarshalAs(UnmanagedType.U1)] bool isTangentialToNextSegment,
                                                            double radiusAtStartPoint,
                                                            [MarshalAs(UnmanagedType.U1)] bool isStartCCW,
                                                            double radiusAtEndPoint,
                                                            [MarshalAs(UnmanagedType.U1)] bool isEndCCW)
        { }
        public virtual void VerticalDerivedSegment(int sequenceNumber,
                                                           double startMeasure,
                                                           double endMeasure,
                                                           double startElevation,
                                                           double endElevation,
                                                           double length,
                                                           double offset,
                                                           [MarshalAs(UnmanagedType.U1)] bool isOffsetInput)
        { }
        public virtual void VerticalParabolicArcSegment(int sequenceNumber,
                                                              double startMeasure,
                                                              double endMeasure,
                                                              double startElevation,
                                                              double endElevation,
                                                              double length,
                                                              double bearingAngle,
                                                              double parabolaConstant,
                                                              [MarshalAs(UnmanagedType.U1)] bool isCCW)
        { }
        /// <summary>
        /// Called only when at least one vertical segment was reported.
        /// </summary>
        public virtual void EndVerticalCurve()
        { }

        /// <summary>
        /// Called only when StartAlignment returned true and both segment loops completed.
        /// </summary>
        public virtual void EndAlignment()
        { }

        #endregion

        #region Protected help methods.

        protected void FindAndSetDesignCurveAttribute(QuadriFeatureItem featureItem)
        {
            // CanRender passes null here for any item that is not a QuadriFeatureItem.
            if (featureItem == null)
                return;

            string specifiedAttribute = null;
            var attributeSet = featureItem.SpatialAttributes;
            var count = attributeSet.Count;
            // Find the attribute with the title of the specified attribute
            var i = 0;
            if (specifiedAttribute!= null)
            {
                while (i < count)
                {
                    if (attributeSet.GetAttributeAt(i).GetName() == specifiedAttribute)
                    {
                        break;
                    }
                    i += 1;
                }
            }
            // if none could be found, use attribute at index 0
            if (i >= count && count > 0)
            {
                attributeSet.GetAttributeAt(0);
            }
        }

        /// <summary>
        /// Builds a new set on each call. Each accessor is read twice per entry, so the color copy,
        /// and an initializer that leaves its field null, can run twice. The HashSet keeps a
        /// handler shared between roles only once, so it is not begun or ended twice. Its
        /// enumeration order is not defined, so callers cannot rely on the listed order.
        /// </summary>
        protected HashSet<RenderHandlerBase> allRenderHandlers()
        {
            var handlers = new HashSet<RenderHandlerBase>();
            if (ClothoidLineRenderHandler != null)
            {
                handlers.Add(ClothoidLineRenderHandler);
            }
            if (ClothoidTextRenderHandler != null)
            {
                handlers.Add(ClothoidTextRenderHandler);
            }
            if (ArcLineRenderHandler != null)
            {
                handlers.Add(ArcLineRenderHandler);
            }
            if (ArcTextRenderHandler != null)
            {
                handlers.Add(ArcTextRenderHandler);
            }
            if (LineSegmentLineRenderHandler != null)
            {
                handlers.Add(LineSegmentLineRenderHandler);
            }
            if (LineSegmentTextRenderHandler != null)
            {
                handlers.Add(LineSegmentTextRenderHandler);
            }
            if (ChainageLineRenderHandler != null)
            {
                handlers.Add(ChainageLineRenderHandler);
            }
            if (TextRenderHandler != null)
            {
                handlers.Add(TextRenderHandler);
            }
            return handlers;
        }
        #endregion


        /// <summary>
        /// Passes the disposing flag through unchanged to the base class.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    } // end class AlignmentRenderHandlerBase

    /// <summary>
    /// Turns the traversal of one feature into the ordered hook calls of the owning
    /// AlignmentRenderHandlerBase.
    /// </summary>
    public class AlignmentRenderFilter : RenderFilter
    {
        private readonly AlignmentRenderHandlerBase _alignmentRH;

        public AlignmentRenderFilter(AlignmentRenderHandlerBase ownerRh)
        {
            _alignmentRH = ownerRh;
        }

        /// <summary>
        /// Walks the design curve of a feature's first 3D design curve attribute: its horizontal
        /// segments, then its profile, each segment handed to the owning handler in measure order.
        /// The engine keeps a design curve as straight segments, so each is drawn as a line segment.
        /// </summary>
        public override void Process(IObjectItem objectItem, RenderArgs args)
        {
            QuadriFeatureItem feature = objectItem as QuadriFeatureItem;
            QuadriDesignCurve designCurve = null;
            // Stops at the first attribute that is a QuadriDesignCurve3DAttribute with a non-null
            // DesignCurve. The ?. lets other attribute types yield null, so the search continues
            // past them.
            for (int i = 0; null != feature && null == designCurve && i < feature.SpatialAttributes.Count; i++)
                designCurve = (feature.SpatialAttributes.GetAttributeAt(i) as QuadriDesignCurve3DAttribute)?.DesignCurve;
            // This check runs before the try block, so when there is no curve or BeginRenderObject
            // refuses, EndRenderObject is not called.
            if (null == designCurve || !BeginRenderObject(objectItem, args, TraversalType.Alignment))
                return;
            try
            {
                // When the handler declines, the finally block still ends the render object, but
                // no segment hooks and no EndAlignment are called.
                if (!_alignmentRH.StartAlignment(designCurve.Get2DLength()))
                    return;
                QuadriDesignCurveSegmentSet segments = designCurve.HorizontalSegments;
                for (int i = 0; i < segments.Count; i++)
                {
                    // Only the first curve of each curve set and only its first and last points
                    // are used, so any intermediate vertices are ignored.
                    LineString2D line = segments.GetCurveSetAt(i).GetCurveAt(0).GetLineString2D();
                    Point2D start = line[0], end = line[line.Count - 1];
                    if (0 == i)
                        _alignmentRH.BeginHorizontalCurve(start, end);
                    double startMeasure = segments.GetStartMeasureAt(i), endMeasure = segments.GetEndMeasureAt(i);
                    // Length is the measure difference: measures 10 to 35 give 25. Every segment
                    // but the last is reported as tangential to the next. The bearing is the Atan2
                    // angle from the +X axis, for example start (0,0) and end (1,1) give π/4.
                    _alignmentRH.HorizontalLineSegment(i, start, end, startMeasure, endMeasure, endMeasure - startMeasure, 0,
                        i + 1 < segments.Count, System.Math.Atan2(end.Y - start.Y, end.X - start.X));
                }
                if (0 < segments.Count)
                    _alignmentRH.EndHorizontalCurve();
                // A profile point is a measure and a height.
                segments = designCurve.VerticalSegments;
                for (int i = 0; i < segments.Count; i++)
                {
                    LineString2D line = segments.GetCurveSetAt(i).GetCurveAt(0).GetLineString2D();
                    Point2D start = line[0], end = line[line.Count - 1];
                    if (0 == i)
                        _alignmentRH.BeginVerticalCurve(start.Y);
                    double startMeasure = segments.GetStartMeasureAt(i), endMeasure = segments.GetEndMeasureAt(i);
                    // The slope angle uses the measure difference as the run. For example,
                    // elevation 100 to 102 over measures 0 to 40 gives Atan2(2, 40), about 0.05
                    // rad.
                    _alignmentRH.VerticalLineSegment(i, startMeasure, endMeasure, start.Y, end.Y, endMeasure - startMeasure,
                        System.Math.Atan2(end.Y - start.Y, endMeasure - startMeasure));
                }
                if (0 < segments.Count)
                    _alignmentRH.EndVerticalCurve();
                _alignmentRH.EndAlignment();
            }
            finally
            {
                // Runs on both normal and early return once BeginRenderObject has succeeded, so
                // every accepted object is ended.
                EndRenderObject(objectItem, TraversalType.Alignment);
            }
        }
    }

} // End namespace
