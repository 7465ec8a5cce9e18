/*
 * Builds a command that writes one point into a feature's point-type spatial attribute, for a
 * feature given now or through a Future. Each constructor stores the point and then rejects any
 * spatial type other than POINT2D_T, POINT3D_T or ANNOTATION_T with an ArgumentException.
 * NewGeometry hands the point over as parts, rings and coordinates, and UndoSpatial does nothing.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
	public class ApplyPointGeometryCommand : ApplySpatialToFeatureCommandBase
	{
		Point3D m_NewPointValue;

		public ApplyPointGeometryCommand ( Future<QuadriFeatureItem> futureFeatureItem, QuadriSpatialAttributeType spatialAttributeType, Point3D newPointValue )
			: base ( futureFeatureItem, spatialAttributeType )
		{
			m_NewPointValue = newPointValue;

			ValidateSpatialAttributeType ( spatialAttributeType.SpatialType );
		}


		public ApplyPointGeometryCommand ( QuadriFeatureItem featureItem, QuadriSpatialAttributeType spatialAttributeType, Point3D newPointValue )
			: base ( featureItem, spatialAttributeType )
		{
			m_NewPointValue = newPointValue;

			ValidateSpatialAttributeType ( spatialAttributeType.SpatialType );
		}


		protected override double[][][] NewGeometry ()
		{
			// One part holding one vertex: the point (10, 20, 5) becomes [[[10, 20, 5]]]. Z goes
			// in even for POINT2D_T.
			return new[] { new[] { new[] { m_NewPointValue.X, m_NewPointValue.Y, m_NewPointValue.Z } } };
		}


		protected override void UndoSpatial ( QuadriFeatureItem featureItem )
		{
		}


		void ValidateSpatialAttributeType ( QuadriSpatialType spatialType )
		{
			switch ( spatialType )
			{
				case QuadriSpatialType.POINT2D_T:
				case QuadriSpatialType.POINT3D_T:
				case QuadriSpatialType.ANNOTATION_T:
					// Ok
					break;
				default:
					throw new ArgumentException ( "Spatial attribute is not of a point type", "spatialAttributeType" );
			}
		}
	}
}
