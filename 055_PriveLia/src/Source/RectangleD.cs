/*
 * A mutable rectangle held as an origin (X, Y) plus Width and Height in doubles, with its edges,
 * Location and Size derived from those four fields on each read.
 */
namespace PriveLia.Source
{
	//
	//			Y
	//			|
	//			|
	//			0 -- X
	//

	public class RectangleD
	{
		protected double m_X;
		protected double m_Y;
		protected double m_W;
		protected double m_H;

		public RectangleD(double dX, double dY, double dWid, double dHgt)
		{
			m_X = dX;
			m_Y = dY;
			m_W = dWid;
			m_H = dHgt;
		}

		public RectangleD(PointD pPos, SizeD sSiz)
		{
			m_X = pPos.X;
			m_Y = pPos.Y;
			m_W = sSiz.Width;
			m_H = sSiz.Height;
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

		public double Width
		{
			get
			{
				return m_W;
			}
			set
			{
				m_W = value;
			}
		}

		public double Height
		{
			get
			{
				return m_H;
			}
			set
			{
				m_H = value;
			}
		}

		public double Left
		{
			get
			{
				return m_X;
			}
		}
		/// <summary>
		/// Right and Bottom are recomputed on each read, so setting Width or Height moves them; X =
		/// 2 and Width = 3 give Right = 5. Negative sizes are accepted and put Right left of Left.
		/// </summary>
		public double Right
		{
			get
			{
				return m_X+m_W;
			}
		}
		public double Top
		{
			get
			{
				return m_Y;
			}
		}
		public double Bottom
		{
			get
			{
				return m_Y+m_H;
			}
		}
		/// <summary>
		/// Location and Size return new objects, so changing them leaves the rectangle unchanged.
		/// </summary>
		public PointD Location
		{
			get
			{
				return new PointD(m_X, m_Y);
			}
		}
		public SizeD Size
		{
			get
			{
				return new SizeD(m_W, m_H);
			}
		}



	}
}
