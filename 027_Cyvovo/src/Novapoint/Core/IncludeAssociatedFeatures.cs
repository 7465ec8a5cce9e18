namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Whether the result of a feature query also takes the features that the features it picks are associated with
    /// (the features their association attributes point at, and theirs in turn).
    /// </summary>
    public enum IncludeAssociatedFeatures
    {
        None = 0,
        All,

        // Files of other versions name some values by other names: those stand for the same value.
        AlwaysInclude = All
    }
}
