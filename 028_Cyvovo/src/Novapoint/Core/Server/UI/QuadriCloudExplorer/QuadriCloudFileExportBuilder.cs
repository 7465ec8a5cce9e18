using System;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    class QuadriCloudFileExportBuilder : NodeBuilderBase
    {
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            if (CanBuildObject(obj))
            {
                return new QuadriCloudFileExportNode(obj as ServerProjectFileExport);
            }
            return null;
        }

        public override Type ObjectType
        {
            get { return typeof(ServerProjectFileExport); }
        }

        public override bool CanBuildObject(object obj)
        {
            return obj is ServerProjectFileExport;
        }
    }
}
