// Stands in for DevExpress: a tree list: nodes with a value per column, shown in a Windows Forms tree view (a node's text is
// its visible columns' texts); it expands and checks nodes, edits a cell on demand and raises its node
// events. In virtual mode (a data source and VirtualTreeGetChildNodes) it asks for children as nodes open.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeList : Control, ISupportInitialize
    {
        private readonly TreeView m_view = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly Dictionary<TreeListNode, TreeNode> m_shown = new Dictionary<TreeListNode, TreeNode>();
        private readonly Dictionary<int, TreeListNode> m_byId = new Dictionary<int, TreeListNode>();
        private int m_nextId;
        private int m_updateCount;
        private bool m_showing;
        private object m_dataSource;
        private TreeListNode m_focusedNode;
        private BaseEdit m_editor;

        public TreeList()
        {
            Nodes = new TreeListNodes(this, null);
            Columns = new TreeListColumnCollection(this);
            RepositoryItems = new RepositoryItemCollection();
            OptionsView = new TreeListOptionsView();
            OptionsBehavior = new TreeListOptionsBehavior();
            OptionsSelection = new TreeListOptionsSelection();
            OptionsCustomization = new TreeListOptionsCustomization();
            OptionsFilter = new TreeListOptionsFilter();
            OptionsMenu = new TreeListOptionsMenu();
            Appearance = new TreeListAppearanceCollection();
            m_view.BeforeExpand += (s, e) => { if (!m_showing && e.Node.Tag is TreeListNode n) e.Cancel = !ExpandNode(n); };
            m_view.BeforeCollapse += (s, e) => { if (!m_showing && e.Node.Tag is TreeListNode n) e.Cancel = !CollapseNode(n); };
            // Only a check the user makes raises AfterCheckNode; a check state the code sets does not.
            m_view.AfterCheck += (s, e) => { if (!m_showing && e.Node.Tag is TreeListNode n) { n.CheckState = e.Node.Checked ? CheckState.Checked : CheckState.Unchecked; AfterCheckNode?.Invoke(this, new NodeEventArgs(n)); } };
            m_view.BeforeSelect += (s, e) => { if (!m_showing && e.Node.Tag is TreeListNode n) e.Cancel = !CanFocus(n); };
            m_view.AfterSelect += (s, e) => { if (!m_showing) FocusedNode = e.Node.Tag as TreeListNode; };
            m_view.NodeMouseClick += OnNodeMouseClick;
            m_view.NodeMouseDoubleClick += (s, e) => { if (OptionsBehavior.EditorShowMode == TreeListEditorShowMode.DoubleClick || OptionsBehavior.EditorShowMode == TreeListEditorShowMode.Default) ShowEditor(); };
            m_view.MouseUp += OnViewMouseUp;
            m_view.MouseDown += (s, e) => OnMouseDown(e);
            m_view.MouseClick += (s, e) => OnMouseClick(e);
            m_view.KeyDown += (s, e) => { OnKeyDown(e); if (e.KeyCode == Keys.F2) ShowEditor(); };
            Controls.Add(m_view);
        }

        public TreeListNodes Nodes { get; private set; }

        public TreeListColumnCollection Columns { get; private set; }

        public RepositoryItemCollection RepositoryItems { get; private set; }

        public TreeListOptionsView OptionsView { get; private set; }

        public TreeListOptionsBehavior OptionsBehavior { get; private set; }

        public TreeListOptionsSelection OptionsSelection { get; private set; }

        public TreeListOptionsCustomization OptionsCustomization { get; private set; }

        public TreeListOptionsFilter OptionsFilter { get; private set; }

        public TreeListOptionsMenu OptionsMenu { get; private set; }

        public TreeListAppearanceCollection Appearance { get; private set; }

        public TreeListNodesIterator NodesIterator
        {
            get { return new TreeListNodesIterator(this); }
        }

        /// <summary>The images of the nodes' states (an ImageCollection or ImageList).</summary>
        public object StateImageList { get; set; }

        public object SelectImageList { get; set; }

        public int TreeLevelWidth
        {
            get { return m_view.Indent; }
            set { m_view.Indent = Math.Max(1, value); }
        }

        /// <summary>
        /// Only stored: the tree view's scroll bars come and go as Windows Forms decides, while in
        /// DevExpress this setting shows or hides the horizontal bar.
        /// </summary>
        public ScrollVisibility HorzScrollVisibility { get; set; }

        /// <summary>
        /// Only stored, like HorzScrollVisibility; in DevExpress it governs the vertical bar.
        /// </summary>
        public ScrollVisibility VertScrollVisibility { get; set; }

        /// <summary>The least width a column may take.</summary>
        public int MinWidth { get; set; } = 20;

        /// <summary>
        /// Not read by this stub: virtual-mode children load when a node expands, whatever its
        /// value, while DevExpress uses it to choose when child nodes are loaded.
        /// </summary>
        public bool EnableDynamicLoading { get; set; } = true;

        /// <summary>
        /// Only stored: it hides no node here, unlike DevExpress, where it filters the nodes by the
        /// find panel's text.
        /// </summary>
        public string FindFilterText { get; set; }

        public Rectangle CustomizationFormBounds { get; set; }

        public TreeListColumn FocusedColumn { get; set; }

        public BaseEdit ActiveEditor
        {
            get { return m_editor; }
        }

        /// <summary>The object whose children are the top nodes in virtual mode.</summary>
        public object DataSource
        {
            get { return m_dataSource; }
            // A non-null source builds no nodes here, and top nodes come only from
            // ForceInitialize; DevExpress builds them from the new source by itself.
            set
            {
                m_dataSource = value;
                if (value == null) ClearNodes();
            }
        }

        internal bool IsVirtual
        {
            get { return m_dataSource != null && VirtualTreeGetChildNodes != null; }
        }

        public event NodeEventHandler AfterCheckNode;
        /// <summary>
        /// Declared but never raised in this stub, so a handler can't veto a check; DevExpress
        /// raises it before a node's check state changes and lets the handler cancel that.
        /// </summary>
        public event NodeEventHandler BeforeCheckNode;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        public event BeforeExpandEventHandler BeforeExpand;
        public event BeforeCollapseEventHandler BeforeCollapse;
        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event CalcNodeHeightEventHandler CalcNodeHeight;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CustomDrawNodeButtonEventHandler CustomDrawNodeButton;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event GetStateImageEventHandler GetStateImage;
        public event GetSelectImageEventHandler GetSelectImage;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowClickEventHandler RowClick;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event VirtualTreeGetChildNodesEventHandler VirtualTreeGetChildNodes;
        public event VirtualTreeGetCellValueEventHandler VirtualTreeGetCellValue;

        // ---- nodes ----

        /// <summary>Adds a node with its cell values (an array, one a column index) under a parent.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            return AppendNode(nodeData, parentNode, null);
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = new TreeListNode(m_nextId++, this, parentNode) { Tag = tag };
            if (nodeData is object[] values) node.SetValues(values);
            else if (nodeData != null) node.SetValues(new[] { nodeData });
            (parentNode?.Nodes ?? Nodes).AddNode(node);
            m_byId[node.Id] = node;
            OnAfterAddingNode(node);
            NodeChanged(parentNode, true);
            return node;
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, CheckState checkState, object tag)
        {
            BeginUpdate();
            var node = AppendNode(nodeData, parentNode, tag);
            node.CheckState = checkState;
            EndUpdate();
            return node;
        }

        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            return AppendNode(nodeData, FindNodeByID(parentNodeId));
        }

        public TreeListNode FindNodeByID(int id)
        {
            return m_byId.TryGetValue(id, out var node) ? node : null;
        }

        public void DeleteNode(TreeListNode node)
        {
            if (node == null) return;
            var ids = new List<int>();
            Forget(node, ids);
            (node.ParentNode?.Nodes ?? Nodes).RemoveNode(node);
            if (m_focusedNode != null && ids.Contains(m_focusedNode.Id)) m_focusedNode = null;
            OnAfterDeletingNodes(ids);
            NodeChanged(node.ParentNode, true);
        }

        private void Forget(TreeListNode node, List<int> ids)
        {
            foreach (var child in node.Nodes) Forget(child, ids);
            m_byId.Remove(node.Id);
            ids.Add(node.Id);
        }

        public void ClearNodes()
        {
            var ids = m_byId.Keys.ToList();
            Nodes.ClearNodes();
            m_byId.Clear();
            m_focusedNode = null;
            if (ids.Count > 0) OnAfterDeletingNodes(ids);
            LayoutChanged();
        }

        /// <summary>The object a node stands for: its virtual-mode object, else its tag.</summary>
        public object GetRow(int nodeId)
        {
            var node = FindNodeByID(nodeId);
            return node?.Data ?? node?.Tag;
        }

        public TreeListNode GetNodeAt(int x, int y)
        {
            return m_view.GetNodeAt(x, y)?.Tag as TreeListNode;
        }

        public TreeListNode GetNodeAt(Point point)
        {
            return GetNodeAt(point.X, point.Y);
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var info = new TreeListHitInfo { MousePoint = point };
            var hit = m_view.HitTest(point);
            info.Node = hit.Node?.Tag as TreeListNode;
            // The column is always the first visible one, not the one under the point as in
            // DevExpress, because the tree view shows a whole node as one label.
            info.Column = Columns.FirstOrDefault(c => c.Visible);
            switch (hit.Location)
            {
                case TreeViewHitTestLocations.Label: info.HitInfoType = HitInfoType.Cell; break;
                case TreeViewHitTestLocations.PlusMinus: info.HitInfoType = HitInfoType.Button; break;
                case TreeViewHitTestLocations.StateImage: info.HitInfoType = HitInfoType.CheckBox; break;
                case TreeViewHitTestLocations.Image: info.HitInfoType = HitInfoType.SelectImage; break;
                case TreeViewHitTestLocations.Indent: info.HitInfoType = HitInfoType.RowIndicator; break;
                default: info.HitInfoType = info.Node != null ? HitInfoType.Row : HitInfoType.Empty; break;
            }
            return info;
        }

        public TreeListNode FocusedNode
        {
            get { return m_focusedNode; }
            set
            {
                if (m_focusedNode == value || (value != null && !CanFocus(value))) return;
                CloseEditor();
                var old = m_focusedNode;
                m_focusedNode = value;
                if (value != null && m_shown.TryGetValue(value, out var shown) && m_view.SelectedNode != shown)
                {
                    m_showing = true;
                    try { m_view.SelectedNode = shown; }
                    finally { m_showing = false; }
                }
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, value));
            }
        }

        public void SetFocusedNode(TreeListNode node)
        {
            FocusedNode = node;
        }

        public void ClearSelection()
        {
            m_showing = true;
            try { m_view.SelectedNode = null; }
            finally { m_showing = false; }
        }

        public void ClearFocusedColumn()
        {
            FocusedColumn = null;
        }

        public void MakeNodeVisible(TreeListNode node)
        {
            for (var parent = node?.ParentNode; parent != null; parent = parent.ParentNode) parent.Expanded = true;
            if (node != null && m_shown.TryGetValue(node, out var shown)) shown.EnsureVisible();
        }

        public void RefreshNode(TreeListNode node)
        {
            NodeChanged(node, false);
        }

        public virtual void ExpandAll()
        {
            foreach (var node in Nodes) node.ExpandAll();
        }

        public void CollapseAll()
        {
            foreach (var node in Nodes) node.CollapseAll();
        }

        /// <summary>In virtual mode, asks for the top nodes now.</summary>
        public void ForceInitialize()
        {
            if (!IsVirtual) return;
            ClearNodes();
            LoadChildren(null);
            LayoutChanged();
        }

        public void BeginUpdate()
        {
            m_updateCount++;
        }

        public void EndUpdate()
        {
            if (m_updateCount > 0 && --m_updateCount == 0) LayoutChanged();
        }

        public void BeginUnboundLoad()
        {
            BeginUpdate();
        }

        public void EndUnboundLoad()
        {
            EndUpdate();
        }

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }

        protected virtual void OnAfterAddingNode(TreeListNode node)
        {
        }

        protected virtual void OnAfterChangeExpanded(TreeListNode node)
        {
        }

        protected virtual void OnAfterDeletingNodes(IEnumerable<int> ids)
        {
        }

        // ---- values ----

        internal int ColumnIndex(object columnId)
        {
            switch (columnId)
            {
                case TreeListColumn column: return column.AbsoluteIndex;
                case int index: return index;
                case string name:
                    var byField = Columns.ColumnByFieldName(name) ?? Columns.ColumnByName(name);
                    return byField?.AbsoluteIndex ?? -1;
                default: return -1;
            }
        }

        private TreeListColumn ColumnAt(int index)
        {
            return Columns.FirstOrDefault(c => c.AbsoluteIndex == index);
        }

        internal object GetVirtualValue(TreeListNode node, int index)
        {
            var column = ColumnAt(index);
            var info = new VirtualTreeGetCellValueInfo(node.Data, column);
            VirtualTreeGetCellValue?.Invoke(this, info);
            return info.CellData;
        }

        internal string GetDisplayText(TreeListNode node, int index)
        {
            var value = node.GetValue(index);
            var column = ColumnAt(index);
            if (column?.ColumnEdit != null) return column.ColumnEdit.GetDisplayText(value);
            return column != null ? column.Format.GetDisplayText(value) : Convert.ToString(value) ?? string.Empty;
        }

        internal void CellChanged(TreeListNode node, int index, object value)
        {
            NodeChanged(node, false);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(node, ColumnAt(index), value));
        }

        internal bool HasVirtualChildren(TreeListNode node)
        {
            if (!IsVirtual) return false;
            var info = new VirtualTreeGetChildNodesInfo(node.Data);
            VirtualTreeGetChildNodes?.Invoke(this, info);
            return info.Children != null && info.Children.Count > 0;
        }

        private void LoadChildren(TreeListNode node)
        {
            if (node != null && node.ChildrenLoaded) return;
            if (node != null) node.ChildrenLoaded = true;
            var info = new VirtualTreeGetChildNodesInfo(node == null ? m_dataSource : node.Data);
            VirtualTreeGetChildNodes?.Invoke(this, info);
            if (info.Children == null) return;
            BeginUpdate();
            foreach (var child in info.Children)
            {
                var added = new TreeListNode(m_nextId++, this, node) { Data = child };
                (node?.Nodes ?? Nodes).AddNode(added);
                m_byId[added.Id] = added;
                OnAfterAddingNode(added);
            }
            EndUpdate();
        }

        // ---- expand, check, focus ----

        internal bool ExpandNode(TreeListNode node)
        {
            var e = new BeforeExpandEventArgs(node);
            BeforeExpand?.Invoke(this, e);
            if (!e.CanExpand) return false;
            if (IsVirtual) LoadChildren(node);
            node.SetExpanded(true);
            if (m_shown.TryGetValue(node, out var shown) && !shown.IsExpanded)
            {
                ShowChildren(node, shown);
                m_showing = true;
                try { shown.Expand(); }
                finally { m_showing = false; }
            }
            OnAfterChangeExpanded(node);
            AfterExpand?.Invoke(this, new NodeEventArgs(node));
            return true;
        }

        internal bool CollapseNode(TreeListNode node)
        {
            var e = new BeforeCollapseEventArgs(node);
            BeforeCollapse?.Invoke(this, e);
            if (!e.CanCollapse) return false;
            node.SetExpanded(false);
            if (m_shown.TryGetValue(node, out var shown) && shown.IsExpanded)
            {
                m_showing = true;
                try { shown.Collapse(); }
                finally { m_showing = false; }
            }
            OnAfterChangeExpanded(node);
            AfterCollapse?.Invoke(this, new NodeEventArgs(node));
            return true;
        }

        internal void NodeChecked(TreeListNode node)
        {
            if (m_shown.TryGetValue(node, out var shown) && shown.Checked != node.Checked)
            {
                m_showing = true;
                try { shown.Checked = node.Checked; }
                finally { m_showing = false; }
            }
        }

        private bool CanFocus(TreeListNode node)
        {
            var e = new BeforeFocusNodeEventArgs(node);
            BeforeFocusNode?.Invoke(this, e);
            return e.CanFocus;
        }

        // ---- showing ----

        internal void LayoutChanged()
        {
            if (m_updateCount > 0) return;
            m_showing = true;
            m_view.BeginUpdate();
            try
            {
                m_shown.Clear();
                m_view.Nodes.Clear();
                // Radio style gets no boxes at all here, since the tree view has only check boxes;
                // DevExpress draws radio buttons for that style.
                m_view.CheckBoxes = OptionsView.ShowCheckBoxes || OptionsView.CheckBoxStyle == DefaultNodeCheckBoxStyle.Check;
                m_view.ShowLines = OptionsView.ShowTreeLines != DefaultBoolean.False;
                m_view.ShowRootLines = OptionsView.ShowRoot;
                m_view.ShowPlusMinus = OptionsView.ShowButtons;
                m_view.StateImageList = ImagesOf(StateImageList);
                m_view.ImageList = ImagesOf(SelectImageList) ?? m_view.StateImageList;
                m_view.LabelEdit = false;
                if (!Appearance.Row.BackColor.IsEmpty) m_view.BackColor = Appearance.Row.BackColor;
                foreach (var node in Nodes.Where(n => n.Visible)) m_view.Nodes.Add(Show(node));
                if (m_focusedNode != null && m_shown.TryGetValue(m_focusedNode, out var focused)) m_view.SelectedNode = focused;
            }
            finally
            {
                m_view.EndUpdate();
                m_showing = false;
            }
        }

        internal void NodeChanged(TreeListNode node, bool children)
        {
            if (m_updateCount > 0) return;
            if (node == null || !m_shown.TryGetValue(node, out var shown))
            {
                if (children || node == null) LayoutChanged();
                return;
            }
            m_showing = true;
            try
            {
                Describe(node, shown);
                if (children)
                {
                    shown.Nodes.Clear();
                    if (node.Expanded) ShowChildren(node, shown);
                    else if (node.HasChildren) shown.Nodes.Add(new TreeNode());
                }
            }
            finally
            {
                m_showing = false;
            }
        }

        private static ImageList ImagesOf(object images)
        {
            if (images is ImageList list) return list;
            return images is ImageCollection collection && collection.Images.Count > 0 ? collection.ToImageList() : null;
        }

        private TreeNode Show(TreeListNode node)
        {
            var shown = new TreeNode { Tag = node };
            m_shown[node] = shown;
            Describe(node, shown);
            if (node.Expanded)
            {
                ShowChildren(node, shown);
                shown.Expand();
            }
            else if (node.HasChildren)
            {
                shown.Nodes.Add(new TreeNode());
            }
            return shown;
        }

        private void ShowChildren(TreeListNode node, TreeNode shown)
        {
            shown.Nodes.Clear();
            foreach (var child in node.Nodes.Where(n => n.Visible)) shown.Nodes.Add(Show(child));
        }

        /// <summary>Gives a shown node its text (the visible columns' texts), check, image and style.</summary>
        private void Describe(TreeListNode node, TreeNode shown)
        {
            var columns = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            // All visible columns share one label, joined by four spaces, unlike DevExpress, which
            // draws each column in its own cell.
            shown.Text = columns.Count == 0 ? GetDisplayText(node, 0) : string.Join("    ", columns.Select(c => GetDisplayText(node, c.AbsoluteIndex)));
            shown.Checked = node.Checked;
            var state = new GetStateImageEventArgs(node, node.StateImageIndex);
            GetStateImage?.Invoke(this, state);
            var select = new GetSelectImageEventArgs(node, node.SelectImageIndex >= 0 ? node.SelectImageIndex : state.NodeImageIndex);
            GetSelectImage?.Invoke(this, select);
            // The tree view shows one image per node, so the state image index serves only as the
            // fallback for a missing select image, and no image is set while check boxes are on;
            // DevExpress shows state and select images side by side.
            if (!m_view.CheckBoxes && m_view.ImageList != null) shown.ImageIndex = shown.SelectedImageIndex = Math.Max(-1, select.NodeImageIndex);
            var first = columns.FirstOrDefault();
            // NodeCellStyle is raised once per node, for the first visible column, and its colors
            // and font go to the whole row; DevExpress raises it for each cell.
            if (first != null && NodeCellStyle != null)
            {
                var appearance = new AppearanceObject();
                appearance.Assign(Appearance.Row);
                NodeCellStyle(this, new GetCustomNodeCellStyleEventArgs(node, first, appearance));
                if (!appearance.ForeColor.IsEmpty) shown.ForeColor = appearance.ForeColor;
                if (!appearance.BackColor.IsEmpty) shown.BackColor = appearance.BackColor;
                shown.NodeFont = appearance.Font;
            }
            // The NodeHeight a handler sets is not read back, so every row keeps the tree view's
            // item height; in DevExpress it sets the row's height.
            CalcNodeHeight?.Invoke(this, new CalcNodeHeightEventArgs(node) { NodeHeight = m_view.ItemHeight });
        }

        // ---- mouse and editing ----

        private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (!(e.Node.Tag is TreeListNode node)) return;
            RowClick?.Invoke(this, new RowClickEventArgs(node, e.Button, e.Location));
            if (e.Button == MouseButtons.Left && (OptionsBehavior.EditorShowMode == TreeListEditorShowMode.Click || OptionsBehavior.EditorShowMode == TreeListEditorShowMode.MouseUp) && node == m_focusedNode)
                ShowEditor();
        }

        private void OnViewMouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(e);
            if (e.Button != MouseButtons.Right || PopupMenuShowing == null) return;
            var args = new PopupMenuShowingEventArgs(new DXPopupMenu(), e.Location, CalcHitInfo(e.Location));
            PopupMenuShowing(this, args);
            if (args.Allow && args.Menu != null && args.Menu.Items.Count > 0) args.Menu.ShowPopup(m_view, e.Location);
        }

        /// <summary>Opens an editor on the focused node's first visible (or focused) column.</summary>
        public void ShowEditor()
        {
            var node = m_focusedNode;
            var column = FocusedColumn ?? Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).FirstOrDefault();
            if (m_editor != null || node == null || column == null || !OptionsBehavior.Editable || OptionsBehavior.ReadOnly || !column.OptionsColumn.AllowEdit) return;
            var cancel = new CancelEventArgs();
            ShowingEditor?.Invoke(this, cancel);
            if (cancel.Cancel || !m_shown.TryGetValue(node, out var shown)) return;
            var custom = new GetCustomNodeCellEditEventArgs(node, column, column.ColumnEdit);
            CustomNodeCellEdit?.Invoke(this, custom);
            var editor = (custom.RepositoryItem ?? new RepositoryItemTextEdit()).CreateEditor();
            editor.EditValue = node.GetValue(column);
            // The editor spans from the node's left edge to the view's right edge, at least 120 by
            // 20 pixels, whatever the column, unlike DevExpress, which opens it inside the cell.
            editor.Bounds = new Rectangle(shown.Bounds.X, shown.Bounds.Y, Math.Max(120, m_view.ClientSize.Width - shown.Bounds.X), Math.Max(shown.Bounds.Height, 20));
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { PostEditor(); HideEditor(); }
                else if (e.KeyCode == Keys.Escape) HideEditor();
            };
            editor.Leave += (s, e) => CloseEditor();
            editor.Tag = Tuple.Create(node, column);
            m_editor = editor;
            m_view.Controls.Add(editor);
            editor.Focus();
            if (editor.Controls.Count > 0) editor.Controls[0].Focus();
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Takes the editor's value into its cell.</summary>
        public void PostEditor()
        {
            if (m_editor?.Tag is Tuple<TreeListNode, TreeListColumn> cell)
            {
                var value = m_editor.EditValue;
                if (!Equals(cell.Item1.GetValue(cell.Item2), value))
                {
                    // In virtual mode the stub reports the edit only through CellValueChanged and
                    // leaves the node's stored values alone, while DevExpress passes it to a
                    // VirtualTreeSetCellValue handler.
                    if (IsVirtual) CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(cell.Item1, cell.Item2, value) { ChangedByUser = true });
                    else cell.Item1.SetValue(cell.Item2, value);
                }
            }
        }

        public void HideEditor()
        {
            if (m_editor == null) return;
            var editor = m_editor;
            m_editor = null;
            m_view.Controls.Remove(editor);
            editor.Dispose();
            m_view.Focus();
        }

        public void CloseEditor()
        {
            if (m_editor == null) return;
            PostEditor();
            HideEditor();
        }

        /// <summary>Ends the edit in progress, taking its value.</summary>
        public void EndCurrentEdit()
        {
            CloseEditor();
        }

        /// <summary>Lets a CustomDrawNodeButton handler draw a node's expand button.</summary>
        internal bool RaiseCustomDrawNodeButton(TreeListNode node, Graphics graphics, Rectangle bounds)
        {
            // The tree view draws its own buttons, so this event comes only through this method,
            // not while painting as in DevExpress; Handled tells the caller whether a handler drew
            // the button.
            var e = new CustomDrawNodeButtonEventArgs(node, graphics, bounds);
            CustomDrawNodeButton?.Invoke(this, e);
            return e.Handled;
        }
    }
}
