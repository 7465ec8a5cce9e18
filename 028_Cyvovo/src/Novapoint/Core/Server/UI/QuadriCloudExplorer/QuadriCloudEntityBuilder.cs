using System;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    public class QuadriCloudEntityBuilder : NodeBuilderBase
    {
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            if (CanBuildObject(obj))
            {
                return new QuadriCloudEntityNode(obj as ServerEntity);
            }

            return null;
        }

        public override Type ObjectType
        {
            get { return typeof (ServerEntity); }
        }

        public override bool CanBuildObject(object obj)
        {
            return obj is ServerEntity;
        }
    }
}
