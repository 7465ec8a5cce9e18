using System;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    public class QuadriCloudModelInfoBuilder : NodeBuilderBase
    {
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            if (CanBuildObject(obj))
            {
                return new QuadriCloudModelInfoNode(obj as ServerModelInfo);
            }

            return null;
        }

        public override Type ObjectType
        {
            get { return typeof (ServerModelInfo); }
        }

        public override bool CanBuildObject(object obj)
        {
            return obj is ServerModelInfo;
        }
    }
}
