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
        Filter,
        Include,
        IncludeOnlySelectedFeatures,
        Model,
        ModelOverride,
        ObjectSet,
        Selected,
        SelectionFilter,

        // Files of other versions name some values by other names: those stand for the same value.
        FeatureTypeSelectionModeAll = All,
        FeatureTypeSelectionModeInstances = Instances,
        FeatureTypeSelectionModeWithAttributes = Filtered,
        fsmAttributeFilter = Filtered,
        fsmFeatureType = FullType
    }
}
