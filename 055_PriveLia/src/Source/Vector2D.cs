using System;
using System.Linq;
using System.Drawing;

namespace PriveLia.Source
{
	/// <summary>
	/// Vector2D is a simple structure for thowing 2D vectors around. 
	/// Maths functions live here so they are always available and do not
	/// require much setting up
	/// </summary>
	public class Vector2D
	{
		/// <summary>
		/// default constructor
		/// </summary>
		public Vector2D()
		{
			Set(0, 0);
		}

		/// <summary>
		/// create with initial data from PointD
		/// </summary>
		/// <param name="pP"></param>
		public Vector2D(PointD pP)
		{
			Set(pP.X, pP.Y);
		}

		/// <summary>
		/// create with initial data from Point
		/// </summary>
		/// <param name="pP"></param>
		public Vector2D(Point pP)
		{
			Set(pP.X, pP.Y);
		}

		/// <summary>
		/// create with initial fX, fY
		/// </summary>
		public Vector2D(float fX, float fY)
		{
			Set(fX, fY);
		}

		/// <summary>
		/// create with initial dX, dY
		/// </summary>
		public Vector2D(double dX, double dY)
		{
			Set(dX, dY);
		}

		/// <summary>
		/// create with initial data from another Vector2D
		/// </summary>
		public Vector2D(Vector2D vPat)
		{
			Set(vPat.m_X, vPat.m_Y);
		}

		/// <summary>
		/// m_X and m_Y are private, set all values through here, 
		/// so we know where they all are set
		/// </summary>
		public void Set(double dX, double dY)
		{
			m_X = dX;
			m_Y = dY;
		}

		// ---------------
		// 'virtual members'
		// who needs 'em eh?

		/// <summary>
		/// Access the vector as a Point
		/// </summary>
		public Point Point
		{
			get
			{
				return new Point() { X = (int)m_X, Y = (int)m_Y };
			}
			set
			{
				m_X = value.X;
				m_Y = value.Y;
			}
		}

		/// <summary>
		/// Access the vector as a PointF
		/// </summary>
		public PointF PointF
		{
			get
			{
				return new PointF() { X = (float)m_X, Y = (float)m_Y };
			}
			set
			{
				m_X = value.X;
				m_Y = value.Y;
			}
		}

		// ---------------
		// Operators

		/// <summary>
		/// Create a Vector2D from a point
		/// </summary>
		public static implicit operator Vector2D(Point pP)
		{
			return new Vector2D(pP);
		}

		/// <summary>
		/// Create a Vector2D from a floating point point
		/// </summary>
		public static implicit operator Vector2D(PointF fP)
		{
			return new Vector2D(fP.X, fP.Y);
		}

		/// <summary>
		/// vector + vector = vector
		/// </summary>
		public static Vector2D operator +(Vector2D vV1, Vector2D vV2)
		{
			Vector2D vRet = new Vector2D();
			vRet.Set(vV1.m_X + vV2.m_X, vV1.m_Y + vV2.m_Y);
			return vRet;
		}

		/// <summary>
		/// vector - vector = vector
		/// </summary>
		public static Vector2D operator -(Vector2D vV1, Vector2D vV2)
		{
			Vector2D vRet = new Vector2D();
			vRet.Set(vV1.m_X - vV2.m_X, vV1.m_Y - vV2.m_Y);
			return vRet;
		}

		/// <summary>
		/// vector * vector = factor , the factor being the sin of the angle between the vectors
		/// in the range -1 to +1. 
		/// returns 0 if the vectors are parallel or anti parallel 
		/// returns -1 if the 2nd vector is 90 degrees to the right of the first
		/// returns +1 if the 2nd vector is 90 degrees to the left of the first
		/// 
		/// Also useful, if the answer is 0 then the vectors are parallel or anti parallel
		/// 
		/// use vectors that have been normalised to 1 if you need the factor to 
		/// represent the angle
		/// </summary>
		public static double operator *(Vector2D vV1, Vector2D vV2)
		{
			// This is the 2D cross product, so it is the sine only for unit vectors. For example
			// (2, 0) * (0, 3) gives 6.
			double lRet = (vV1.m_X * vV2.m_Y) - (vV1.m_Y * vV2.m_X);
			return lRet;
		}

		/// <summary>
		/// vector % vector = factor, the dot product of the vectors
		/// 
		/// If the answer is 0 then the vectors are at 90 degrees to each other
		/// 
		/// use vectors that have been normalised to 1 if you need the factor to 
		/// represent the angle
		/// </summary>
		public static double operator %(Vector2D vV1, Vector2D vV2)
		{
			// For example (1, 2) % (3, 4) gives 11.
			double lRet = (vV1.m_X * vV2.m_X) + (vV1.m_Y * vV2.m_Y);
			return lRet;
		}

		// ---------------
		// maths functions

		/// <summary>
		/// length of the vector
		/// </summary>
		public double Length()
		{
			return Math.Sqrt((m_X * m_X) + (m_Y * m_Y));
		}

		/// <summary>
		/// normalise the vector to a unit vector (that is of length 1).
		/// This is useful when using the vector `%` and `*` operators
		/// When it has completed the length will be 1, however
		/// if it the vector length is 0 it cannot work out directions, so it returns false.
		/// </summary>
		public bool Normalise()
		{
			double dLen = Length();

			// the watershed is very _small_ rather than 0, 
			// because a length computed with doubles is rarely exactly 0
			if (dLen < 1e-11)
				return false;

			// Only reached when the length is at least 1e-11, so the division cannot be by zero.
			m_X /= dLen;
			m_Y /= dLen;

			return true;
		}

		/// <summary>
		/// angle between two vectors in radians. the angle will always
		/// be +ve and between 0 and 2 pi
		/// NOTE: This is the angle between the two plotted positions,
		/// VECTORS ONLY MEAN DIRECTIONS
		/// </summary>
		/// <param name="vComp"></param>
		public double Angle(Vector2D vComp)
		{
			double sinForm, cosForm;
			double lRet;

			Vector2D vOne = new Vector2D(this);
			Vector2D vTwo = new Vector2D(vComp);

			// If either vector is near zero length it stays unnormalised. The products then are
			// not sine and cosine, and Acos may return NaN.
			vOne.Normalise();
			vTwo.Normalise();

			sinForm = vOne * vTwo;
			cosForm = vOne % vTwo;
			// Acos alone gives only 0 to pi. The sign of the cross product picks the other half,
			// so a vector turned clockwise from this one gives more than pi.
			lRet = Math.Acos(cosForm);

			// resolve ambiguity
			if (sinForm < 0)
				lRet = (2.0 * Math.PI) - lRet;

			// Acos never returns less than 0, so this check only guards the case above.
			if (lRet < 0)
				lRet += (2.0 * Math.PI);

			return lRet;
		}

		/// <summary>
		/// Find the point that the line vL1, vL2 is closest to the point vP
		/// </summary>
		public static Vector2D ProjectPointOnLine(Vector2D vL1, Vector2D vL2, Vector2D vP, out bool bLeft)
		{
			Vector2D vLine = new Vector2D(vL2 - vL1);
			Vector2D vPoint = new Vector2D(vP - vL1);

			double dAngle = vLine.Angle(vPoint);
			// This uses the raw cross product, so a point exactly on the line counts as left.
			if ((vL2 - vL1) * (vP - vL1) >= 0)
				bLeft = true;
			else
				bLeft = false;

			// The cosine of the angle times the distance equals the signed length along the line,
			// so points behind vL1 project backwards. For example with the line from (0, 0) to
			// (10, 0) and the point (3, 4), this gives (3, 0).
			return (vLine).VectorOfLength(Math.Cos(dAngle) * vPoint.Length()) + vL1;
		}

		/// <summary>
		/// Create a Vector along the current vector, of length dLen, does not alter this
		/// </summary>
		/// <param name="dLen"></param>
		public Vector2D VectorOfLength(double dLen)
		{
			Vector2D vRet = new Vector2D(this);
			vRet.Normalise();
			vRet.m_X *= dLen;
			vRet.m_Y *= dLen;
			return vRet;
		}

		/// <summary>
		/// Calculates the relation of a point in relation to a line
		/// </summary>
		/// <param name="vV1">First line point</param>
		/// <param name="vV2">Sesond line point</param>
		/// <param name="vP">Question point </param>
		/// <param name="dTolerance">What deviation is allowed?</param>
		/// <param name="dDeviation">Deviation: how far away from the line</param>
		/// <param name="dRelativePosition">Description: 0.5: The point is on the middle of the line; 0: The point is on the line startpoint; 1: The point is on the line endpoint; 0.1: the point is close to the line startpoint; 1.2: the point is slightly over the length of the line (and deviates from the line, IMPORTANT!!!)</param>
		/// <param name="bLeft">Does the question point lie right or left to the line</param>
		public static int PointLineRelation(Vector2D vV1, Vector2D vV2, Vector2D vP, double dTolerance, out double dDeviation, out double dRelativePosition, out bool bLeft)
		{
			double dDist, dFactor;
			int iRet = 0;

		  Vector2D vPointOnLine = ProjectPointOnLine(vV1, vV2, vP, out bLeft);
			Vector2D vLine = vV2 - vV1;
			Vector2D vPointAlongLine = vPointOnLine - vV1;

			// With the line from (0, 0) to (10, 0) and the point (3, 4), this is 3 / 10 = 0.3 and
			// the deviation is 4. A zero-length line divides by zero.
			double dAlong = vPointAlongLine.Length() / vLine.Length();
			dFactor = vPointAlongLine % vLine;
			// The length above is never negative, so the sign comes from the dot product: negative
			// means the projection lies before vV1.
			if (dFactor < 0)
				dAlong = -dAlong;

			dRelativePosition = dAlong;

			dDist = (vPointOnLine - vP).Length();

			// return 1
			if (dDist <= dTolerance && dAlong <= 1 && dAlong >= 0)
				iRet = 1;

			dDeviation = dDist;

			return iRet;
		}

	  // -------
		// Members

		// we use two doubles, X, Y, we keep these private, so we can 
		// control where they get set
		// otherwise we would have to allow public access to them because
		// the class has to do calculations using other vectors
		private double m_X;
		private double m_Y;
	}

}
