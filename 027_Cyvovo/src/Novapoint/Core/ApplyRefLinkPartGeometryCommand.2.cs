using System;
using System.Linq;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// The rest of ApplyRefLinkPartGeometryCommand: the part's stretch of its reference link given the new line.
	/// </summary>
	public partial class ApplyRefLinkPartGeometryCommand
	{
		/// <summary>
		/// Told the part and the length of its new line after it was applied (null when nothing is to be told).
		/// </summary>
		Action<QuadriRefLinkPart, double> m_updateRefLinkPartAttrs;


		/// <summary>
		/// Finds the part (by its index among the link's parts, or by its number when no index was given) and gives
		/// its stretch of the link the new line.
		/// </summary>
		void ApplySpatial ()
		{
			QuadriRefLinkPartSet parts = m_RefLink.GetRefLinkParts ();
			QuadriRefLinkPart part = uint.MaxValue == m_RefLinkPartIndex
				? parts.GetItemFromID ( m_RefLinkPartNumber )
				: parts.GetItem ( (int)m_RefLinkPartIndex );
			if ( null == part )
				throw new InvalidOperationException ( string.Format ( "Part {0} is not in reference link {1}", m_RefLinkPartNumber, m_RefLink.NetElementId ) );

			m_RefLink.ReplacePartPoints ( part.RefLinkPartNumber, m_NewLineValue.Select ( p => new[] { p.X, p.Y, p.Z } ).ToArray () );

			if ( null != m_updateRefLinkPartAttrs )
				m_updateRefLinkPartAttrs ( part, m_NewLineValue.GetLength () );
		}
	}
}
