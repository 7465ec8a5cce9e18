/*
 * Supplies the project children of a ConnectedFolder tree node. BuildAll builds one node per entry
 * in the folder's project list through the NodeFactory, skipping entries the factory cannot build.
 * HasChildren answers for the folder as a whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.TcConnect.TcUi.VisualFolderTreeStructure
{
    class FolderProjectChildBuilder : NodeChildBuilderBase
    {
        public override ICollection<NodeBase> BuildAll(object parent, NodeFactory factory)
        {
            var children = new List<NodeBase>();

            var projectRoot = parent as ConnectedFolder;
            // A non-ConnectedFolder parent or a null project list gives an empty list.
            if (projectRoot?.ProjectList == null)
                return children;

            children.AddRange(projectRoot.ProjectList.Select(folder => factory.Build(folder)).Where(node => node != null));

            return children;
        }

        public override Type ParentType
        {
            get { return typeof(ConnectedFolder); }
        }

        public override bool HasChildren(object parent, NodeFactory factory)
        {
            var projectFolder = parent as ConnectedFolder;
            // True when either the project list or the folder list has entries, so a folder
            // holding only subfolders still counts as having children even though BuildAll here
            // would return nothing for it.
            return projectFolder != null
                && ((projectFolder.ProjectList != null && projectFolder.ProjectList.Any())
                    || (projectFolder.FolderList != null && projectFolder.FolderList.Any()));
        }
    }
}
