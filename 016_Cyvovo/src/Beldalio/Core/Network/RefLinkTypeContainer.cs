/*
 * Pairs a ref link type section handler with a ref link type applier on the base container, and
 * supplies a new RefLinkTypeInfo as default data.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Core.Network
{
    public class RefLinkTypeContainer : DataContainerBase
    {
        public RefLinkTypeContainer()
            : base((SectionHandlerBase)new RefLinkTypeTemplateSectionHandler(), (DataApplier)new RefLinkTypeApplier())
        {
        }

        protected override object CreateDefaultData()
        {
            return new RefLinkTypeInfo();
        }
    }
}
