using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Network
{
    /// <summary>
    /// Finds, for the features shown in an editor, the features of other (external) feature types that lie on the
    /// same reference links and so lend them their properties.
    /// </summary>
    public interface IExternalPropertiesIndexer
    {
        /// <summary>A data provider to feed the features the index is built for.</summary>
        IExternalPropertiesIndexerDataProvider CreateDataProvider();

        /// <summary>The ids of the shown features, by their feature type id.</summary>
        void SetFeatureTypeIds(Dictionary<int, List<int>> featureIdsOfType);

        /// <summary>The feature types whose features lend their properties.</summary>
        void SetExternalFTypeIds(IEnumerable<int> fTypeIds);

        /// <summary>Limits the index to the point at the given position.</summary>
        void SetPointExtent(double pos);

        /// <summary>Builds the index from the provider's features.</summary>
        void Build(IExternalPropertiesIndexerDataProvider dataProvider);

        /// <summary>The external features found for a feature, or null.</summary>
        QuadriFeatureSet GetExternalFeatureProp(QuadriFeatureItem feature);
    }
}
