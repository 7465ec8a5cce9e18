/*
 * Shows a connected project, held in Tag as a ConnectedProject, as an auto-expanding explorer node
 * with a hard hat icon. The static constructor makes sure the shared image table exists and
 * registers the icon once for all instances, along with the grayscale inactive copy that
 * RegisterImageKey adds. Each instance listens to its project's PropertyChanged. Any change clears
 * and rebuilds the child list and raises the static Changed event. Children are built lazily from
 * the project's own children: nested project nodes of this same class, then folder nodes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Remoting.Proxies;
using log4net;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx.Nodes
{
    class ConnectedTcProjectTreeNode : TreeNodeBase
    {
        /// <summary>
        /// RegisterImageKey also stores a grayscale copy of this image under this key plus the
        /// "_inactive" suffix.
        /// </summary>
        public const string ImageTCProject = "Project_Hat_16";

        #region Constructors

#pragma warning disable 612

        public ConnectedTcProjectTreeNode(object tag)
            : base(tag)
        {
            // Subscribing here casts Tag through ConnectedProject, so the tag passed to the
            // constructor must already be a non-null ConnectedProject.
            RegisterEvents();
        }

        static ConnectedTcProjectTreeNode()
        {
            // InitImages must run first, because RegisterImages reads Images.Keys and would throw
            // while the shared dictionary is still null.
            InitImages();
            RegisterImages();
        }

#pragma warning restore 612

        #endregion Constructors

        #region Events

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
            // RefreshChildren in the base clears the list before calling GetChildren. Without that
            // clear, the empty-list guard in GetChildren would keep the old nodes.
            RefreshChildren();
            NotifyChanged();
        }

        #endregion Events

        #region Public methods

        public override BindingList<TreeNodeBase> GetChildren()
        {
            if (m_children == null)
            {
                m_children = new BindingList<TreeNodeBase>();
            }

            // Nodes are built only while the list is empty, so later calls return the cached nodes
            // until RefreshChildren clears them.
            if (!m_children.Any())
            {
                if (ConnectedProject.Children == null || !ConnectedProject.Children.Any())
                {
                    return m_children;
                }

                // Children whose ObjectTypeIdentifier is "Project" become nodes of this same class
                // and are added before folders. Children of any type other than Project or Folder
                // get no node.
                var projects = ConnectedProject.Children?.Where(obj => obj.ObjectTypeIdentifier == "Project");
                if (projects != null && projects.Any())
                {
                    foreach (var childProject in projects)
                    {
                        var projectTreeNode = new ConnectedTcProjectTreeNode(childProject);
                        m_children.Add(projectTreeNode);
                    }
                }

                var projectFolders = ConnectedProject.Children.Where(obj => obj.ObjectTypeIdentifier == "Folder")?.ToList();
                if (projectFolders == null || !projectFolders.Any())
                {
                    return m_children;
                }

                foreach (var folder in projectFolders)
                {
                    var folderTreeNode = new ConnectedFolderTreeNode(folder);
                    m_children.Add(folderTreeNode);
                }
            }

            return m_children;
        }

        #endregion Public methods

        #region Properties

        public ConnectedProject ConnectedProject => (ConnectedProject)Tag;

        public override bool AutoExpand
        {
            get
            {
                return true;
            }
        }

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
                // The tooltip is two resource strings joined by a line break.
                var toolTip = Resources.RemoteProjectRootNodeToolTipNode + Environment.NewLine;
                toolTip += Resources.RemoteProjectRootNodeToolTip;
                return toolTip;
            }
        }

        public override ChildSortType ChildrenSortType
        {
            get
            {
                return ChildSortType.Text;
            }
        }
        #endregion Properties

        #region Private methods

        protected static void RegisterImages()
        {
            //Set up the images to be displayed
            if (!Images.Keys.Contains(ImageTCProject))
            {
                var im = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create();
                Image im_im = im.ConvertSvgToBitmap_FromResource("hard_hat_svg", ConfigurationResources.hard_hat_svg, 16, 16);
                RegisterImageKey(ImageTCProject, im_im);
                NotifyImageAdded();
            }
        }

        #endregion Private methods

        public override bool HasChildren()
        {
            if (ConnectedProject == null)
            {
                return false;
            }

            // This counts every child regardless of type, without the Project and Folder filter
            // that GetChildren applies.
            if (ConnectedProject.Children != null && ConnectedProject.Children.Count > 0)
            {
                return true;
            }

            return false;
        }

        public override string ImageKey
        {
            get
            {
                return ImageTCProject;
            }
        }
    }
}
