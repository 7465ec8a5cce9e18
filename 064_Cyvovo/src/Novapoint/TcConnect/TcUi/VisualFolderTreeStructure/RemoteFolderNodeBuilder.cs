/*
 * Creates RemoteFolderNode tree nodes for ConnectedFolder objects and returns null for anything
 * else.
 */
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.TcConnect.TcUi.VisualFolderTreeStructure
{
    class RemoteFolderNodeBuilder : NodeBuilderBase
    {
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            // A null object or any type other than ConnectedFolder gives null.
            if (CanBuildObject(obj))
                return new RemoteFolderNode(obj as ConnectedFolder);
            return null;
        }

        public override bool CanBuildObject(object obj)
        {
            return obj is ConnectedFolder;
        }

        public override System.Type ObjectType
        {
            get
            {
                return typeof(ConnectedFolder);;
            }
        }
    }
}
