/*
 * A mutable double-precision 2D point that can be shifted by a SizeD and cast explicitly to the
 * System.Drawing PointF and Point types.
 */
using System.Drawing;

namespace PriveLia.Source
{
	public class PointD
	{
		protected double m_X;
		protected double m_Y;

		public PointD(double dX, double dY)
		{
			m_X = dX;
			m_Y = dY;
		}

		public double X
		{
			get
			{
				return m_X;
			}
			set
			{
				m_X = value;
			}
		}

		public double Y
		{
			get
			{
				return m_Y;
			}
			set
			{
				m_Y = value;
			}
		}

		public static PointD operator +(PointD pD, SizeD sD)
		{
			// The sum is built on a copy, so the left operand is unchanged; (1.5, 2) + (3, -1)
			// gives a new point (4.5, 1).
			PointD newPD = new PointD(pD.X, pD.Y);
			newPD.X += sD.Width;
			newPD.Y += sD.Height;
			return newPD;
		}

		public static explicit operator PointF(PointD pD)
		{
			PointF newPF = new PointF((float)pD.X, (float)pD.Y);
			return newPF;
		}


		public static explicit operator Point(PointD pD)
		{
			// The int casts truncate toward zero, so (2.7, -2.7) becomes (2, -2).
			Point newP = new Point((int)pD.X, (int)pD.Y);
			return newP;
		}

		public override bool Equals(object obj)
		{
			// Coordinates are compared exactly, with no tolerance; a null argument fails at pD.X
			// and a non-PointD argument fails at the cast.
			PointD pD = (PointD)obj;

			return X == pD.X && Y == pD.Y;
		}
	}
}
