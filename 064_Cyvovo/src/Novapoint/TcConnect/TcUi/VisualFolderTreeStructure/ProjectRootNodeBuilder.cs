using System;
using Cyvovo.Core.UI.VisualNodes;


namespace Cyvovo.Novapoint.TcConnect.TcUi.VisualFolderTreeStructure
{
    /// <summary>
    /// Makes a ProjectRootNode for a ProjectRoot and returns null for any other object, so callers
    /// can skip the result.
    /// </summary>
    class ProjectRootNodeBuilder : NodeBuilderBase
    {
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            if (CanBuildObject(obj))
                return new ProjectRootNode(obj as ProjectRoot);
            return null;
        }

        public override bool CanBuildObject(object obj)
        {
            return obj is ProjectRoot;
        }

        public override System.Type ObjectType
        {
            get
            {
                return typeof(ProjectRoot);
            }
        }
    }
}
