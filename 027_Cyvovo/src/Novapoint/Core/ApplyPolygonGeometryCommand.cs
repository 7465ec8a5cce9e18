/*
 * Builds a command that writes a polygon, with its holes, into a feature's curve or surface
 * spatial attribute, for a feature given now or through a Future. Each constructor rejects a null
 * polygon with ArgumentNullException before it checks the spatial type, so a null polygon is
 * reported first even when the type is also wrong. NewGeometry turns the polygon into parts, and
 * UndoSpatial does nothing.
 */
using System;
using System.Linq;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
	public class ApplyPolygonGeometryCommand : ApplySpatialToFeatureCommandBase
	{
		Polygon3D m_NewPolygonValue = null;

		public ApplyPolygonGeometryCommand ( Future<QuadriFeatureItem> futureFeatureItem, QuadriSpatialAttributeType spatialAttributeType, Polygon3D newPolygonValue )
			: base ( futureFeatureItem, spatialAttributeType )
		{
			m_NewPolygonValue = newPolygonValue;

			if ( null == newPolygonValue )
				throw new ArgumentNullException ( "newPolygonValue" );
			ValidateSpatialAttributeType ( spatialAttributeType.SpatialType );
		}


		public ApplyPolygonGeometryCommand ( QuadriFeatureItem featureItem, QuadriSpatialAttributeType spatialAttributeType, Polygon3D newPolygonValue )
			: base ( featureItem, spatialAttributeType )
		{
			m_NewPolygonValue = newPolygonValue;

			if ( null == newPolygonValue )
				throw new ArgumentNullException ( "newPolygonValue" );
			ValidateSpatialAttributeType ( spatialAttributeType.SpatialType );
		}


		/// <summary>The outer ring, then the ring of each hole.</summary>
		protected override double[][][] NewGeometry ()
		{
			// A polygon with two holes gives three parts: the outer one first, then one per hole
			// in HoleBoundaries order. With no holes there is just the outer part.
			return new[] { ToPart ( m_NewPolygonValue ) }.Concat ( m_NewPolygonValue.HoleBoundaries.Select ( ToPart ) ).ToArray ();
		}


		protected override void UndoSpatial ( QuadriFeatureItem featureItem )
		{
		}


		void ValidateSpatialAttributeType ( QuadriSpatialType spatialType )
		{
			switch ( spatialType )
			{
				case QuadriSpatialType.CURVE2D_T:
				case QuadriSpatialType.CURVE3D_T:
				case QuadriSpatialType.SURFACE2D_T:
				case QuadriSpatialType.SURFACE3D_T:
					// Ok
					break;
				default:
					throw new ArgumentException ( "Spatial attribute is not of a curve type", "spatialAttributeType" );
			}
		}
	}
}
