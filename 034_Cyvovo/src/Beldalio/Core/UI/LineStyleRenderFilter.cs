/*
 * Turns line primitives that arrive through the draw calls into LineString3D objects and hands
 * each one to Module1.fib, together with NextBasic and the owning handler's DrawAttrs. LINES and
 * LINES_INDEXED are drawn pair by pair as vertices or indices arrive; strips are drawn whole at
 * endDrawPrimitive.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.Math;

namespace Cyvovo.Beldalio.Core.UI
{
	internal class LineStyleRenderFilter : RenderFilter
	{
		private DrawPrimitiveType m_PrimitiveType;
		private List<Point3D> m_Points;
		private List<uint> m_Indices;
		private LineStyleRenderHandlerBase m_RH;

		public LineStyleRenderFilter(LineStyleRenderHandlerBase rh) : base()
		{
			m_RH = rh;
			m_Points = null;
			m_Indices = null;
		}

		public override void Process(IObjectItem objectItem, RenderArgs args)
		{
			throw new InvalidOperationException("This filter cannot be used directly. Please attach it to              " +
				"another one that provides the polygon DrawPrimitive to it              " + 
				"(e.g. QuadriToDrawPrimitiveFilter). Or, implement the data              " + 
				"filling in your subclass.");
		}

		#region QuadriDraw API

		public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
		{
			m_PrimitiveType = primitiveType;

			// A new primitive starts with an empty point list and no indices.
			m_Points = new List<Point3D>();
			m_Indices = null;			
        }

		public override void vertex2D(double x, double y)
		{
			// 2D vertices get a fixed z value before taking the 3D path.
			vertex3D(x, y, -999999);
		}

		public override void vertex3D(double x, double y, double z)
		{
			if (null == m_Points)
			{
				m_Points = new List<Point3D>();
			}

			Point3D pt = new Point3D(x, y, z);
			m_Points.Add(pt);

			// After a LINES pair is drawn the list is cleared, so the next vertex starts a new
			// pair: vertices A, B, C, D give segments AB and CD.
			if (m_PrimitiveType == DrawPrimitiveType.LINES)
			{
				List<Point3D> points = m_Points;
				if (null != points && 2 == points.Count)
				{
					drawByPoints();
				}
			}
		}

		public override void vertex3DWithUndefinedZ(double x, double y, double z)
		{
			vertex3D(x, y, z);
		}

		/// <summary>
		/// 4D vertices are ignored.
		/// </summary>
		public override void vertex4D(double x, double y, double z, double w)
		{
		}

		public override void index(uint index)
		{
			if (null == m_Indices)
			{
				m_Indices = new List<uint>();
			}

			m_Indices.Add(index);

			// Only the indices are cleared after a pair, so later pairs still refer to the same
			// points: points P0 to P2 with indices 0, 1, 1, 2 give P0P1 and P1P2.
			if (m_PrimitiveType == DrawPrimitiveType.LINES_INDEXED)
			{
				List<uint> indices = m_Indices;
				if (null != indices && 2 == indices.Count)
				{
					drawByIndexdPoints();
				}
			}
		}	

		public override void endDrawPrimitive()
		{
			// Other primitive types are collected but not drawn by this filter.
			switch (m_PrimitiveType)
			{
			case DrawPrimitiveType.LINES_INDEXED:
			case DrawPrimitiveType.LINE_STRIP_INDEXED:
				drawByIndexdPoints();
				break;

			case DrawPrimitiveType.LINES:
			case DrawPrimitiveType.LINE_STRIP:
				drawByPoints();
				break;
			}
		}

		#endregion


		private void drawByPoints()
		{
			if (null == m_Points)
			{
				return;
			}

			LineString3D line = new LineString3D();
			foreach (Point3D pt in m_Points)
			{
				line.Add(pt);
			}

			Module1.fib(NextBasic, line, m_RH.DrawAttrs);
			m_Points = null;
        	m_Indices = null;
        }

		private void drawByIndexdPoints()
		{
			if (null == m_Indices || null == m_Points)
			{
				return;
			}

			LineString3D line = new LineString3D();
			foreach (uint i in m_Indices)
			{
				// An index beyond the point list throws ArgumentOutOfRangeException.
				Point3D pt = m_Points[(int)i];
				line.Add(pt);
			}

			Module1.fib(NextBasic, line, m_RH.DrawAttrs);
        	m_Indices = null;
        }

		private void reset()
		{
			m_Points = null;
        	m_Indices = null;
        }
	}
}
