/*
 * Registers an AFP template section handler and applier with the data container base, and
 * CreateDefaultData returns a new AFPTemplateData as the default payload.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class AFPTemplateFileContainer : DataContainerBase
    {
        public AFPTemplateFileContainer()
         : base(new AFPTemplateSectionHandler(), new AFPTemplateApplier())
        {
        }

        protected override object CreateDefaultData()
        {
            return new AFPTemplateData();
        }
    }
}
