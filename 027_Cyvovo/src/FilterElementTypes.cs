/// <summary>
/// Numbers the kinds of filter element: the first eleven names take 0 to 10 in order, and each
/// later name but NOT_DEFINED is an alias of one of them.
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
	LogicalEntityOrCounterSettings = LogicalEntity,
	AND_OR = LogicalEntity,
	ListAttributeComparison = ListComparison,
	FilterElement_ListComparison = ListComparison,
	StructAttributeComparison = StructComparison,
	FilterElement_StructComparison = StructComparison,
	SHPATTR_COMPARISON = ShapeAttributeComparison,
	FilterElement_ShapeComparison = ShapeAttributeComparison,
	VERSION_COMPARISON = FeatureVersionComparison,
	FilterElement_FeatureVersionComparison = FeatureVersionComparison,
	FilterElement_FeatureComparison = FeatureComparison,
	List = ListComparison,
	Struct = StructComparison,
	// Any kind of part: GetElementCount counts them all.
	NOT_DEFINED = -1,
	/// <summary>
	/// A new member without an initializer would get 3 here and collide with SubQuery.
	/// </summary>
	Or = LogicalEntity
}
