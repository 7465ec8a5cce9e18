using System;

using nvdb;

using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// This class describes a section along a net element in the same way as
	/// QuadriSectionOnNetElement, but is used as return value from functions since in
	/// the returned structure, the section on the refLink is described the net
	/// element id of the refLink, instead of a reference to a network element
	/// segment.
	/// </summary>
	public class QuadriSectionOnRefLink
	{
		#region constructor

		/// <summary>
		/// Constructs a Cyvovo.Novapoint.Core.QuadriSectionOnRefLink object.
		/// </summary>
		/// <param name="netElementId">The net element id the QuadriSectionOnRefLink refers to.</param>
		/// <param name="relativeStartPosition">The relative start position.</param>
		/// <param name="relativeEndPosition">The relative end position.</param>
		/// <param name="direction">The direction.</param>
		public QuadriSectionOnRefLink(int netElementId, double relativeStartPosition,
			double relativeEndPosition, QuadriDirection direction)
		{
			m_NetElementId = netElementId;
			m_RelativeStartPosition = relativeStartPosition;
			m_RelativeEndPosition = relativeEndPosition;
			m_Direction = direction;

			// Sanity check
			if ((relativeStartPosition < 0) || (relativeStartPosition > 1))
				throw new ArgumentException("Must be in the range 0 to 1", "relativeStartPosition");
			// Start and end are checked separately, so a start greater than the end is accepted,
			// for example 0.8 to 0.2; the order is not enforced here.
			if ((relativeEndPosition < 0) || (relativeEndPosition > 1))
				throw new ArgumentException("Must be in the range 0 to 1", "relativeEndPosition");
		}

		#endregion constructor

		#region public properties

		/// <summary>
		/// The net element id of the reflink on which the section is located.
		/// </summary>
		public int NetElementId { get { return m_NetElementId; } }

		/// <summary>
		/// The relative start position of the section. A value in the range 0 to 1
		/// where 0 (zero) indicates the start of the net element and 1 indicates the
		/// end of the net element.
		/// </summary>
		public double RelativeStartPosition { get { return m_RelativeStartPosition; } }

		/// <summary>
		/// The relative end position of the section. A value in the range 0 to 1  where
		/// 0 (zero) indicates the start of the net element and 1
		/// indicates the end of the net element.
		/// </summary>
		public double RelativeEndPosition { get { return m_RelativeEndPosition; } }

		/// <summary>
		/// The direction of the section.
		/// </summary>
		public QuadriDirection Direction { get { return m_Direction; } }

		/// <summary>
		/// Returns string representation of object.
		/// </summary>
		public override string ToString()
		{
			// Example: "ID:42 Pos:0.25-0.75 Dir:" followed by the direction value. The numbers use
			// the current culture's formatting.
			return string.Format("ID:{0} Pos:{1}-{2} Dir:{3}",
				m_NetElementId, m_RelativeStartPosition, m_RelativeEndPosition, m_Direction);
		}

		#endregion public properties

		int m_NetElementId;
		double m_RelativeStartPosition;
		double m_RelativeEndPosition;
		QuadriDirection m_Direction;
	}
}
