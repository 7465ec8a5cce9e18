/*
 * Tree node for a ConnectedProject in the remote folder tree. It subscribes to the project's
 * PropertyChanged events and calls NotifyChanged when the "ProjectFolderList" or
 * "ProjectProjectList" property changes. It unsubscribes on unregistration. It shows the project's
 * name, a single project icon and a two-line tooltip, opens expanded and sorts its children
 * alphabetically.
 */
using System.ComponentModel;

using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.TcConnect.TcUi.VisualFolderTreeStructure
{
    class RemoteProjectNode : NodeBase
    {
        /// <summary>
        /// The project this node displays; Text reads its name.
        /// </summary>
        private ConnectedProject m_RemoteProject;

        public RemoteProjectNode(ConnectedProject remoteProject)
            : base(remoteProject)
        {
            m_RemoteProject = remoteProject;
        }
        public override bool AutoExpand
        {
            get
            {
                // Project nodes start expanded.
                return true;
            }
        }

        protected override void RegisterEventHandlers(object tag)
        {
            base.RegisterEventHandlers(tag);

            // Only a ConnectedProject tag gets the PropertyChanged handler.
            var _list = tag as ConnectedProject;
            if (_list == null)
                return;

            _list.PropertyChanged += RemoteProject_PropertyChanged;
        }
        void RemoteProject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Either list change calls NotifyChanged; other property names, such as the file
            // list's, do not.
            if (e.PropertyName == "ProjectFolderList")
                NotifyChanged();
            if (e.PropertyName == "ProjectProjectList")
                NotifyChanged();
        }

        protected override void UnregisterEventHandlers(object tag)
        {
            base.UnregisterEventHandlers(tag);

            // Mirrors the registration check so the handler is removed from the same kind of
            // object it was added to.
            var _list = tag as ConnectedProject;
            if (_list == null)
                return;

            _list.PropertyChanged -= RemoteProject_PropertyChanged;
        }

        public override string Text
        {
            get
            {
                // A null project shows an empty label.
                return m_RemoteProject == null ? "" : m_RemoteProject.Name;
            }
            // Assigned text is ignored; the label tracks the project's name.
            set
            {
            }
        }

        public override string ToolTip
        {
            get
            {
                // The two resource strings appear as two tooltip lines.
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

        public override void RegisterImages()
        {
            // Registers the "Project_16" key that ImageKey returns.
            RegisterImageKey("Project_16", ConfigurationResources.Project_16);
        }

        public override string ImageKey
        {
            get { return "Project_16"; }
        }
    }
}
