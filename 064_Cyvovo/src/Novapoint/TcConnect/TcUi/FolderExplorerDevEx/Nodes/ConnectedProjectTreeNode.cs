/*
 * Represents a connected project in the explorer tree, wrapping the ConnectedProject passed as the
 * tag. A project node can hold sub-projects and folders, each turned into its own node type, so
 * projects nest inside projects and folders to any depth. The static constructor registers the
 * shared project image once, and each instance subscribes to its model's PropertyChanged so that
 * any change refreshes its children and notifies the tree. Children are built into the cached
 * m_children list and are reused while that list is non-empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx.Nodes
{
    internal class ConnectedProjectTreeNode : TreeNodeBase
    {
        #region member

        /// <summary>
        /// Same key string as the enterprise and site nodes; whichever class registers it first
        /// adds the image.
        /// </summary>
        public const string ImageProject = "Project_16";

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the ConnectedProjectTreeNode class.
        /// </summary>
        /// <param name="tag">The object associated with this node in the TreeView</param>
        public ConnectedProjectTreeNode(object tag)
            : base(tag)
        {
            // The tag must be a non-null ConnectedProject, since subscribing dereferences it here.
            RegisterEvents();
        }

        #endregion

        #region method

        static ConnectedProjectTreeNode()
        {
            // Runs once per type before first use, with InitImages called before RegisterImages.
            InitImages();

            RegisterImages();
        }


        private void RegisterEvents()
        {
            ConnectedProject.PropertyChanged += RemoteProject_PropertyChanged;
        }

        private void UnRegisterEvents()
        {
            ConnectedProject.PropertyChanged -= RemoteProject_PropertyChanged;
        }

        private void RemoteProject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change refreshes the children and then notifies the tree.
            RefreshChildren();

            NotifyChanged();
        }

        /// <summary>
        /// No lazy loading, all children are loaded when the model is loaded
        /// </summary>
        /// <returns></returns>
        public override BindingList<TreeNodeBase> GetChildren()
        {
            if (m_children == null)
            {
                m_children = new BindingList<TreeNodeBase>();
            }

            // Nodes are created only while the list is empty; afterwards the cached list is
            // returned.
            if (!m_children.Any())
            {
                // No model children means the empty list is returned and a later call rebuilds.
                if (ConnectedProject.Children == null || !ConnectedProject.Children.Any())
                    return m_children;

                // first get all the sub projects
                IEnumerable<ConnectedObject> subProjects = ConnectedProject.Children.Where(obj => obj.ObjectTypeIdentifier == "Project");
                if (subProjects != null && subProjects.Any())
                {
                    foreach (var obj in subProjects)
                    {
                        // Sub-projects come first, as nodes of this same class, each building its
                        // own children on demand.
                        ConnectedProjectTreeNode remoteProjectTreeNode = new ConnectedProjectTreeNode(obj);
                        m_children.Add(remoteProjectTreeNode);
                    }
                }

                // add also the project folders
                var subFolders = ConnectedProject.Children.Where(obj => obj.ObjectTypeIdentifier == "Folder").ToList();
                // ToList runs the folder filter once, so Any and the loop read the same snapshot.
                if (subFolders != null && subFolders.Any())
                {
                    foreach (var obj in subFolders)
                    {
                        ConnectedFolderTreeNode remoteFolderTreeNode = new ConnectedFolderTreeNode(obj);
                        m_children.Add(remoteFolderTreeNode);
                    }

                }

            }
            return m_children;
        }

        #endregion

        #region properties

        public ConnectedProject ConnectedProject
        {
            // A direct cast: a null Tag gives null, and another type throws InvalidCastException.
            get { return (ConnectedProject)Tag; }
        }

        public override bool AutoExpand
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the text that is shown within the node.
        /// </summary>
        public override string DisplayText
        {
            get
            {
                if (ConnectedProject == null)
                    return string.Empty;

                return ConnectedProject.Name;
            }
        }

        public override string ToolTip
        {
            get
            {
                // Uses the same two resource strings as the enterprise and site nodes, joined by
                // the platform newline.
                string tooltip = Resources.RemoteProjectRootNodeToolTipNode + System.Environment.NewLine;
                tooltip += Resources.RemoteProjectRootNodeToolTip;
                return tooltip;
            }
        }

        public override ChildSortType ChildrenSortType
        {
            get { return ChildSortType.Text; }
        }

        #endregion

        #region Image

        protected static void RegisterImages()
        {
            // The key is shared through the static Images, so this skips registration when the
            // enterprise or site node added it first.
            if (!Images.Keys.Contains(ImageProject))
            {
                RegisterImageKey(ImageProject, ConfigurationResources.Project_16);
                NotifyImageAdded();
            }
        }

        #endregion

        public override bool HasChildren()
        {
            if (ConnectedProject == null)
                return false;
            // True for any child at all, including types that GetChildren skips.
            if (ConnectedProject.Children != null && ConnectedProject.Children.Count > 0)
                return true;
            return false;
        }

        public override string ImageKey => ImageProject;
    }
}
