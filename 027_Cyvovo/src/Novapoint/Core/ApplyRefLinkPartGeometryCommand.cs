/*
 * Holds a command that replaces the line geometry of one part of a reference link, and
 * ApplySpatial does the work when Execute runs. The part is named either by its part number, with
 * the index left at uint.MaxValue, or by its index, with the number left at -1. One constructor
 * also takes a callback that is given the part and a double. Undo does nothing.
 */
using System;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
	public partial class ApplyRefLinkPartGeometryCommand : ICommand
	{
		LineString3D m_NewLineValue;
		QuadriRefLink m_RefLink;
		uint m_RefLinkPartIndex;
		int m_RefLinkPartNumber;

		bool m_IsExecuted;


		/// <summary>
		/// Chains to the part-number constructor, which clears the callback, and only then stores
		/// the callback.
		/// </summary>
		public ApplyRefLinkPartGeometryCommand (
			QuadriRefLink refLink,
			int refLinkPartNumber,
			LineString3D newLineValue,
			Action<QuadriRefLinkPart, double> updateRefLinkPartAttrs ) :
			this ( refLink, refLinkPartNumber, newLineValue )
		{
			m_updateRefLinkPartAttrs = updateRefLinkPartAttrs;
		}


		public ApplyRefLinkPartGeometryCommand ( QuadriRefLinkPart refLinkPart, LineString3D newLineValue )
		{
			m_NewLineValue = newLineValue;
			m_RefLink = refLinkPart.RefLink;
			m_RefLinkPartIndex = uint.MaxValue;
			m_RefLinkPartNumber = refLinkPart.RefLinkPartNumber;
			m_IsExecuted = false;
			m_updateRefLinkPartAttrs = null;
		}


		public ApplyRefLinkPartGeometryCommand ( QuadriRefLink refLink, int refLinkPartNumber, LineString3D newLineValue )
		{
			m_NewLineValue = newLineValue;
			m_RefLink = refLink;
			m_RefLinkPartIndex = uint.MaxValue;
			m_RefLinkPartNumber = refLinkPartNumber;
			m_IsExecuted = false;
			m_updateRefLinkPartAttrs = null;
		}


		public ApplyRefLinkPartGeometryCommand ( QuadriRefLink refLink, uint index, LineString3D newLineValue )
		{
			m_NewLineValue = newLineValue;
			m_RefLink = refLink;
			m_RefLinkPartIndex = index;
			m_RefLinkPartNumber = -1;
			m_IsExecuted = false;
			m_updateRefLinkPartAttrs = null;
		}


		public void Execute ()
		{
			// The flag is set only after ApplySpatial returns, so a call that throws leaves the
			// command runnable again.
			if ( m_IsExecuted )
				throw new InvalidOperationException ( "Execute can not be run twice" );

			ApplySpatial ();

			m_IsExecuted = true;
		}

		public void Undo ()
		{
		}
	}
}
