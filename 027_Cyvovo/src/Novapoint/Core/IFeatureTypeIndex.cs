namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Where the feature types of a set are looked up: their groups.
    /// </summary>
    public interface IFeatureTypeIndex
    {
        /// <summary>
        /// The feature type groups.
        /// </summary>
        QuadriFeatureTypeGroupCollection FeatureTypeGroups { get; }
    }
}
