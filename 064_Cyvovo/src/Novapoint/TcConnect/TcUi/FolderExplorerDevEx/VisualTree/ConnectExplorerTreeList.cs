using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx.Nodes;

namespace Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx.VisualTree
{
    public class ConnectExplorerTreeList : TreeListBase
    {
        public ConnectExplorerTreeList()
        {
            InitializeComponent();

            InitiateColumns();

            RegisterActions();

            InitiateImages();

            InitializeEvents();

            InitializeClickAndEditEvents();

            InitiateConnectExplorerVirtual();

            // Starts with an empty id lookup; nodes are registered as they are added.
            m_NodeDictionary.Clear();
        }

        #region Static and instance data members

        private static DevExpress.Utils.ImageCollection Images;

        TreeListNode m_lastNode;
        bool m_LoadedProjectRoot;

        BindingList<ProjectRootTreeNode> m_ProjectRootList;

        #endregion Static and instance data members

        private void RegisterActions()
        {
            TreeNodeBase.ActionManager = ApplicationBase.Instance.ActionManager;
            //Always try to add any actions exposed by the this tree list
            ApplicationBase.Instance.ActionCreator.MakeActionsFromObject(this);
        }

        #region Initialization methods and stubs

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            HorzScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Always;
            VertScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Always;

            OptionsView.ShowColumns = false;
            OptionsView.ShowHorzLines = false;
            OptionsView.ShowIndicator = false;
            OptionsFilter.AllowAutoFilterConditionChange = DevExpress.Utils.DefaultBoolean.False;
            EnableDynamicLoading = true;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);
        }

        public void ClearTree()
        {
            m_LoadedProjectRoot = false;
            ClearNodes();
            FindFilterText = "";
        }

        /// <summary>
        /// Expands each child whose subtree matches the filter text, then repeats inside it, so
        /// only branches leading to matches are opened.
        /// </summary>
        void ExpandMatchingNodes(TreeListNode node, string filterText)
        {
            if (node != null)
                foreach (TreeListNode n in node.Nodes)
                {
                    var t = (TreeNodeBase)GetRow(n.Id);
                    if (t.ChildMatchesSearchString(filterText))
                    {
                        m_Log.DebugFormat("ExpandAtFilter node: {0}, text: {1}", t.DisplayText, filterText);
                        n.Expanded = true;
                        ExpandMatchingNodes(n, filterText);
                    }
                }
        }

        private static readonly ILog m_Log = LogManager.GetLogger(
                                                MethodBase.GetCurrentMethod().DeclaringType);

        private void VirtualExplorerTreeList_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            TreeListNode node = e.Node;
            int id = node.Id;
            TreeNodeBase businessNode = GetBusinessNode(id);

            if (businessNode != null)
            {
                // The edited text is written back to the business node, so the rename lives in the
                // model and not only in the cell.
                businessNode.DisplayText = e.Value.ToString();
            }
        }

        private void InitializeClickAndEditEvents()
        {
            Disposed += ConnectExplorerTreeList_Disposed;
            MouseClick += ConnectExplorer_MouseClick;
            CellValueChanged += VirtualExplorerTreeList_CellValueChanged;

            OptionsBehavior.EditorShowMode = TreeListEditorShowMode.MouseUp;
        }

        private void ConnectExplorer_RowClick(object sender, RowClickEventArgs e)
        {
            TreeListNode node = e.Node;
            var id = node.Id;
            m_SelectedNode = GetBusinessNode(id);
            // Editing is turned on or off per click, according to whether the clicked business
            // node allows renaming.
            OptionsBehavior.Editable = m_SelectedNode.CanRename();

            // A click on a new row only colours the focused row; a second click on the same row,
            // which can open the editor, adds cell borders to mark the cell as being edited.
            if (m_lastNode == null || (m_lastNode != null && node.Id != m_lastNode.Id))
            {
                Appearance.FocusedRow.BackColor = BrimetoColourDefinitions.BrimetoBluePale;
                Appearance.FocusedRow.ForeColor = BrimetoColourDefinitions.BrimetoBlack;

                Appearance.FocusedCell.BackColor = Appearance.FocusedRow.BackColor;
                Appearance.FocusedCell.ForeColor = Appearance.FocusedRow.ForeColor;
           
            }
            else
            {
                Appearance.FocusedCell.BackColor = BrimetoColourDefinitions.BrimetoBluePale;
                Appearance.FocusedCell.BorderColor = Color.Black;
                Appearance.FocusedRow.BorderColor = BrimetoColourDefinitions.BrimetoBluePale;
                Appearance.FocusedCell.ForeColor = BrimetoColourDefinitions.BrimetoBlack;
               
            }

            m_lastNode = node;
        }

        protected void ConnectExplorer_MouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (m_SelectedNode == null)
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                var obj = m_SelectedNode.Tag as ConnectedObject;
                if (obj == null)
                {
                    return;
                }

                // An object without an id cannot be placed in the tree, so both selections are
                // cleared and only the root change is announced.
                if (obj.Id == null)
                {
                    m_SelectedObject = null;
                    m_SelectedRootObject = null;
                    NotifySelectedRootObjectPropertyChanged();
                    return;
                }
                else if (obj != null)
                {

                    // The root is only looked up when the clicked object differs from the current
                    // child selection; clicking the same object again sends no root notification.
                    if (m_SelectedObject == null || (obj.Id != m_SelectedObject.Id))
                    {
                        var rootObj = GetRootObjectForSelectedObject(ref obj);
                        if (m_SelectedRootObject == null || (m_SelectedRootObject != null && m_SelectedRootObject.Id != rootObj.Id))
                        {
                            m_SelectedRootObject = rootObj;
                            NotifySelectedRootObjectPropertyChanged();
                        }
                    }
                }

                //if selected root is == selected child
                if (m_SelectedRootObject.Id != obj.Id)
                {
                    m_SelectedObject = obj;
                } else
                {
                    m_SelectedObject = null;
                }
                NotifySelectedChildObjectPropertyChanged();
            }
        }

        public event SelectedObjectEventHandler SelectedChildObjectChanged;

        public event SelectedObjectEventHandler SelectedRootObjectChanged;

        public void NotifySelectedRootObjectPropertyChanged()
        {
            SelectedRootObjectChanged(this, new SelectedObjectEventArgs(SELECTED_ROOT_OBJECT, m_SelectedRootObject));
        }

        public void NotifySelectedChildObjectPropertyChanged()
        {
            SelectedChildObjectChanged(this, new SelectedObjectEventArgs(SELECTED_CHILD_OBJECT, m_SelectedObject));
        }

        /// <summary>
        /// Walks up from the given node to the top, refreshing every ancestor backed by a business
        /// node, so parents that show data taken from their children are redrawn.
        /// </summary>
        public void RefreshThisAndParents(TreeListNode node)
        {
            while (node != null && node.TreeList != null)
            {
                if (node.TreeList.GetRow(node.Id) is TreeNodeBase t)
                {
                    RefreshNode(node);
                }

                node = node.ParentNode;
            }
        }

        #endregion Initialization methods and stubs

        #region Virtual specifics

        public bool ShowToolTips { get; private set; }

        void InitiateConnectExplorerVirtual()
        {
            TreeLevelWidth = 12;
            OptionsView.ShowColumns = true;
            OptionsView.ShowHorzLines = false;
            OptionsView.ShowVertLines = false;
            OptionsView.ShowIndicator = false;
            OptionsSelection.MultiSelect = false;

            OptionsMenu.ShowExpandCollapseItems = false;
            OptionsMenu.ShowAutoFilterRowItem = false;

            MinWidth = 100;
            OptionsView.FocusRectStyle = ((DrawFocusRectStyle)(DrawFocusRectStyle.None));
            OptionsFilter.ExpandNodesOnFiltering = false;
            OptionsFilter.FilterMode = FilterMode.FilterWithFind;
            
            OptionsCustomization.UseAdvancedCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
            OptionsCustomization.AllowQuickHideColumns = true;
            SetGridColours(Color.White, Color.White, BrimetoColourDefinitions.BrimetoBluePale, BrimetoColourDefinitions.BrimetoBlack);
        }

        void InitiateImages()
        {
           
            // The image stores are shared by all instances and created only once; later instances
            // reuse them.
            if (TreeNodeBase.Images == null)
            {
                TreeNodeBase.Images = new Dictionary<String, Image>();
            }

            if (Images == null)
            {
                Images = new ImageCollection();
            }

            // The icon size is scaled from 16 pixels to the control's DPI; because the collection
            // is static, the most recently created tree sets the size for all of them.
            Images.ImageSize = new Size(ScaleHelper.ScaleValue(16, DeviceDpi), ScaleHelper.ScaleValue(16, DeviceDpi));

            StateImageList = Images;
            RefreshImages();
        }

        public static DevExpress.Utils.ImageCollection Additional_images = null;

        /// <summary>
        /// Images are collected from the shared node image dictionary into the static collection;
        /// keys already present are skipped, so calling this again only adds new images.
        /// </summary>
        public void RefreshImages()
        {
           
            if (Images == null)
            {
                Images = new ImageCollection();
            }

            foreach (var pair in TreeNodeBase.Images)
            {
                //If we already have the image skip it
                if (!Images.Images.Keys.Contains(pair.Key))
                {
                    Images.AddImage(pair.Value, pair.Key);
                }
            }
        }

        void InitiateColumns()
        {
            BeginUpdate();
          
            TreeListColumn tlc = new TreeListColumn
            {
                Caption = Resources.ConnectExplorer,
                FieldName = m_treeColumnName,
                Visible = true,
                VisibleIndex = 0,
                Width = 200,
                MinWidth = 100,
                MaxWidth = 2000,
                OptionsColumn =
        {
            AllowMoveToCustomizationForm = false,
            AllowMove = false,
            AllowEdit = false,
            AllowSize = true,
            AllowSort = false
		},
                OptionsFilter =
                {
                    AllowFilter = false,
                    FilterPopupMode = FilterPopupMode.CheckedList,
                    AutoFilterCondition = DevExpress.XtraTreeList.Columns.AutoFilterCondition.Contains
                },
                SortOrder = System.Windows.Forms.SortOrder.Ascending,
                SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText
            };          

            Columns.Add(tlc);
            EndUpdate();
        }
        protected override void OnAfterChangeExpanded(TreeListNode node)
        {
            base.OnAfterChangeExpanded(node);
        }
       

        private void SetGridColours(Color gridBackgroundColour, Color rowBackgroundColour, Color selectedRowBackgroundColour, Color rowForeColour)
        {
            // Grid container colours
            Appearance.Empty.BackColor = gridBackgroundColour;

            // Normal row colours
            Appearance.Row.BackColor = rowBackgroundColour;

            // Selected row colours
            Appearance.FocusedRow.BackColor = selectedRowBackgroundColour;
            Appearance.FocusedRow.ForeColor = rowForeColour;
            Appearance.SelectedRow.Assign(Appearance.FocusedRow);
            Appearance.FocusedCell.Assign(Appearance.FocusedRow);
            Appearance.HideSelectionRow.BackColor = selectedRowBackgroundColour;
        }

        #endregion Virtual specifics
        ProjectRoot m_ProjectRoot;

       
        public void LoadTree(ProjectRoot projectRoot)
        {
            m_ProjectRoot = projectRoot;
            m_SelectedObject = m_ProjectRoot.SelectedChildObject;
            m_SelectedRootObject = m_ProjectRoot.SelectedRootObject;

            // The flag must be reset before ClearNodes and the new data source, otherwise the next
            // child-node request would not be treated as the root request.
            m_LoadedProjectRoot = false;
            ClearNodes();

            if (projectRoot != null)
            {
                var pr = new ProjectRootTreeNode(projectRoot);
               
                pr.GetChildren();
                m_ProjectRootList = new BindingList<ProjectRootTreeNode>();

                m_ProjectRoot.PropertyChanged += ProjectRoot_PropertyChanged;
                

                m_ProjectRootList.Add(pr);

                // A placeholder data source switches the control into virtual mode;
                // ForceInitialize then triggers the child-node callback, which hands back the
                // project-root list.
                DataSource = new object();
                ForceInitialize();

                AutoExpand();
            }

        }

        /// <summary>
        /// Only a cleared selection in the project root is copied over; a non-null selection set
        /// there is not applied to this tree.
        /// </summary>
        void ProjectRoot_PropertyChanged (object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == SELECTED_ROOT_OBJECT)
            {
                if (m_ProjectRoot.SelectedRootObject == null)
                {
                    m_SelectedRootObject = null;
                }
            }
            if (e.PropertyName == SELECTED_CHILD_OBJECT)
            {
                if (m_ProjectRoot.SelectedChildObject == null)
                {
                    m_SelectedObject = null;
                }
            }
        }
        public const string SELECTED_CHILD_OBJECT = "SelectedChildObject";
        public const string SELECTED_ROOT_OBJECT = "SelectedRootObject";

    

        ConnectedObject m_SelectedObject;
        ConnectedObject m_SelectedRootObject;
        /// <summary>
        /// Node dictionary enhances performance when nodes are fetched by id
        /// </summary>
        private readonly Dictionary<string, TreeListNode> m_NodeDictionary = new Dictionary<string, TreeListNode>();
        private string m_treeColumnName = Resources.ConnectExplorer;

        void AutoExpand()
        {
            // Walks every loaded node and expands those marked for auto-expansion; nodes not yet
            // loaded are handled as they are added.
            TreeListNodesIterator iterator = NodesIterator;

            foreach (TreeListNode iteratingNode in iterator.All)
            {
                TreeNodeBase business = GetBusinessNode(iteratingNode.Id);
                if (business != null)
                {
                    if (business.AutoExpand)
                    {
                        iteratingNode.Expand();
                    }
                }
            }
        }

        void RegisterNodeInDictionary(string id, TreeListNode treeNode)
        {
            m_NodeDictionary[id] = treeNode;
        }

        private void OnGetChildNodes(object sender, VirtualTreeGetChildNodesInfo e)
        {
            // The first child request of a load has no parent node; it is answered with the
            // project-root list and the flag is set, so every later request is served by the
            // business node asked about. ClearTree and LoadTree reset the flag so a reload starts
            // again from the root.
            if (!m_LoadedProjectRoot)
            {
                e.Children = m_ProjectRootList;
                m_LoadedProjectRoot = true;
                return;
            }

            if (e.Node is TreeNodeBase node && (!node.IsDisposed() && node.IsAlive()))
            {
                e.Children = node.GetChildren();
            }
        }

        private void NodeChangedEvent(TreeNodeBase changed, EventArgs e,
            bool refreshParentsAlso = false)
        {
            // Only nodes registered by object id can be refreshed; a change to a node that was
            // never registered is ignored.
            TreeListNode node = FindNodeForBusinessNode(changed);

            if (node != null)
            {
                if (refreshParentsAlso)
                {
                    RefreshThisAndParents(node);
                }
                else
                {
                    // A plain refresh also expands the node, so children added by the change come
                    // into view.
                    RefreshNode(node);
                    node.Expanded = true;
                }
            }
        }

        private void OnGetCellValue(object sender, VirtualTreeGetCellValueInfo e)
        {
            TreeNodeBase node = e.Node is TreeNodeBase ? e.Node as TreeNodeBase : null;
            if (node == null || node.IsDisposed() || !node.IsAlive())
                return;

            if (e.Column.FieldName == m_treeColumnName)
            {
                TreeNodeBase treeNodeBase = e.Node is TreeNodeBase ? e.Node as TreeNodeBase : null;

                if (treeNodeBase != null)
                {
                    e.CellData = treeNodeBase.DisplayText;
                }
            }
        }

        private void ConnectExplorerTreeList_Disposed(object sender, EventArgs e)
        {
            DataSource = null;
            MouseClick -= ConnectExplorer_MouseClick;
            CellValueChanged -= VirtualExplorerTreeList_CellValueChanged;
        }

        public TreeListNode GetSelectedNode()
        {
            return FindNodeForBusinessNode(m_SelectedNode);
        }

        public TreeNodeBase GetSelectedNodeBase()
        {
            return m_SelectedNode;
        }

        public void SetSelectedObject()
        {
            ClearSelection();
            ClearFocusedColumn();
            
            // The first entry in the project-root list is the single root added by LoadTree.
            var pr = m_ProjectRootList[0].Tag as ProjectRoot;

            TreeListNode node = null;

            
                // The child selection takes priority; the root selection is used only when there
                // is no child selection.
                if (m_SelectedObject != null)
                {
                    node = FindNodeFromObjectId(m_SelectedObject.Id);
                }
                else if (m_SelectedRootObject != null)
                {
                    node = FindNodeFromObjectId(m_SelectedRootObject.Id);
                }

            if (node != null)
            {
                SetFocusedNode(node);
                MakeNodeVisible(node);
            }
        }

        ConnectedProject GetProjectForFolder(ConnectedFolder selectedFolder)
        {
            TreeListNode selectedFolderNode = FindNodeFromObjectId(selectedFolder.Id);

            // Returns null when the folder is not registered or has no parent; otherwise returns
            // the nearest ancestor that wraps a project, or null if none does.
            if (selectedFolderNode?.ParentNode == null)
            {
                return null;
            }

            TreeListNode currentNode = selectedFolderNode.ParentNode;
            ConnectedProject proj = null;

            while (currentNode != null)
            {
                TreeNodeBase currentBusinessNode = GetBusinessNode(currentNode.Id);
                proj = currentBusinessNode.Tag as ConnectedProject;

                if (proj != null)
                {
                    return proj;
                }

                currentNode = currentNode.ParentNode;
            }

            return proj;
        }

        ConnectedFolder GetFolderForProject(ConnectedProject selectedProject)
        {
            TreeListNode selectedProjectNode = FindNodeFromObjectId(selectedProject.Id);
            // Mirror of the project lookup: returns the nearest ancestor that wraps a folder, or
            // null.
            if (selectedProjectNode?.ParentNode == null)
            {
                return null;
            }

            TreeListNode currentNode = selectedProjectNode.ParentNode; ;
            ConnectedFolder folder = null;
            while (currentNode != null)
            {
                TreeNodeBase currentBusinessNode = GetBusinessNode(currentNode.Id);
                folder = currentBusinessNode.Tag as ConnectedFolder;

                if (folder != null)
                {
                    return folder;
                }

                currentNode = currentNode.ParentNode;
            }

            return folder;
        }

        ConnectedObject GetRootObjectForSelectedObject (ref ConnectedObject selectedObject)
        {
            if (selectedObject == null)
            {
                return null;
            }
            
            // The id path is rebuilt on every call: it starts with the selected object's id, and
            // each ancestor's id is inserted at the front, so the list reads from the top object
            // down to the selected one.
            selectedObject.IdPathList.Clear();

            TreeListNode selectedObjectNode = FindNodeFromObjectId(selectedObject.Id);
            selectedObject.IdPathList.Add(selectedObject.Id);

            // A node not found in the dictionary, or one with no parent, has no root object; the
            // caller then compares against a null root.
            if (selectedObjectNode?.ParentNode == null)
            {
                return null;
            }

            TreeListNode currentNode = selectedObjectNode.ParentNode;

            // When the parent has no parent, the selected object sits directly under the top node
            // and counts as its own root object.
            if (currentNode.ParentNode == null)
            {
                return selectedObject;
            }

            TreeListNode lastNode = selectedObjectNode;
            TreeNodeBase currentBusinessNode = null;

            ConnectedObject co = null;


            //Loop up through line +1
            while (currentNode.ParentNode != null)
            {
                lastNode = currentNode;
                currentBusinessNode = GetBusinessNode(lastNode.Id);



                if (currentBusinessNode != null && currentBusinessNode.Tag != null)
                {
                    co = currentBusinessNode.Tag as ConnectedObject;
                    selectedObject.IdPathList.Insert(0, co.Id);
                }

                currentNode = currentNode.ParentNode;

            }

            if (currentBusinessNode != null && currentBusinessNode.Tag != null)
            {
                return currentBusinessNode.Tag as ConnectedObject;
            }
            return null;
        }

        private void InitializeEvents()
        {
            TreeNodeBase.Changed += NodeChangedEvent;
            TreeNodeBase.ImageAdded += VisualTreeListBase_ImageAdded;
            TreeNodeBase.NodeRemoved += VisualTreeListBase_NodeRemoved;

            VirtualTreeGetChildNodes += OnGetChildNodes;
            VirtualTreeGetCellValue += OnGetCellValue;
            GetStateImage += ConnectExplorerTreeList_GetImage;
        }

        private void VisualTreeListBase_NodeRemoved(TreeNodeBase removed)
        {
            RemoveFromDictionary(removed);
        }

        private void VisualTreeListBase_ImageAdded()
        {
            RefreshImages();
        }

        public override void ExpandAll()
        {
            using (var cursor = new WaitCursor())
            {
                base.ExpandAll();
            }
        }

        private void UnsubscribeEvents()
        {
            VirtualTreeGetChildNodes -= OnGetChildNodes;
            RowClick -= ConnectExplorer_RowClick;
            GetStateImage -= ConnectExplorerTreeList_GetImage;
            GetSelectImage -= ConnectExplorerTreeList_GetImage;
        }

        protected override void OnAfterAddingNode(TreeListNode node)
        {
            base.OnAfterAddingNode(node);
            TreeNodeBase business = GetBusinessNode(node.Id);

            //Do not add the root node it does not have an id
            
                if (business.Tag != null)
                {
                    ConnectedObject conobj = business.Tag as ConnectedObject;
                    if (conobj != null && conobj.Id != null)
                    {

                        // Lookups by object id go through this dictionary; a node that was added
                        // later under the same id replaces the earlier entry.
                        RegisterNodeInDictionary(conobj.Id, node);
                    }
                }

            if (business.AutoExpand)
            {
                // Expanding is posted to the message loop, so it runs after the node has been
                // added rather than inside the add notification.
                BeginInvoke((MethodInvoker)(() =>
                {
                    node.Expand();
                }));
            }
        }

        protected override void OnAfterDeletingNodes(IEnumerable<int> ids)
        {
            base.OnAfterDeletingNodes(ids);
        }

        public TreeNodeBase GetBusinessNode(int nodeId)
        {
            return GetRow(nodeId) as TreeNodeBase;
        }

        public TreeListNode FindNodeFromObjectId(string id)
        {
            // Returns null when the id has never been registered or has already been removed.
            if (m_NodeDictionary.ContainsKey(id))
            {
                return m_NodeDictionary[id];
            }
            return null;
        }

        public TreeListNode FindNodeForBusinessNode(TreeNodeBase node)
        {
            ConnectedObject conobj = node.Tag as ConnectedObject;
            return FindNodeFromObjectId(conobj.Id);
        }

        public void RemoveFromDictionary(TreeNodeBase node)
        {
            ConnectedObject conobj = node.Tag as ConnectedObject;
            TreeListNode tlnode;
            // The node is taken out of the dictionary only if its id is present, so removing a
            // node twice does nothing.
            bool removed = m_NodeDictionary.TryGetValue(conobj.Id, out tlnode);
            if (removed)
            {
                m_NodeDictionary.Remove(conobj.Id);
            }
        }

        private void ConnectExplorerTreeList_GetImage(object sender, GetStateImageEventArgs e)
        {
            TreeNodeBase business = GetBusinessNode(e.Node.Id);

            TreeNodeBase node = business;
            if (node == null || node.IsDisposed() || !node.IsAlive())
                return;

            if (!String.IsNullOrEmpty(node.SecondaryImageKey))
            {
                if (e.Node.Expanded)
                {
                    e.NodeImageIndex = Images.Images.Keys.IndexOf(node.SecondaryImageKey);
                }
                else
                {
                    e.NodeImageIndex = Images.Images.Keys.IndexOf(node.ImageKey);
                }
            }
            else
            {
                e.NodeImageIndex = Images.Images.Keys.IndexOf(node.ImageKey);
            }
        }
    }
}
