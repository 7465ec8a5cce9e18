using System;

using nvdb;

using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// This class describes a position on a refLink in the same way as
	/// QuadriPositionOnNetLink, but is used as return value from functions since in
	/// the returned structure, the point on the refLink is described by a reference
	/// to the refLink and a relative value instead of a reference to a network
	/// link.
	/// </summary>
	public class QuadriPositionOnRefLink
	{
		#region constructor

		/// <summary>
		/// Constructs a QuadriPositionOnRefLink. The reference to the net element
		/// (wrapped in a QuadriRefLink) and the realative position must be provided.
		/// If netElementId is undefined, net element id 0 is used.
		/// </summary>
		/// <param name="netElementId">The net element id the QuadriPositionOnRefLink refers to.
		/// If no net element is known, 0 (zero) should be used.</param>
		/// <param name="relativePosition">Position on the network link in the range 0 to 1.</param>
		public QuadriPositionOnRefLink(int netElementId, double relativePosition)
		{
			m_NetElementId = netElementId;
			m_RelativePosition = relativePosition;

			// Fields are set before the check; a value outside 0 to 1, such as 1.2, still throws,
			// so no instance is returned. NaN fails both comparisons and is accepted.
			if ((relativePosition < 0) || (relativePosition > 1))
				throw new ArgumentException("Must be in the range 0 to 1", "relativePosition");
		}

		#endregion constructor

		#region public properties

		/// <summary>
		/// The id of the net element on which the point is located.
		/// </summary>
		public int NetElementId { get { return m_NetElementId; } }

		/// <summary>
		/// The relative distance between start of the net element and the QuadriPointOnRefLink.
		/// The value is in the range 0 to 1.
		/// </summary>
		public double RelativePosition { get { return m_RelativePosition; } }

		#endregion public properties

		int m_NetElementId;
		double m_RelativePosition;
	}
}
