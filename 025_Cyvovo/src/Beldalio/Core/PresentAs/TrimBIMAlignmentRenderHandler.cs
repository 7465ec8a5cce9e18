/*
 * Builds one 3D TrimBIM alignment curve per object from its horizontal and vertical segment
 * callbacks. BeginRenderObject fixes a per-object origin at the bounding-box centre. The segment
 * callbacks append TrimBIM segment objects to per-object lists, shifting horizontal points by that
 * origin. BeginHorizontalCurve and BeginVerticalCurve must run before their segment calls, because
 * they create the lists that the segments are added to. EndRenderObject joins both curves into an
 * AlignmentCurve and adds it to the model as a geometry definition and an instance. It then clears
 * every per-object field, so the next object starts empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Tekla.Common.Geometry;
using Angle = Tekla.Common.Geometry.Angle;
using Brimeto.Technology.TrimBim;
using Brimeto.Technology.TrimBim.Alignment;
using Brimeto.Technology.TrimBim.Builder;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Beldalio.Core.PresentAs
{
	internal class TrimBIMAlignmentRenderHandler : AlignmentRenderHandlerBase
	{
		/// <summary>
		/// Target taken from BeginRendering; the layer, material, entity and geometry handles all
		/// come from its builders.
		/// </summary>
		private TrimBIMRenderTarget m_TrimBIM;
		/// <summary>
		/// Layer handle made once per rendering pass; each instance gets a layer derived from it
		/// and the item.
		/// </summary>
		private LayerHandle m_LayerHandle;
		/// <summary>
		/// Material made on the first object that emits geometry and shared by every later
		/// instance.
		/// </summary>
		private SurfaceMaterialHandle m_MaterialHandle;
		private IObjectItem m_Item;
		/// <summary>
		/// Per-object origin: bounding-box centre in X and Y with Z kept at 0, so elevations stay
		/// absolute.
		/// </summary>
		private Vector3 m_Origin;
		/// <summary>
		/// Horizontal segment list. The curve built in ensureHorizontalCurveInitialized receives
		/// this same list, so later additions still reach the curve object.
		/// </summary>
		private List<IHorizontalSegment> m_HorizontalSegments;
		private HorizontalCurve m_HorizontalCurve;
		/// <summary>
		/// Start measure of the first horizontal segment handled for the current object.
		/// </summary>
		private double m_StartMeasure;
		private List<IVerticalSegment> m_VerticalSegments;
		private VerticalCurve m_VerticalCurve;

		public TrimBIMAlignmentRenderHandler() : base()
		{
			this.Is2D = false;
		}

		/// <summary>
		/// Model is the value this class returns, so its own Drawing checks take the path that
		/// builds 3D geometry directly.
		/// </summary>
		public override AlignmentRenderHandlerBase.RenderModeType RenderMode
		{
			get { return AlignmentRenderHandlerBase.RenderModeType.Model; }
		}

		public override void BeginRendering(IRenderTarget renderTarget)
		{
			// Cast with 'as': a target of any other type leaves this null, and the next call on it
			// then throws.
			m_TrimBIM = renderTarget as TrimBIMRenderTarget;

			if (RenderMode == RenderModeType.Drawing)
			{
				base.BeginRendering(renderTarget);
				return;
			}

			m_LayerHandle = m_TrimBIM.CreateLayerHandle(this);
		}

		/// <summary>
		/// These initializers create the base-class line and text handlers only in Drawing mode; in
		/// Model mode those fields stay unassigned.
		/// </summary>
		protected override void initializeClothoidRenderHandler()
		{
			if (this.RenderMode == RenderModeType.Drawing)
			{
				m_ClothoidRenderHandler = new TrimBIMLineRenderHandler();
			}
		}

		protected override void initializeClothoidTextRenderHandler()
		{
			if (this.RenderMode == RenderModeType.Drawing)
			{
				m_ClothoidTextRenderHandler = new TrimBIMTextRenderHandler();
			}
		}

		protected override void initializeLineSegmentRenderHandler()
		{
			if (this.RenderMode == RenderModeType.Drawing)
			{
				m_LineSegmentRenderHandler = new TrimBIMLineRenderHandler();
			}
		}

		protected override void initializeLineSegmentTextRenderHandler()
		{
			if (this.RenderMode == RenderModeType.Drawing)
			{
				m_LineSegmentTextRenderHandler = new TrimBIMTextRenderHandler();
			}
		}

		protected override void initializeArcRenderHandler()
		{
			if (this.RenderMode == RenderModeType.Drawing)
			{
				m_ArcRenderHandler = new TrimBIMLineRenderHandler();
			}
		}

		protected override void initializeArcTextRenderHandler()
		{
			if (this.RenderMode == RenderModeType.Drawing)
			{
				m_ArcTextRenderHandler = new TrimBIMTextRenderHandler();
			}
		}

		protected override void initializeChainageLinesRenderHandler()
		{
			if (this.RenderMode == RenderModeType.Drawing)
			{
				m_ChainageLinesRenderHandler = new TrimBIMLineRenderHandler();
			}
		}

		protected override void initializeTextRenderHandler()
		{
			if (this.RenderMode == RenderModeType.Drawing)
			{
				m_TextRenderHandler = new TrimBIMTextRenderHandler();
			}
		}

		public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
		{
			if (this.RenderMode == RenderModeType.Drawing)
			{
				return base.BeginRenderObject(objectItem, args, traversalType);
			}

			// Kept so EndRenderObject can look up the entity handle for the same item.
			m_Item = objectItem;

			// The origin is subtracted from every horizontal point and added back through the
			// instance placement, so the segment geometry is stored near zero.
			var orig = objectItem.BoundingBox.Center;
			this.m_Origin.X = orig.X;
			this.m_Origin.Y = orig.Y;
			this.m_Origin.Z = 0;

			return true;
		}

		/// <summary>
		/// On the first call for an object, creates the curve and records that start measure. Every
		/// call then makes the caller's value relative to it: a first measure of 1200 makes a later
		/// 1350 into 150. The null check only works because EndRenderObject resets the curve.
		/// </summary>
		private void ensureHorizontalCurveInitialized(ref double startMeasure)
		{
			if (m_HorizontalCurve == null)
			{
				m_HorizontalCurve = new HorizontalCurve(startMeasure, m_HorizontalSegments);
				m_StartMeasure = startMeasure;
			}

			startMeasure -= m_StartMeasure;
		}

		private Point2D circleCenterBy2PointsAndRadius(Point2D p1, Point2D p2, double radius)
		{
			double x1 = p1.X;
			double x2 = p2.X;
			double y1 = p1.Y;
			double y2 = p2.Y;

			double r2 = radius * radius;
			double dist = System.Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));

			double x = (x1 + x2) / 2 + System.Math.Sqrt(r2 - dist / 2 * (dist / 2)) * ((y1 - y2) / dist);
			double y = (y1 + y2) / 2 + System.Math.Sqrt(r2 - dist / 2 * (dist / 2)) * ((x2 - x1) / dist);

			return new Point2D(x, y);
		}

		/// <summary>
		/// Fresh list per horizontal curve. The start and end points are not used here.
		/// </summary>
		public override void BeginHorizontalCurve(Point2D start, Point2D end)
		{
			m_HorizontalSegments = new List<IHorizontalSegment>();
		}

		public override void HorizontalArcSegment(int sequenceNumber, Point2D start, Point2D end, double startMeasure, double endMeasure, double length, int date, bool isTangentialToNextSegment, double bearingAngle, double radius, bool isCCW)
		{
			ensureHorizontalCurveInitialized(ref startMeasure);

			// Only X and Y are shifted; the bearing and length are unchanged by a translation.
			var startPoint = new Vector2(start.X - m_Origin.X, start.Y - m_Origin.Y);
			// The sequence number, as a string, is passed for both of the first two segment
			// constructor arguments.
			var prop = "{0}".InvariantFormat(sequenceNumber);

			// The radius sign is dropped; the turn direction is carried by isCCW alone.
			m_HorizontalSegments.Add(new HorizontalCircularArcSegment(prop, prop, startPoint,
				Angle.FromRadians(bearingAngle), length, System.Math.Abs(radius), isCCW));
		}

		public override void HorizontalCircleSegment(int sequenceNumber, Point2D start, Point2D end, double startMeasure, double endMeasure, double length, int date, bool isTangentialToNextSegment, double radius, bool isCCW)
		{

		}

		public override void HorizontalLineSegment(int sequenceNumber, Point2D start, Point2D end, double startMeasure, double endMeasure, double length, int date, bool isTangentialToNextSegment, double bearingAngle)
		{
			ensureHorizontalCurveInitialized(ref startMeasure);

			var startPoint = new Vector2(start.X - m_Origin.X, start.Y - m_Origin.Y);
			var prop = "{0}".InvariantFormat(sequenceNumber);

			m_HorizontalSegments.Add(new HorizontalLineSegment(prop, prop, startPoint, Angle.FromRadians(bearingAngle), length));
		}

		public override void HorizontalClothoidSegment(int sequenceNumber, Point2D start, Point2D end, double startMeasure, double endMeasure, double length, int date, double bearingAngle, bool isTangentialToNextSegment, double radiusAtStartPoint, bool isStartCCW, double radiusAtEndPoint, bool isEndCCW)
		{
			ensureHorizontalCurveInitialized(ref startMeasure);

			var startPoint = new Vector2(start.X - m_Origin.X, start.Y - m_Origin.Y);
			var prop = "{0}".InvariantFormat(sequenceNumber);

			// Both end radii are made positive, with the directions taken from the two CCW flags;
			// the segment is always built as the asymmetric transition type.
			m_HorizontalSegments.Add(new HorizontalTransitionArcSegment(prop, prop, startPoint, Angle.FromRadians(bearingAngle),
				length, System.Math.Abs(radiusAtStartPoint),System.Math.Abs(radiusAtEndPoint), isStartCCW, isEndCCW, HorizontalTransitionCurveType.AsymTransitionCurve));
		}

		public override void HorizontalDerivedSegment(int sequenceNumber, Point2D start, Point2D end, double startMeasure, double endMeasure, double length, int date, bool isTangentialToNextSegment, double offset, bool isOffsetInput)
		{
			ensureHorizontalCurveInitialized(ref startMeasure);
		}

		public override void EndHorizontalCurve()
		{
			// Rebuilds the curve from the recorded start measure and the now-complete segment
			// list, replacing the one made on the first segment.
			m_HorizontalCurve = new HorizontalCurve(m_StartMeasure, m_HorizontalSegments);
		}

		public override void BeginVerticalCurve(double startElevation)
		{
			m_VerticalSegments = new List<IVerticalSegment>();
		}

		public override void VerticalArcSegment(int sequenceNumber, double startMeasure, double endMeasure, double startElevation, double endElevation, double length, double bearingAngle, double radius, bool isConvex)
		{
			var prop = "{0}".InvariantFormat(sequenceNumber);
			// Vertical segments use the raw measures and elevations, without the origin shift
			// applied to horizontal points.
			m_VerticalSegments.Add(new VerticalCircularArcSegment(prop, prop, startMeasure, length, startElevation, bearingAngle, System.Math.Abs(radius), isConvex));
		}

		public override void VerticalCircleSegment(int sequenceNumber, double startMeasure, double endMeasure, double startElevation, double endElevation, double length, double radius, bool isConvex)
		{
			// The slope is taken as the chord angle from start to end elevation over the length:
			// start 10, end 12, length 100 gives atan2(2, 100) ≈ 0.019997 rad.
			var bearingAngle = System.Math.Atan2(endElevation - startElevation, length);
			var prop = "{0}".InvariantFormat(sequenceNumber);

			m_VerticalSegments.Add(new VerticalCircularArcSegment(prop, prop, startMeasure, length, startElevation, bearingAngle, System.Math.Abs(radius), isConvex));
		}

		public override void VerticalLineSegment(int sequenceNumber, double startMeasure, double endMeasure, double startElevation,
			double endElevation, double length, double bearingAngle)
		{
			var prop = "{0}".InvariantFormat(sequenceNumber);
			m_VerticalSegments.Add(new VerticalLineSegment(prop, prop, startMeasure, length, startElevation, bearingAngle));
		}

		public override void VerticalClothoidSegment(int sequenceNumber, double startMeasure, double endMeasure, double startElevation,
			double endElevation, double length, int date, double bearingAngle, bool isTangentialToNextSegment, double radiusAtStartPoint, bool isStartConvex, double radiusAtEndPoint, bool isEndConvex)
		{

		}

		public override void VerticalDerivedSegment(int sequenceNumber, double startMeasure, double endMeasure, double startElevation,
			double endElevation, double length, double offset, bool isOffsetInput)
		{
			base.VerticalDerivedSegment(sequenceNumber, startMeasure, endMeasure, startElevation, endElevation, length, offset, isOffsetInput);
		}

		public override void VerticalParabolicArcSegment(int sequenceNumber, double startMeasure, double endMeasure, double startElevation, double endElevation, double length, double bearingAgnle, double parabolaConstant, bool isConvex)
		{
			var prop = "{0}".InvariantFormat(sequenceNumber);
			m_VerticalSegments.Add(new VerticalParabolicArcSegment(prop, prop, startMeasure, length, startElevation, bearingAgnle, parabolaConstant, isConvex));
		}

		public override void EndVerticalCurve()
		{
			// Built only from the segment list; unlike the horizontal curve, no start measure is
			// passed.
			m_VerticalCurve = new VerticalCurve(m_VerticalSegments);
		}

		public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
		{
			if (this.RenderMode == RenderModeType.Drawing)
			{
				base.EndRenderObject(item, traversalType);
				return;
			}

			// Geometry is emitted only when both a horizontal and a vertical curve were completed
			// for this object.
			if (m_HorizontalCurve != null && m_VerticalCurve != null)
			{
				if (m_MaterialHandle == null)
				{
					// Black, double-sided, hidden line style, with metallic and roughness values
					// from the render target.
					var m = new SurfaceMaterial(Color.Black, uint.MaxValue, Sidedness.DoubleSided, LineStyle.Hidden,
						TrimBIMRenderTarget.MetallicValue, TrimBIMRenderTarget.RoughnessValue);
					m_MaterialHandle = m_TrimBIM.ModelBuilder.GeometryBuilder.SurfaceMaterialBuilder.Add(m);
				}

				// The item's ToString result becomes the curve's name.
				var curve = new AlignmentCurve(item.ToString(), m_HorizontalCurve, m_VerticalCurve);
				var entityHandle = m_TrimBIM.GetEntityHandle(m_Item);
				var gdHandle = m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryDefinitionBuilder.Add(curve);

				// Identity axes with a translation of the object's origin less the target's global
				// placement for the item, which puts the origin-relative segments back in place.
				var placement = new Tekla.Common.Geometry.AffineTransform3(UnitVector3.UnitX, UnitVector3.UnitY, UnitVector3.UnitZ, m_Origin - m_TrimBIM.ComputeGlobalPlacement(item));
				m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryInstanceBuilder.Add(entityHandle, placement,
					gdHandle, m_MaterialHandle, m_TrimBIM.CreateLayerHandle(m_LayerHandle, item));
			}

			// The reset is required for the next object: it forces
			// ensureHorizontalCurveInitialized to record a new start measure and stops stale
			// curves being emitted.
			m_VerticalSegments = null;
			m_VerticalCurve = null;
			m_HorizontalCurve = null;
			m_HorizontalSegments = null;
		}

		public override string Description
		{
			get { return "TrimBIM Alignment render handler"; }
		}
	}
}
