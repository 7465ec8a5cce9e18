using System;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    public class QuadriCloudModelBuilder : NodeBuilderBase
    {
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            if (CanBuildObject(obj))
            {
                return new QuadriCloudModelNode(obj as ServerModel);
            }

            return null;
        }

        public override Type ObjectType
        {
            get { return typeof (ServerModel); }
        }

        public override bool CanBuildObject(object obj)
        {
            return obj is ServerModel;
        }
    }
}
