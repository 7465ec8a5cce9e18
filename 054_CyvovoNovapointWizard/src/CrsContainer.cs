/*
 * Pairs the coordinate reference system section handler with its applier in the container base,
 * and gives the base a new CrsData as default data.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Wizard
{
    public class CrsContainer : DataContainerBase
    {
        public CrsContainer()
            : base(new CrsSectionHandler(), new CrsApplier())
        { }

        protected override object CreateDefaultData()
        {
            return new CrsData();
        }
    }
}
