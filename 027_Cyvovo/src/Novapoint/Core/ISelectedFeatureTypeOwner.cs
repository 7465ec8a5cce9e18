using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The owner (a feature query) of the selected feature types: told of their changes, and giving them their
    /// feature filters.
    /// </summary>
    public interface ISelectedFeatureTypeOwner
    {
        /// <summary>The selection of <paramref name="selectedFeatureType"/> has changed.</summary>
        void NotifyChange(SelectedFeatureType selectedFeatureType);

        /// <summary>A feature filter of a selected feature type has changed.</summary>
        void NotifyFeatureFilterChanged();

        /// <summary>Several changes follow; report them as one.</summary>
        void BeginUpdate();

        /// <summary>The changes announced by BeginUpdate are done.</summary>
        void EndUpdate();

        /// <summary>A new feature filter for <paramref name="selectedFeatureType"/>.</summary>
        QuadriFeatureFilter GetFilterSet(SelectedFeatureType selectedFeatureType);
    }
}
