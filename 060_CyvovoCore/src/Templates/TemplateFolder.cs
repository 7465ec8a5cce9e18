/*
 * A named, described template item that holds its own collection of templates.
 */
namespace Cyvovo.Core.Templates
{
    public class TemplateFolder : TemplateItemBase
    {
        public TemplateFolder(string name = null, string description = null) : base(name, description)
        { }

        public TemplateCollection Templates { get; } = new TemplateCollection();
    }
}
