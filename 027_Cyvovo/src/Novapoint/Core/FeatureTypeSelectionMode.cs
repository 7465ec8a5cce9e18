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
        AllWithChildren = 6,
        Attributes,
        ByFeatureReferences,
        ByTasks,
        Exclude = 11,
        ExplicitQuery,
        Model = 16,
        ObjectSet = 18,
        Selected,
        SelectionFilter,

        // Files of other versions name some values by other names: those stand for the same value.
        FeatureTypeSelectionModeAll = All,
        FeatureTypeSelectionModeInstances = Instances,
        FeatureTypeSelectionModeWithAttributes = Filtered,
        fsmAttributeFilter = Filtered,
        fsmFeatureType = FullType,
        All = FullType,
        Include = FullType,
        Prefiltered = Filtered,
        Filter = Filtered,
        IncludeOnlySelectedFeatures = Instances,
        ModelOverride = FullType,
        CustomSelection = FullType
    }
}
