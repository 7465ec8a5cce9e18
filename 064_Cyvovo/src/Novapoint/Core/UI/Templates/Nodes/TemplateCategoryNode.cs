/*
 * Wraps a TemplateCategory as a visual tree node, passing it to NodeBase and keeping its own typed
 * reference so the display text can be read from the category's Name.
 */
using Cyvovo.Core.Templates;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.VisualNodes;


namespace Cyvovo.Novapoint.Core.UI.Templates.Nodes
{
    public class TemplateCategoryNode : NodeBase
    {
        private TemplateCategory m_Category;

        public TemplateCategoryNode(TemplateCategory category)
            : base(category)
        {
            m_Category = category;
        }

        public override string Text
        {
            get
            {
                // A null category gives an empty string rather than null.
                if (m_Category != null)
                    return m_Category.Name;
                else
                    return "";
            }
            // Assignments are discarded, so the shown text changes only when the category's name
            // does.
            set
            {
            }
        }

        public override string ToolTip
        {
            get { return string.Empty; }
        }

        public override RenderHint RenderHint
        {
            get { return RenderHint.Normal; }
        }

        public override void RegisterImages()
        {
        }

        public override string ImageKey
        {
            get { return "NotImplemented"; }
        }
    }
}
