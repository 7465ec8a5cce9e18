/*
 * Wraps a TemplateCategory object in a new TemplateCategoryNode; the factory argument goes unused,
 * and Build returns null for any object that is not a TemplateCategory, including null.
 */
using System;
using Cyvovo.Core.Templates;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.UI.Templates.Nodes;

namespace Cyvovo.Beldalio.Core.UI.Templates.Builders
{
    public class TemplateCategoryBuilder:NodeBuilderBase
    {
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            if (CanBuildObject(obj))
            {
                // The type check above ensures this cast never yields null.
                var item = obj as TemplateCategory;
                var node = new TemplateCategoryNode(item);
                return node;
            }

            return null;
        }

        public override bool CanBuildObject(object obj)
        {
            if (obj is TemplateCategory)
                return true;
            return false;
        }

        public override Type ObjectType => typeof(TemplateCategory);
    }
}
