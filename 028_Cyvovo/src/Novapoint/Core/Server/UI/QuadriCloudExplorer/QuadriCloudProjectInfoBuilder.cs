using System;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    public class QuadriCloudProjectInfoBuilder : NodeBuilderBase
    {
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            if (CanBuildObject(obj))
            {
                return new QuadriCloudProjectInfoNode(obj as ServerProjectInfoModel);
            }

            return null;
        }

        public override Type ObjectType
        {
            get { return typeof (ServerProjectInfoModel); }
        }

        public override bool CanBuildObject(object obj)
        {
            return obj is ServerProjectInfoModel;
        }
    }
}
