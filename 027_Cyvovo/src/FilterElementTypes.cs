/// <summary>
/// The order of members fixes their numeric values, so new members go at the end if values are
/// stored.
/// </summary>
public enum FilterElementTypes
{
	LocationComparison,
	FeatureComparison,
	LogicalEntity,
	SubQuery,
	LocationRule,
	ShapeAttributeComparison,
	LocationRequest,
	RoadRefSet,
	FeatureVersionComparison,
	StructComparison,
	ListComparison
}
