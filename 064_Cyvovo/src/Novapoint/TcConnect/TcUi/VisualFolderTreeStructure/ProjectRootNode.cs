using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.TcConnect.TcUi.VisualFolderTreeStructure
{
    /// <summary>
    /// Top node of the remote project tree. It always opens on load and sorts its children by name.
    /// </summary>
    class ProjectRootNode : NodeBase
    {
        private ProjectRoot m_ProjectRoot;

        public ProjectRootNode(ProjectRoot projectRoot)
            : base(projectRoot)
        {
            m_ProjectRoot = projectRoot;
        }

        public override bool AutoExpand
        {
            get
            {
                return true;
            }
        }

        protected override void RegisterEventHandlers(object tag)
        {
            base.RegisterEventHandlers(tag);

            var _list = tag as ProjectRoot;
        }

        protected override void UnregisterEventHandlers(object tag)
        {
            base.UnregisterEventHandlers(tag);

            var projectRoot = tag as ConnectedProject;
        }

        public override string Text
        {
            get
            {
                // An empty string rather than null is shown when no root is set.
                return m_ProjectRoot == null ? "" : m_ProjectRoot.Name;
            }
            set
            {
            }
        }

        /// <summary>
        /// Two resource lines joined by the platform line break.
        /// </summary>
        public override string ToolTip
        {
            get
            {
                return Properties.Resources.RemoteProjectRootNodeToolTipNode
                    + System.Environment.NewLine
                    + Properties.Resources.RemoteProjectRootNodeToolTip;
            }
        }

        public override ChildSortType ChildrenSortType
        {
            get
            {
                return ChildSortType.SortAlphabetical;
            }
        }

        public override RenderHint RenderHint
        {
            get
            {
                return RenderHint.Default;
            }
        }

        /// <summary>
        /// Registers no image, so the "ProjectRoot_16" key has to be registered somewhere else for
        /// the icon to show.
        /// </summary>
        public override void RegisterImages()
        {
        }

        public override string ImageKey
        {
            get { return "ProjectRoot_16"; }
        }
    }
}
