/*
 * Supplies the child nodes of a ConnectedFolder tree node from its folder list. BuildAll turns
 * each subfolder into a node through the shared NodeFactory, while HasChildren only checks that a
 * subfolder exists and builds nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.TcConnect.TcUi.VisualFolderTreeStructure
{
    class FolderFolderChildBuilder : NodeChildBuilderBase
    {
        public override ICollection<NodeBase> BuildAll(object parent, NodeFactory factory)
        {
            var children = new List<NodeBase>();

            var projectRoot = parent as ConnectedFolder;
            // A parent that is not a ConnectedFolder, or has a null folder list, yields an empty
            // list, never null.
            if (projectRoot?.FolderList == null)
                return children;

            // Folders the factory returns null for are dropped, so three folders with one
            // unbuildable give two nodes.
            children.AddRange(projectRoot.FolderList.Select(folder => factory.Build(folder)).Where(node => node != null));

            return children;
        }

        public override Type ParentType
        {
            get { return typeof(ConnectedFolder); }
        }

        public override bool HasChildren(object parent, NodeFactory factory)
        {
            var projectFolder = parent as ConnectedFolder;
            return projectFolder != null && projectFolder.FolderList != null && projectFolder.FolderList.Any();
        }
    }
}
