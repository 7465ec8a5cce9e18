using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// This class describes a position on a refLink in the same way as
	/// QuadriPointOnNetLink, but is used as return value from functions since in
	/// the returned structure, the point on the refLink is described by a reference
	/// to the refLink and a relative value instead of a reference to a network
	/// link.
	/// </summary>
	public class QuadriPointOnRefLink
	{
		#region constructor

		internal QuadriPointOnRefLink(QuadriRefLink refLink, Point2D point, double distance, double relativePosition)
		{
			m_RefLink = refLink;
			m_Point = point;
			m_Distance = distance;
			// The null check runs after the fields are assigned but before refLink is
			// dereferenced; the position takes its net element id from the ref link.
			if (null == refLink)
				throw new System.ArgumentNullException("refLink");
			// The relative position is range-checked by QuadriPositionOnRefLink, so values outside
			// 0 to 1 throw here too.
			m_Position = new QuadriPositionOnRefLink(refLink.NetElementId, relativePosition);
		}

		#endregion constructor

		#region public properties

		/// <summary>
		/// The refLink which was given as input to the function.
		/// </summary>
		public QuadriRefLink RefLink { get { return m_RefLink; } }

		/// <summary>
		/// The calculated point on the reflink, or null if no point was calculated.
		/// The point is relative to the model (not project) and so this point will most
		/// likely be in another coordinate system than the network.
		/// </summary>
		public Point2D Point { get { return m_Point; } }

		/// <summary>
		/// The calculated distance from the reflink to the point or Double.MaxValue
		/// if no distance was calculated. The distance is relative to the model (not
		/// project) and so the distance may not appear to be correct.
		/// </summary>
		public double Distance { get { return m_Distance; } }

		/// <summary>
		/// The calculated PositionOnRefLink. The calculated position is relative to
		/// the refLink given as input in the constructor.
		/// </summary>
		public QuadriPositionOnRefLink Position { get { return m_Position; } }

		#endregion public properties

		QuadriRefLink m_RefLink;
		Point2D m_Point;
		double m_Distance;
		QuadriPositionOnRefLink m_Position;
	}
}
