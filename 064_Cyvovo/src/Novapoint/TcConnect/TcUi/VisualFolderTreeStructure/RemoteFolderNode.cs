/*
 * Tree node for a ConnectedFolder in the remote folder tree. It subscribes to the folder's
 * PropertyChanged events and calls NotifyChanged when the "FolderFolderList" property changes. It
 * unsubscribes with the same handler when event handlers are unregistered. It shows the folder's
 * name as its label, a closed-folder icon, and an open-folder icon when selected. It opens
 * expanded and sorts its children alphabetically.
 */
using System;
using System.ComponentModel;

using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.TcConnect.TcUi.VisualFolderTreeStructure
{
    class RemoteFolderNode : NodeBase
    {
        /// <summary>
        /// The folder this node displays; Text reads its name.
        /// </summary>
        private ConnectedFolder m_RemoteFolder;

        public RemoteFolderNode(ConnectedFolder remoteFolder)
            : base(remoteFolder)
        {
            m_RemoteFolder = remoteFolder;
        }
        public override bool AutoExpand
        {
            get
            {
                // Folder nodes start expanded.
                return true;
            }
        }
        protected override void RegisterEventHandlers(object tag)
        {
            base.RegisterEventHandlers(tag);

            // A tag that is not a ConnectedFolder gets no subscription.
            var _list = tag as ConnectedFolder;
            if (_list == null)
                return;

            // This subscription is matched by the removal in UnregisterEventHandlers; without that
            // removal the folder would keep calling back into this node.
            _list.PropertyChanged += RemoteFolder_PropertyChanged;
        }
        void RemoteFolder_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to "FolderFolderList" reaches NotifyChanged; a change to any other
            // property, such as the name, is ignored here.
            if (e.PropertyName == "FolderFolderList")
                NotifyChanged();
        }

        protected override void UnregisterEventHandlers(object tag)
        {
            base.UnregisterEventHandlers(tag);

            // The same type check as at registration, so only a handler that was actually added
            // gets removed.
            var _list = tag as ConnectedFolder;
            if (_list == null)
                return;

            _list.PropertyChanged -= RemoteFolder_PropertyChanged;
        }

        public override string Text
        {
            get
            {
                // A null folder gives an empty label.
                return m_RemoteFolder == null ? "" : m_RemoteFolder.Name;
            }
            // Setting the text has no effect.
            set
            {
            }
        }

        public override string ToolTip
        {
            get
            {
                // The two tooltip resources appear on separate lines.
                return Properties.Resources.RemoteFolderToolTipFolder
                    + System.Environment.NewLine
                    + Properties.Resources.RemoteFolderToolTip;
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
            // Registers both image keys this node returns, closed for the normal state and open
            // for the selected state.
            RegisterImageKey("folderClosed_16", ConfigurationResources.folderClosed_16);
            RegisterImageKey("folderOpen_16", ConfigurationResources.folderOpen_16);
        }

        public override string ImageKey
        {
            get { return "folderClosed_16"; }
        }

        public override string SelectedImageKey
        {
            get { return "folderOpen_16"; }
        }
    }
}
