/*
 * A mutable width and height pair, used as PointD's addition offset and as a RectangleD's size.
 */
namespace PriveLia.Source
{
	public class SizeD
	{

		protected double m_W;
		protected double m_H;

		public SizeD(double dW, double dH)
		{
			m_W = dW;
			m_H = dH;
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
	}
}
