using System;
using Cyvovo.Core.UI.VisualNodes;
using QuadriCloudProjectNode = Cyvovo.Beldalio.Core.UI.ServerExplorerView.Nodes.ServerProjectNode;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    public class QuadriCloudProjectBuilder : NodeBuilderBase
    {
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            if (CanBuildObject(obj))
            {
                return new QuadriCloudProjectNode(obj as ServerProjectModel);
            }

            return null;
        }

        public override Type ObjectType
        {
            get { return typeof (ServerProjectModel); }
        }

        public override bool CanBuildObject(object obj)
        {
            return obj is ServerProjectModel;
        }
    }
}
