namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kind of a feature type, as the type registry gives it: a plain feature type, the leader line that ties a
    /// feature (such as a manhole) to the network, or the elements of a sub-model.
    /// </summary>
    public enum QuadriFeatureTypeCategory
    {
        Normal = 0,
        LeaderLine,
        SubModelElements
    }
}
