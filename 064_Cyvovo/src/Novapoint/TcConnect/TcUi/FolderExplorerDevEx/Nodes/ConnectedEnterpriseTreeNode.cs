/*
 * Represents a connected enterprise as the root node of the folder explorer tree, wrapping the
 * model object passed in as the tag. The static constructor registers the shared project image,
 * and each instance subscribes to its model's PropertyChanged so that any model change refreshes
 * the children and notifies the tree. GetChildren builds site nodes and then folder nodes from the
 * model's Children list and caches them in m_children. HasChildren answers from the raw Children
 * count, so the tree can show an expander before any child node exists.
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
    internal class ConnectedEnterpriseTreeNode : TreeNodeBase
    {
        #region member

        /// <summary>
        /// Image key string shared with the project and site nodes; RegisterImages checks for it
        /// before adding, so it is registered only once.
        /// </summary>
        public const string ImageProject = "Project_16";

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the ConnectedEnterpriseTreeNode class.
        /// </summary>
        /// <param name="tag">The object associated with this node in the TreeView</param>
        public ConnectedEnterpriseTreeNode(object tag)
            : base(tag)
        {
            // Subscribes to the wrapped model at once, so the tag must be a non-null
            // ConnectedEnterprise or construction throws.
            RegisterEvents();
        }

        #endregion

        #region method

        static ConnectedEnterpriseTreeNode()
        {
            // Runs once per type before first use, with InitImages called ahead of RegisterImages,
            // which looks up Images.Keys.
            InitImages();

            RegisterImages();
        }


        private void RegisterEvents()
        {
            ConnectedEnterprise.PropertyChanged += RemoteEnterprise_PropertyChanged;
        }

        private void UnRegisterEvents()
        {
            ConnectedEnterprise.PropertyChanged -= RemoteEnterprise_PropertyChanged;
        }

        private void RemoteEnterprise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change, whatever its name, triggers a refresh of the children followed
            // by a change notification.
            RefreshChildren();

            NotifyChanged();
        }

        /// <summary>
        /// No lazy loading, all children are loaded when the model is loaded
        /// </summary>
        /// <returns></returns>
        public override BindingList<TreeNodeBase> GetChildren()
        {
            // m_children comes from the base class and may still be unset on the first call.
            if (m_children == null)
            {
                m_children = new BindingList<TreeNodeBase>();
            }

            // Child nodes are built only while the list is empty; once filled, later calls return
            // the same cached list.
            if (!m_children.Any())
            {

                // With no model children the empty list is returned unchanged, so a later call
                // tries again.
                if (ConnectedEnterprise.Children == null || !ConnectedEnterprise.Children.Any())
                    return m_children;

                // first get all the sites because we need it
                IEnumerable<ConnectedObject> sites = ConnectedEnterprise.Children.Where(obj => obj.ObjectTypeIdentifier == "Site");
                if (sites != null && sites.Any())
                {
                    foreach (var obj in sites)
                    {
                        // Example: Children [Folder A, Site B, Item C] gives Site B, then Folder
                        // A; children with any other type identifier, like Item C, get no node.
                        ConnectedSiteTreeNode remoteSiteTreeNode = new ConnectedSiteTreeNode(obj);
                        m_children.Add(remoteSiteTreeNode);
                    }
                }

                // add also directly enterprise folders
                IEnumerable<ConnectedObject> folders = ConnectedEnterprise.Children.Where(obj => obj.ObjectTypeIdentifier == "Folder");
                if (folders != null && folders.Any())
                {
                    foreach (var obj in folders)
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

        public ConnectedEnterprise ConnectedEnterprise
        {
            // A direct cast of Tag: a null Tag yields null, and a Tag of any other type throws
            // InvalidCastException.
            get { return (ConnectedEnterprise)Tag; }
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
                if (ConnectedEnterprise == null)
                    return string.Empty;

                return ConnectedEnterprise.Name;
            }
        }
        
        public override string ToolTip
        {
            get
            {
                // Two resource strings joined by the platform newline; the project and site nodes
                // show the same text.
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
            // Images is static on the base class, so this check also sees the key when the project
            // or site node class added it first.
            if (!Images.Keys.Contains(ImageProject))
            {
                RegisterImageKey(ImageProject, ConfigurationResources.Project_16);
                NotifyImageAdded();
            }
        }

        #endregion

        public override bool HasChildren()
        {
            if (ConnectedEnterprise == null)
                return false;

            // Counts every child regardless of type, so a model holding only children that are
            // neither sites nor folders reports true while GetChildren returns an empty list.
            if (ConnectedEnterprise.Children != null && ConnectedEnterprise.Children.Count > 0)
                return true;
            return false;
        }

        public override string ImageKey => ImageProject;
    }
}
