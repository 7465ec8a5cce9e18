/*
 * Pairs the feature file section handler with its applier in the shared container base, and gives
 * the base a new FeaturesTemplateFileInfo as default data.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Wizard
{
    public class FeatureFileContainer : DataContainerBase
    {
        public FeatureFileContainer()
            : base(new FeatureFileSectionHandler(), new FeatureFileApplier()) { }

        protected override object CreateDefaultData()
        {
            return new FeaturesTemplateFileInfo();
        }
    }
}
