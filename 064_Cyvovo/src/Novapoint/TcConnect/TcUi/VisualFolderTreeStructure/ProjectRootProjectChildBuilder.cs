using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.UI.VisualNodes;


namespace Cyvovo.Novapoint.TcConnect.TcUi.VisualFolderTreeStructure
{
    class ProjectRootProjectChildBuilder : NodeChildBuilderBase
    {
        /// <summary>
        /// Adds the top-level projects below the root.
        /// </summary>
        public override ICollection<NodeBase> BuildAll(object parent, NodeFactory factory)
        {
            var children = new List<NodeBase>();

            var projectRoot = parent as ProjectRoot;
            if (projectRoot == null)
                return children;

            // ProjectList is not checked for null here, unlike the other child builders.
            children.AddRange(projectRoot.ProjectList.Select(project => factory.Build(project)).Where(node => node != null));

            return children;
        }

        public override Type ParentType
        {
            get { return typeof(ProjectRoot); }
        }

        /// <summary>
        /// True only when the root holds at least one project.
        /// </summary>
        public override bool HasChildren(object parent, NodeFactory factory)
        {
            var projectRoot = parent as ProjectRoot;
            return projectRoot != null && projectRoot.ProjectList.Any();
        }
    }
}
