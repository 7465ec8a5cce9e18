namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// How a feature type selected in a query picks its features: the whole type, its instances, or a filtered part.
    /// </summary>
    public enum FeatureTypeSelectionMode
    {
        None = 0,
        FullType,
        Instances,
        Filtered,
        All,
        Prefiltered,
        AllWithChildren,
        Attributes,
        ByFeatureReferences,
        ByTasks,
        CustomSelection,
        Exclude,
        ExplicitQuery,
        FeatureTypeSelectionModeAll,
        FeatureTypeSelectionModeInstances,
        FeatureTypeSelectionModeWithAttributes,
        Filter,
        Include,
        IncludeOnlySelectedFeatures,
        Model,
        ModelOverride,
        ObjectSet,
        Selected,
        SelectionFilter,
        fsmAttributeFilter,
        fsmFeatureType
    }
}
