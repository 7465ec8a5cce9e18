namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The owner of a feature filter, told when the filter changes.
    /// </summary>
    public interface IFeatureFilterOwner
    {
        /// <summary>The filter has changed.</summary>
        void NotifyFeatureFilterChanged();
    }
}
