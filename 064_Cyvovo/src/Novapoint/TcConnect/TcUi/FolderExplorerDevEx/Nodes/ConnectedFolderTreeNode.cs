/*
 * Represents a connected folder in the explorer tree, wrapping the ConnectedFolder passed as the
 * tag. The static constructor registers the closed and open folder images, and each instance
 * listens to its model's PropertyChanged so that a change refreshes its children and notifies the
 * tree. GetChildren turns the model's Project children into project nodes and its Folder children
 * into nested folder nodes. Folders can therefore nest to any depth, with each level built only
 * when its own GetChildren is called. ImageKey and SecondaryImageKey supply the closed and open
 * images.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx.Nodes
{
    internal class ConnectedFolderTreeNode : TreeNodeBase
    {
        #region member

        /// <summary>
        /// Keys for the closed and open folder images; ImageKey returns the first and
        /// SecondaryImageKey the second.
        /// </summary>
        public const string ImageFolderClosed = "folderClosed_16";
        public const string ImageFolderOpen = "folderOpen_16";

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the ConnectedFolderTreeNode class.
        /// </summary>
        /// <param name="tag">The object associated with this node in the TreeView</param>
        public ConnectedFolderTreeNode(object tag)
            : base(tag)
        {
            // Subscribing here means the tag must be a non-null ConnectedFolder, otherwise
            // construction throws.
            RegisterEvents();
        }

        #endregion

        #region method

        static ConnectedFolderTreeNode()
        {
            // Runs once per type before first use, with InitImages ahead of RegisterImages.
            InitImages();

            RegisterImages();
        }

        private void RegisterEvents()
        {
            ConnectedFolder.PropertyChanged += RemoteFolder_PropertyChanged;
        }

        private void UnRegisterEvents()
        {
            ConnectedFolder.PropertyChanged -= RemoteFolder_PropertyChanged;
        }

        private void RemoteFolder_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts to every property change, whatever its name, by refreshing the children and
            // then notifying the tree.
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

            // Builds nodes only while the cached list is empty; a filled list is returned as it
            // is.
            if (!m_children.Any())
            {
                // A null or empty model list leaves m_children empty and returns it, so a later
                // call tries again.
                if (ConnectedFolder.Children == null || !ConnectedFolder.Children.Any())
                    return m_children;

                // first get all the sub projects
                IEnumerable<ConnectedObject> subProjects = ConnectedFolder.Children.Where(obj => obj.ObjectTypeIdentifier == "Project");
                if (subProjects != null && subProjects.Any())
                {
                    foreach (var obj in subProjects)
                    {
                        // Projects are added first and folders second, each group in the model's
                        // order; children of other types get no node.
                        ConnectedProjectTreeNode remoteProjectTreeNode = new ConnectedProjectTreeNode(obj);
                        m_children.Add(remoteProjectTreeNode);
                    }
                }


                // add also the sub folders
                IEnumerable<ConnectedObject> subFolders = ConnectedFolder.Children.Where(obj => obj.ObjectTypeIdentifier == "Folder");
                if (subFolders != null && subFolders.Any())
                {
                    foreach (var obj in subFolders)
                    {
                        // Each nested folder gets its own node of this class, which builds its
                        // children only when its own GetChildren is called.
                        ConnectedFolderTreeNode remoteFolderTreeNode = new ConnectedFolderTreeNode(obj);
                        m_children.Add(remoteFolderTreeNode);
                    }

                }

            }
            return m_children;
        }

        #endregion

        #region properties

        public ConnectedFolder ConnectedFolder
        {
            // A direct cast of Tag: a null Tag gives null, and any other type throws
            // InvalidCastException.
            get { return (ConnectedFolder)Tag; }
        }

        public override bool AutoExpand => true;

        private void ConnectedFolder_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Acts only on the property named FolderFolderList; all other property names are
            // ignored.
            if (e.PropertyName == "FolderFolderList")
            {
                NotifyChanged();
            }
        }

        /// <summary>
        /// Gets the text that is shown within the node.
        /// </summary>
        public override string DisplayText
        {
            get
            {
                if (ConnectedFolder == null)
                    return string.Empty;

                return ConnectedFolder.Name;
            }
        }

        public override string ToolTip
        {
            get
            {
                // Two folder resource strings joined by the platform newline.
                string tooltip = Resources.RemoteFolderToolTipFolder + System.Environment.NewLine;
                tooltip += Resources.RemoteFolderToolTip;
                return tooltip;
            }
        }

        public override ChildSortType ChildrenSortType
        {
            get { return ChildSortType.Text; }
        }

        #endregion

        #region Image

        public static void RegisterImages()
        {
            // Registers both folder keys on every call without first checking Images, unlike the
            // project-image registration in the other node classes.
            RegisterImageKey(ImageFolderClosed, ConfigurationResources.folderClosed_16);
            RegisterImageKey(ImageFolderOpen, ConfigurationResources.folderOpen_16);
            NotifyImageAdded();
        }

        #endregion

        public override bool HasChildren()
        {
            if (ConnectedFolder == null)
                return false;
            // Counts all children whatever their type identifier, so the result can be true even
            // when GetChildren builds no node.
            if (ConnectedFolder.Children != null && ConnectedFolder.Children.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Gets the key accessing the small image associated with this node.
        /// </summary>
        public override string ImageKey => ImageFolderClosed;

        /// <summary>
        /// The open-folder image, paired with the closed-folder image returned by ImageKey.
        /// </summary>
        public override string SecondaryImageKey => ImageFolderOpen;
    }
}
