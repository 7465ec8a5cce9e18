using System;
using System.ComponentModel;
using System.Linq;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx;
using Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx.Nodes;
using Cyvovo.Novapoint.UI;

namespace Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx.Nodes
{
    /// <summary>
    /// The ProjectRootTreeNode is used in the 'new' Folderexplorer structure
    /// </summary>
    class ProjectRootTreeNode : TreeNodeBase
    {
        #region Constructor

        public ProjectRootTreeNode(object tag)
            : base(tag)
        {
            RegisterEvents();
        }

        #endregion Constructor

        #region Properties

        public ProjectRoot ProjectRoot => (ProjectRoot)Tag;

        #endregion Properties

        #region Events

        private void RegisterEvents()
        {
            ProjectRoot.PropertyChanged += ProjectRoot_PropertyChanged;
        }

        private void UnRegisterEvents()
        {
            ProjectRoot.PropertyChanged -= ProjectRoot_PropertyChanged;
        }

        private void ProjectRoot_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of ConnectedChildrenList triggers a repaint; the child list itself is
            // not rebuilt here.
            if (e.PropertyName == nameof(ProjectRoot.ConnectedChildrenList))
            {
                NotifyChanged();
            }
        }

        #endregion Events

        #region Overrides
        public override BindingList<TreeNodeBase> GetChildren()
        {
            if (m_children == null)
            {
                m_children = new BindingList<TreeNodeBase>();
            }

            // The list is filled only while empty, so later calls return the cached nodes until
            // RefreshChildren clears them.
            if ( !m_children.Any())
            {
                //Projects
                var projects = ProjectRoot.Children.Where(obj => obj.ObjectTypeIdentifier == "Project");
                if (projects != null)
                {
                    foreach (var project in projects)
                    {
                        TreeNodeBase _node = null;

                        //Distinguish between a normal project and a TC project
                        if (project is ConnectedProject cp && cp.IsTcProject)
                        {
                            _node = new ConnectedTcProjectTreeNode(project);
                        }
                        else
                        {
                            _node = new ConnectedProjectTreeNode(project);
                        }

                        m_children.Add(_node);
                    }
                }

                var enterprises = ProjectRoot.Children.Where(obj => obj.ObjectTypeIdentifier == "Enterprise");
                if (enterprises != null)
                {
                    foreach (var enterprise in enterprises)
                    {
                        var projectListTreeNode = new ConnectedEnterpriseTreeNode(enterprise);
                        m_children.Add(projectListTreeNode);
                    }
                }

                var sites = ProjectRoot.Children.Where(obj => obj.ObjectTypeIdentifier == "Site");
                if (sites != null)
                {
                    foreach (var site in sites)
                    {
                        var siteTreeNode = new ConnectedSiteTreeNode(site);
                        m_children.Add(siteTreeNode);
                    }
                }
                // Where clauses never return null, so these null checks never skip a group; an
                // empty group simply adds nothing.
                var folders = ProjectRoot.Children.Where(obj => obj.ObjectTypeIdentifier == "Folder");
                if (folders == null)
                {
                    return m_children;
                }

                foreach (var folder in folders)
                {
                    var folderTreeNode = new ConnectedFolderTreeNode(folder);
                    m_children.Add(folderTreeNode);
                }
            }

            return m_children;
        }

        public override bool AutoExpand => true;
        public override string DisplayText
        {
            get
            {
                // A null root shows the fixed text "ProjectRoot" instead of failing.
                if (ProjectRoot == null)
                    return "ProjectRoot";
                return ProjectRoot.Name;
            }
        }
        public override string ToolTip
        {
            get
            {
                var toolTip = Properties.Resources.RemoteProjectRootNodeToolTipNode + Environment.NewLine;
                toolTip += Properties.Resources.RemoteProjectRootNodeToolTip;
                return toolTip;
            }
        }

        /// <summary>
        /// Children are ordered by SortKey first and by display text among equal keys.
        /// </summary>
        public override ChildSortType ChildrenSortType => ChildSortType.SortKeyThenText;

        public override string ImageKey => "ProjectRoot_16";

        #endregion Overrides
    }
}
