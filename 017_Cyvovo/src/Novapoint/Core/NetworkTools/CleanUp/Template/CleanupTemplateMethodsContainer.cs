/*
 * Defines the data container for cleanup template methods by giving the base class a
 * CleanupTemplateSectionHandler and a CleanupTemplateMethodInfoApplier, and by returning a new
 * CleanupTemplateMethodsInfo whenever the base asks for default data.
 */
using Cyvovo.Core.Templates;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Template
{
    public class CleanupTemplateMethodsContainer : DataContainerBase
	{
        public CleanupTemplateMethodsContainer()
            : base(
                   new CleanupTemplateSectionHandler(),
                   new CleanupTemplateMethodInfoApplier())
		{		
		}

		protected override object CreateDefaultData()
		{
            return new CleanupTemplateMethodsInfo();
		}
	}
}
