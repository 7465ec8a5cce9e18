using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// Reaches the types of a feature catalogue.
    /// </summary>
    public static class FeatureCatalogueHelper
    {
        /// <summary>
        /// Gets the meta model (the feature, attribute and net element types) of the feature catalogue.
        /// </summary>
        public static QuadriMetaModel GetMetaModelForFeatureCatalogue(FeatureCatalogueInfo featureCatalogue)
        {
            return QuadriMetaModel.Create(featureCatalogue);
        }
    }
}
