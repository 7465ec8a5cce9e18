namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// The rest of QuadriFeatureSpatialZCondition: the Z value of an item.
	/// </summary>
	public partial class QuadriFeatureSpatialZCondition
	{
		/// <summary>
		/// The height (Z) of the first point of the feature's spatial attribute of the condition; null for an item
		/// that is no feature, has no such attribute or whose geometry has no height.
		/// </summary>
		double? GetZValue ( object item )
		{
			QuadriFeatureItem feature = item as QuadriFeatureItem;
			QuadriBaseSpatialAttribute attribute;
			if ( null == feature || !feature.SpatialAttributes.TryGetAttribute ( m_SpatialAttribute, out attribute ) )
				return null;

			double[][][] geometry = attribute.NativeGeometry;
			if ( 0 == geometry.Length || 0 == geometry[0].Length || geometry[0][0].Length < 3 )
				return null;
			return geometry[0][0][2];
		}
	}
}
