/*
 * Supplies the folder children of a ConnectedProject tree node. BuildAll maps each folder in the
 * project's folder list to a node through the NodeFactory and drops those the factory cannot
 * build. HasChildren checks all three of the project's lists without building anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.TcConnect.TcUi.VisualFolderTreeStructure
{
    class ProjectFolderChildBuilder : NodeChildBuilderBase
    {
        public override ICollection<NodeBase> BuildAll(object parent, NodeFactory factory)
        {
            var children = new List<NodeBase>();

            var projectRoot = parent as ConnectedProject;
            // A parent that is not a ConnectedProject, or has a null folder list, gives an empty
            // list.
            if (projectRoot?.FolderList == null)
                return children;

            children.AddRange(projectRoot.FolderList.Select(folder => factory.Build(folder)).Where(node => node != null));

            return children;
        }

        public override Type ParentType
        {
            get { return typeof(ConnectedProject); }
        }

        public override bool HasChildren(object parent, NodeFactory factory)
        {
            var connectedProject = parent as ConnectedProject;
            // True if any of the folder, file or project lists is non-null and non-empty; a
            // project with only one file answers true although BuildAll here builds folders only.
            return connectedProject != null
                && ((connectedProject.FolderList != null && connectedProject.FolderList.Any())
                    || (connectedProject.FileList != null && connectedProject.FileList.Any())
                    || (connectedProject.ProjectList != null && connectedProject.ProjectList.Any()));
        }
    }
}
