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
	ListComparison,

	// Files of other versions name some values by other names: those stand for the same value.
	LogicalEntry = LogicalEntity,
	Filter = LogicalEntity,
	felLogical = LogicalEntity,
	feQuadriFeatureFilter = LogicalEntity,
	COMPARISON = FeatureComparison,
	felFilter = FeatureComparison,
	feQuadriFeatureComparison = FeatureComparison,
	SUBQUERY = SubQuery,
	LIST_COMPOSITE_ATTRIBUTE_COMPARISON = ListComparison,
	STRUCT_COMPOSITE_ATTRIBUTE_COMPARISON = StructComparison,
	Or = LogicalEntity
}
