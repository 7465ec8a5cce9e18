/*
 * Presents a Template as a visual tree node: the template goes to NodeBase and is also kept here
 * so Text can return its Name.
 */
using Cyvovo.Core.Templates;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.VisualNodes;


namespace Cyvovo.Novapoint.Core.UI.Templates.Nodes
{
    public class TemplateNode : NodeBase
    {
        private Template m_Template;

        public TemplateNode(Template template)
            : base(template)
        {
            m_Template = template;
        }

        public override string Text
        {
            get
            {
                // With no template, Text is an empty string, never null.
                if (m_Template != null)
                    return m_Template.Name;
                else
                    return "";
            }
            // Setting Text has no effect; the label is read from the template on each get.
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
