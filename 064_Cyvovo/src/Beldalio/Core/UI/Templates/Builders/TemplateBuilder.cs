/*
 * Wraps a Template object in a new TemplateNode; Build returns null for any other object,
 * including null, because CanBuildObject rejects it.
 */
using System;
using Cyvovo.Core.Templates;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.UI.Templates.Nodes;

namespace Cyvovo.Beldalio.Core.UI.Templates.Builders
{
    public class TemplateBuilder:NodeBuilderBase
    {
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            if (CanBuildObject(obj))
            {
                // CanBuildObject has passed, so this cast cannot give null.
                var item = obj as Template;
                var node = new TemplateNode(item);
                return node;
            }

            return null;
        }

        public override bool CanBuildObject(object obj)
        {
            if (obj is Template)
                return true;
            return false;
        }

        /// <summary>
        /// Subclasses of Template also pass CanBuildObject.
        /// </summary>
        public override Type ObjectType => typeof(Template);
    }
}
