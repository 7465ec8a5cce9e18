/*
 * Renders a borehole as coloured 3D line segments in a TrimBIM target, creating one short-lived
 * line handler per segment. The Begin calls capture the target and the current object's context,
 * which drawLineWithColors then replays for each segment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Beldalio.Core.PresentAs
{
	internal class TrimBIMBoreholeRenderHandler : BoreholeRenderHandlerBase
	{
		private IObjectItem m_ObjectItem;
		private RenderArgs m_Args;
		private TraversalType m_TraversalType;
		private IRenderTarget m_RenderTarget;
		private double m_LineWeight;

		public override string Description
		{
			get { return "TrimBIM Borehole render handler"; }
		}

		public override void BeginRendering(IRenderTarget renderTarget)
		{
			m_RenderTarget = renderTarget;
			// Read by reflection: the drawing attributes must expose a property named LineWeight
			// holding a double, otherwise this throws.
			m_LineWeight = (double)this.DrawingAttributes.GetType().GetProperty("LineWeight").GetValue(this.DrawingAttributes);
		}

		public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
		{
			m_ObjectItem = objectItem;
			m_Args = args;
			m_TraversalType = traversalType;

			return true;
		}

		public override void EndRendering()
		{
		}

		public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType)
		{
		}

		protected override void drawLineWithColors(List<Point3D> boreholeLinePoints, List<Color> boreholeLineColors)
		{
			// Fewer than two points draws nothing. Segment i joins point i-1 to point i and takes
			// colour i, clamped to the last colour: four points with two colours uses colour 1 for
			// all three segments. An empty colour list throws.
			for (int i = 1; i < boreholeLinePoints.Count; i++)
			{
				var bh = new TrimBIMLineRenderHandler();
				bh.DrawAttrs.LineWeight = m_LineWeight;
				bh.DrawAttrs.Color = boreholeLineColors[System.Math.Min(i, boreholeLineColors.Count - 1)];
				// Each segment runs a full begin/end cycle on its own handler.
				bh.BeginRendering(m_RenderTarget);
				if (bh.BeginRenderObject(m_ObjectItem, m_Args, m_TraversalType))
				{
					bh.beginDrawPrimitive(DrawPrimitiveType.eLines);
					var p1 = boreholeLinePoints[i - 1];
					bh.vertex3D(p1.X, p1.Y, p1.Z);
					var p2 = boreholeLinePoints[i];
					bh.vertex3D(p2.X, p2.Y, p2.Z);
					bh.endDrawPrimitive();
				}
				bh.EndRenderObject(m_ObjectItem, m_TraversalType);
				bh.EndRendering();
			}
		}
	}
}
