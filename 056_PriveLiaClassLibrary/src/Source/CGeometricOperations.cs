/*
 * Static helpers that move, rotate, scale, mirror and measure point arrays and GraphicsPath
 * objects in place through System.Drawing matrices. Each path helper returns at once on a null or
 * empty path, and rotating and moving use the first path point as the anchor.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PriveLiaClassLibrary.Source
{
	public class CGeometricOperations
	{
		public CGeometricOperations()
		{
		}

		/// <summary>
		/// Shifts each point by the given offsets; because the array holds PointF structs indexed
		/// directly, the caller's array itself is changed.
		/// </summary>
		public static void MovePoint(PointF[] points, float toXVal, float toYVal)
		{
			for (int index = 0; index < points.Length; ++index)
			{
				points[index].X += toXVal;
				points[index].Y += toYVal;
			}
		}

		/// <summary>
		/// Joins consecutive points into line segments, rotates that path about its first point,
		/// then replaces the caller's array with the path's points.
		/// </summary>
		public static void Rotate(ref PointF[] points, float angle)
		{
			GraphicsPath gp = new GraphicsPath();
			for (int index = 1; index < points.Length; ++index)
				gp.AddLine(points[index - 1], points[index]);
			CGeometricOperations.Rotate(ref gp, angle);
			points = gp.PathPoints;
		}

		public static void Rotate(ref GraphicsPath gp, float angle)
		{
			if (gp == null || gp.PointCount == 0)
				return;
			Matrix matrix = new Matrix();
			// RotateAt takes the angle in degrees, with the first path point as the pivot.
			matrix.RotateAt(angle, gp.PathPoints[0]);
			gp.Transform(matrix);
		}

		public static void FindExtents(
		  PointF[] points,
		  out float minX,
		  out float minY,
		  out float maxX,
		  out float maxY)
		{
			// Null or empty input leaves all four outputs at zero.
			minX = minY = maxX = maxY = 0.0f;
			if (points == null || points.Length == 0)
				return;
			if (points.Length == 1)
			{
				minX = maxX = points[0].X;
				minY = maxY = points[0].Y;
			}
			else
			{
				maxY = minY = points[0].Y;
				minX = maxX = points[0].X;
				foreach (PointF point in points)
				{
					if (point.Y < minY)
						minY = point.Y;
					else if (point.Y > maxY)
						maxY = point.Y;
					if (point.X < minX)
						minX = point.X;
					else if (point.X > maxX)
						maxX = point.X;
				}
			}
		}

		public static void MoveToPoint(ref GraphicsPath gp, PointF p)
		{
			if (gp == null || gp.PointCount == 0)
				return;
			Matrix matrix = new Matrix();
			// The offset carries the first path point onto p; for example, a first point of (10,5)
			// and a p of (0,0) give a translation of (-10,-5).
			matrix.Translate(p.X - gp.PathPoints[0].X, p.Y - gp.PathPoints[0].Y);
			gp.Transform(matrix);
		}

		public static void MoveToPoint(GraphicsPath gp, PointF p)
		{
			if (gp == null || gp.PointCount == 0)
				return;
			Matrix matrix = new Matrix();
			matrix.Translate(p.X - gp.PathPoints[0].X, p.Y - gp.PathPoints[0].Y);
			gp.Transform(matrix);
		}

		public static void Scale(ref GraphicsPath gp, float scaleX, float scaleY)
		{
			if (gp == null || gp.PointCount == 0)
				return;
			Matrix matrix = new Matrix();
			// Scales about the origin, not about the path's own position.
			matrix.Scale(scaleX, scaleY);
			gp.Transform(matrix);
		}

		public static void FlipHorizontal(GraphicsPath gp)
		{
			if (gp == null || gp.PointCount == 0)
				return;
			// Bounds are taken before mirroring, so the target point comes from the path's
			// original position.
			RectangleF bounds = gp.GetBounds();
			PointF p = new PointF(bounds.Right - 40f, bounds.Bottom - 30f);
			// Negates every x, mirroring the path across the y axis; the move that follows puts
			// its first point at (Right - 40, Bottom - 30) of the old bounds.
			Matrix matrix = new Matrix(-1f, 0.0f, 0.0f, 1f, 0.0f, 0.0f);
			gp.Transform(matrix);
			CGeometricOperations.MoveToPoint(ref gp, p);
		}

		public static void FlipVertical(GraphicsPath gp)
		{
			if (gp == null || gp.PointCount == 0)
				return;
			RectangleF bounds = gp.GetBounds();
			PointF p = new PointF(bounds.Right - 40f, bounds.Bottom - 30f);
			// Negates every y, then moves the first point in the same way as FlipHorizontal.
			Matrix matrix = new Matrix(1f, 0.0f, 0.0f, -1f, 0.0f, 0.0f);
			gp.Transform(matrix);
			CGeometricOperations.MoveToPoint(ref gp, p);
		}
	}
}
