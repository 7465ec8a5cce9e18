/*
 * Creates RemoteProjectNode tree nodes for ConnectedProject objects and returns null for any other
 * object.
 */
using System;

using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.TcConnect.TcUi.VisualFolderTreeStructure
{
    class RemoteProjectNodeBuilder : NodeBuilderBase
    {
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            // Null or a non-ConnectedProject object gives null instead of a node.
            if (CanBuildObject(obj))
                return new RemoteProjectNode(obj as ConnectedProject);
            return null;
        }

        public override bool CanBuildObject(object obj)
        {
            return obj is ConnectedProject;
        }

        public override Type ObjectType
        {
            get
            {
                return typeof(ConnectedProject); ;
            }
        }
    }
}
