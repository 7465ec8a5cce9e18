/*
 * Binds the shared template-item reading and writing to the TemplateFolder element tag and the
 * TemplateFolder type, and supplies the factory that the base reader calls to create each folder.
 */
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.Templates
{
    public class TemplateFolderSectionHandler : TemplateItemSectionHandlerBase
    {
        private const string TAG_TEMPLATE_FOLDER = "TemplateFolder";

        protected override void RegisterSupportedTags()
        {
            m_SupportedTags.Add(TAG_TEMPLATE_FOLDER);
        }

        protected override void RegisterSupportedObjectTypes()
        {
            m_SupportedObjectTypes.Add(typeof(TemplateFolder));
        }

        protected override TemplateItemBase CreateTemplateItem(string name, string description)
        {
            return new TemplateFolder(name, description);
        }
    }
}
