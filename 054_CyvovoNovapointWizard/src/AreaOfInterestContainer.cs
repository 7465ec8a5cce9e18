/*
 * Pairs the area-of-interest section handler with its applier in the shared container base, and
 * gives the base a fresh AoiData as its default data object.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Wizard
{
    public class AreaOfInterestContainer : DataContainerBase
    {
        public AreaOfInterestContainer()
            : base(new AreaOfInterestSectionHandler(), new AreaOfInterestApplier()) { }
        
        protected override object CreateDefaultData()
        {
            return new AoiData();
        }
    }
}
