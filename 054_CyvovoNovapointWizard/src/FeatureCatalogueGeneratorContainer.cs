/*
 * Pairs the feature catalogue generator section handler with its applier in the shared container
 * base, and gives the base a new FeatureCatalogueGeneratorInfo as its default data object.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Wizard
{
    public class FeatureCatalogueGeneratorContainer : DataContainerBase
    {
        public FeatureCatalogueGeneratorContainer()
            : base(new FeatureCatalogueGeneratorSectionHandler(), new FeatureCatalogueGeneratorApplier()) { }

        protected override object CreateDefaultData()
        {
            return new FeatureCatalogueGeneratorInfo();
        }
    }
}
