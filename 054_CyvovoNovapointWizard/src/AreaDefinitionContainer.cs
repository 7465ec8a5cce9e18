/*
 * Pairs the area definition section handler with its applier in the shared container base, and
 * gives the base a fresh AreaDefinition as its default data object.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Wizard
{
    public class AreaDefinitionContainer : DataContainerBase
    {
        public AreaDefinitionContainer()
            : base(new AreaDefinitionSectionHandler(), new AreaDefinitionApplier()) { }

        protected override object CreateDefaultData()
        {
            return new AreaDefinition();
        }
    }
}
