namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Where the feature types of a set are looked up: the types and their groups.
    /// </summary>
    public interface IFeatureTypeIndex
    {
        /// <summary>
        /// The feature type groups.
        /// </summary>
        QuadriFeatureTypeGroupCollection FeatureTypeGroups { get; }

        /// <summary>
        /// The feature types, by id.
        /// </summary>
        Cyvovo.Core.Collections.ReadOnlyDictionary<int, QuadriFeatureTypeItem> FeatureTypes { get; }
    }
}
