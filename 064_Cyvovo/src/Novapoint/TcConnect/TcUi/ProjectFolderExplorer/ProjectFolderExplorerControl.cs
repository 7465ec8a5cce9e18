using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.TcConnect.TcUi.VisualFolderTreeStructure;

namespace Cyvovo.Novapoint.TcConnect.TcUi.ProjectFolderExplorer
{
    /// <summary>
    /// Tree of connected projects and folders that raises SelectedProjectChanged or
    /// SelectedFolderChanged when a left click lands on a project or folder node.
    /// </summary>
    public class ProjectFolderExplorerControl : VisualNodesTreeControl
    {
        private ConnectedProject m_SelectedProject;
        private ConnectedFolder m_SelectedFolder;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Default row height in pixels; DesiredNodeHeight reads and writes this field.
        /// </summary>
        private int m_DesiredNodeHeight = 32;

        public event SelectedProjectEventHandler SelectedProjectChanged;
        public event SelectedFolderEventHandler SelectedFolderChanged;

        public ProjectFolderExplorerControl()
        {
            InitializeComponent();
            InitializeProjectExplorer();
        }

        private void InitializeProjectExplorer()
        {
            ShowTreeButtons = true;
            ShowTreeLines = false;
            AllowMultipleSelection = true;

            RowHighlightType = Divelements.SandGrid.RowHighlightType.GridNode;
            ArrowAsExpandButton = true;





            // Builders are registered before child builders, and both are in place before any node
            // is built.
            InitializeBuilders();
            InitializeChildBuilders();
            InitializeActions();
        }

        private void InitializeBuilders()
        {

            NodeFactory.Builders.Add(new ProjectRootNodeBuilder());
            NodeFactory.Builders.Add(new RemoteProjectNodeBuilder());
            NodeFactory.Builders.Add(new RemoteFolderNodeBuilder());
        }

        private void InitializeChildBuilders()
        {
            NodeFactory.ChildBuilders.Add(new ProjectRootProjectChildBuilder());
            NodeFactory.ChildBuilders.Add(new ProjectFolderChildBuilder());
            NodeFactory.ChildBuilders.Add(new ProjectProjectChildBuilder());
            NodeFactory.ChildBuilders.Add(new FolderFolderChildBuilder());
            NodeFactory.ChildBuilders.Add(new FolderProjectChildBuilder());
        }

        private void InitializeActions()
        {
        }

        /// <summary>
        /// Only left clicks report a selection. When several rows are selected, the last row in
        /// SelectedElements decides what is reported.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            NodeBase Node = null;

            // With nothing selected there is no node to read, so nothing is raised.
            if (SelectedElements.Count == 0)
            {
                return;
            }

            if (SelectedElements.Count > 0)
            {
                foreach (Divelements.SandGrid.GridRow visualNodeItem in SelectedElements)
                {
                    Node = GetRowNode(visualNodeItem);
                }
            }


            // A project tag is checked first and returns early, so a node is reported as a project
            // or a folder, never both. Tags of other types raise nothing.
            var p = Node.Tag as ConnectedProject;

            if (p != null)
            {
                // The stored project and folder are never cleared, so picking a folder leaves the
                // earlier project in m_SelectedProject.
                m_SelectedProject = p;
                NotifySelectedProjectPropertyChanged("SelectedProject");
                return;
            }

            var folder = Node.Tag as ConnectedFolder;

            if (folder != null)
            {
                m_SelectedFolder = folder;
                NotifySelectedFolderPropertyChanged("SelectedFolder");
                return;
            }
        }

        /// <summary>
        /// The event args carry the stored selection, not the property name's value. Nothing is
        /// raised when there are no subscribers.
        /// </summary>
        public void NotifySelectedProjectPropertyChanged(string propertyName)
        {
            if (SelectedProjectChanged != null)
                SelectedProjectChanged(this, new SelectedProjectEventArgs(propertyName, m_SelectedProject));
        }

        public void NotifySelectedFolderPropertyChanged(string propertyName)
        {
            if (SelectedFolderChanged != null)
                SelectedFolderChanged(this, new SelectedFolderEventArgs(propertyName, m_SelectedFolder));
        }


        public override int DesiredNodeHeight
        {
            get => m_DesiredNodeHeight;
            set => m_DesiredNodeHeight = value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
