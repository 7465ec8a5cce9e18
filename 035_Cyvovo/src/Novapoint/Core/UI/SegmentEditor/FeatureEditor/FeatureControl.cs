using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Beldalio.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    /// <summary>
    /// The segment editor's feature table: the selected features (or the features a mother feature lists), by
    /// feature type, with their attribute values edited in place. Rows 0 and 1 are the attribute group and attribute
    /// type header rows; the data populator lays out the rest.
    /// </summary>
    public class FeatureControl : UserControl, IEditor, ISelectionChangeListener
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(FeatureControl));

        /// <summary>
        /// The colour of a cell whose column's attribute type the feature's type does not have.
        /// </summary>
        public static Color AttrNotInFeatureColor = Color.LightGray;

        private readonly DataGridViewEx m_table;
        private readonly ColumnWidthCacheForFeatureControl m_widths = new ColumnWidthCacheForFeatureControl();
        private FeatureControlDataPopulating m_dataPopulator = new FeaturePerRowDataPopulating();
        private SegmentEditorView m_view;
        private QuadriFeatureSet m_features;
        private QuadriFeatureItem m_motherFeature;
        private QuadriAttributeType m_motherAssocType;
        private Font m_historicalFont;
        private bool m_objModifiedByThisControl = false;
        private bool m_isLockSelection = false;
        private bool m_userApplyEdit = false;

        public FeatureControl()
        {
            m_table = new DataGridViewEx();
            m_table.Dock = DockStyle.Fill;
            m_table.AllowUserToAddRows = false;
            m_table.AllowUserToDeleteRows = false;
            m_table.RowHeadersVisible = false;
            m_table.ColumnHeadersVisible = false;
            m_table.CellValidating += OnCellValidating;
            m_table.CellEndEdit += OnCellEndEdit;
            m_table.CellParsing += OnCellParsing;
            m_table.CellFormatting += OnCellFormatting;
            Controls.Add(m_table);
            FromStationCol = -1;
            ToStationCol = -1;
        }

        #region What the data populators read and set
        /// <summary>
        /// The first attribute column.
        /// </summary>
        public int BeginAttrCol { get; set; }

        /// <summary>
        /// The column of the chainage the features start at, -1 while chainages are not shown.
        /// </summary>
        public int FromStationCol { get; set; }

        /// <summary>
        /// The column of the chainage the features end at, -1 while chainages are not shown.
        /// </summary>
        public int ToStationCol { get; set; }

        /// <summary>
        /// The chainage the external properties of the features are read at.
        /// </summary>
        public double ChainageValue { get; set; }

        /// <summary>
        /// Whether the road references (chainages and external properties) are shown, as the link sequence
        /// settings say.
        /// </summary>
        public bool IsShowSLRS
        {
            get { return LinkSeqSettingManager.Instance.ShowSLRS; }
        }

        /// <summary>
        /// The font of a feature whose version has ended: the table's font in italics.
        /// </summary>
        public Font GetHistoricalFont()
        {
            if (m_historicalFont == null)
                m_historicalFont = new Font(m_table.Font, FontStyle.Italic);
            return m_historicalFont;
        }

        /// <summary>
        /// How the features are laid out in the table (a row per feature, or equal features grouped); setting it
        /// shows the features again.
        /// </summary>
        public FeatureControlDataPopulating DataPopulator
        {
            get { return m_dataPopulator; }
            set
            {
                m_dataPopulator = value;
                Reload(false);
            }
        }
        #endregion

        /// <summary>
        /// The table of the features.
        /// </summary>
        public DataGridViewEx Table
        {
            get { return m_table; }
        }

        #region IEditor
        public SegmentEditorView View
        {
            get { return m_view; }
            set { m_view = value; }
        }

        public void EditorActivated()
        {
            UIUpdate();
        }

        public void EditorDeactivated()
        {
            CommitEdit();
        }

        /// <summary>
        /// The feature table edits features only: it holds no net elements.
        /// </summary>
        public QuadriNetElementSet NetElements
        {
            get { return null; }
        }

        public QuadriFeatureSet Features
        {
            get { return m_features; }
        }

        public void Reset()
        {
            m_features = null;
            m_motherFeature = null;
            m_motherAssocType = null;
            ClearTable();
        }

        /// <summary>
        /// Shows the features again; with <paramref name="checkForRemoved"/> those no longer in the model are
        /// dropped first.
        /// </summary>
        public void Reload(bool checkForRemoved = false)
        {
            if (m_motherFeature != null && (!checkForRemoved || m_motherFeature.IsAlive))
            {
                LoadFromMotherFeature(m_motherFeature, m_motherAssocType);
                return;
            }
            if (checkForRemoved && m_features != null)
            {
                QuadriFeatureSet alive = m_features.Project.GetEmptyFeatureSet();
                for (int i = 0; i < m_features.Count; i++)
                {
                    QuadriFeatureItem feature = m_features.GetItemFromIndex(i);
                    if (feature != null && !feature.IsDisposed() && feature.IsAlive)
                        alive.AddItem(feature);
                }
                m_features = alive.Count == 0 ? null : alive;
            }
            ShowFeatures();
        }

        public bool ObjModifiedByThisEditor
        {
            get { return m_objModifiedByThisControl; }
        }

        public string Title
        {
            get
            {
                QuadriModel model = m_features?.Model ?? Binder.Current?.ActiveModel;
                return TransactionManager.Ins.CanEditFeature(this, model)
                    ? Properties.Resources.SegmentEditorObjects_Edit
                    : Properties.Resources.LinkSequenceTable_View;
            }
        }

        public void UIUpdate()
        {
            m_table.ReadOnly = !TransactionManager.Ins.CanEditFeature(this, m_features?.Model ?? Binder.Current?.ActiveModel);
        }

        /// <summary>
        /// The table takes no hot key of its own.
        /// </summary>
        public bool ProcessHotKey(Message key)
        {
            return false;
        }

        public void CommitEdit()
        {
            if (m_table.IsCurrentCellInEditMode)
                m_table.EndEdit();
        }

        /// <summary>
        /// Row 1 of the table is the attribute header row.
        /// </summary>
        public int AttributeHeaderRowIndex => 1;

        public Control EditingControl => m_table.EditingControl;

        public bool IsInEditing => m_table.IsCurrentCellInEditMode;

        public void ActiveToolChanged()
        {
            UIUpdate();
        }

        public bool ToggleLockSelection()
        {
            if (IsInEditing)
                return false;
            m_isLockSelection = !m_isLockSelection;
            return true;
        }

        /// <summary>
        /// Opens the selected features for correction in their project.
        /// </summary>
        public bool CorrectSelectedObject()
        {
            if (IsInEditing)
                return false;
            List<QuadriFeatureItem> selected = m_dataPopulator.GetSelectedFeature(m_table);
            if (selected.Count == 0)
                return false;
            foreach (QuadriFeatureItem feature in selected)
            {
                List<int> open = feature.Project.FeatureIDsOpenForCorrection ?? new List<int>();
                if (!open.Contains(feature.FeatureId))
                    open.Add(feature.FeatureId);
                feature.Project.FeatureIDsOpenForCorrection = open;
            }
            return true;
        }

        public bool SelectColumnOfCurrentCell()
        {
            if (IsInEditing || m_table.CurrentCell == null)
                return false;
            int column = m_table.CurrentCell.ColumnIndex;
            m_table.ClearSelection();
            for (int row = 2; row < m_table.RowCount; row++)
                m_table[column, row].Selected = true;
            return true;
        }
        #endregion

        #region ISelectionChangeListener
        public bool IsLockSelection
        {
            get { return m_isLockSelection; }
        }

        /// <summary>
        /// Shows the features of the new selection; false when it holds none (another editor may show it).
        /// </summary>
        public bool CurrentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ReadOnlySelectionSet selection = SelectManager.Instance.CurrentSelection;
            if (selection == null || !selection.AllObjectItems.OfType<QuadriFeatureItem>().Any())
                return false;
            LoadFrom(selection.AllObjectItems, false);
            return true;
        }

        /// <summary>
        /// Shows the features among <paramref name="selectedItems"/>, after those shown already when
        /// <paramref name="append"/>.
        /// </summary>
        public void LoadFrom(IEnumerable<IObjectBase> selectedItems, bool append)
        {
            List<QuadriFeatureItem> features = selectedItems.OfType<QuadriFeatureItem>().ToList();
            if (features.Count == 0)
                return;
            QuadriFeatureSet set = append && m_features != null ? m_features : features[0].Project.GetEmptyFeatureSet();
            foreach (QuadriFeatureItem feature in features)
                set.AddItem(feature);
            m_motherFeature = null;
            m_motherAssocType = null;
            m_features = set;
            ShowFeatures();
        }
        #endregion

        #region Mother feature
        /// <summary>
        /// True when the feature lists other features: its type has a list of references to features.
        /// </summary>
        public bool CanBeMotherFeature(QuadriFeatureItem motherFeature)
        {
            QuadriAttributeTypeSet types = motherFeature.FeatureType.AttributeTypes;
            for (int i = 0; i < types.Count; i++)
            {
                if (IsAssocListType(types[i]))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the features the mother feature lists in its list of references <paramref name="assocType"/>
        /// (in all its lists of references when null).
        /// </summary>
        public void LoadFromMotherFeature(QuadriFeatureItem motherFeature, QuadriAttributeType assocType)
        {
            m_motherFeature = motherFeature;
            m_motherAssocType = assocType;
            QuadriFeatureSet children = motherFeature.Project.GetEmptyFeatureSet();
            QuadriAttributeSet attributes = motherFeature.Attributes;
            for (int i = 0; i < attributes.Count; i++)
            {
                QuadriListAttribute list = attributes.GetAttributeAt(i) as QuadriListAttribute;
                if (list == null || !IsAssocListType(list.AttributeType) || (assocType != null && list.AttributeType.Id != assocType.Id))
                    continue;
                for (int j = 0; j < list.List.Count; j++)
                {
                    Cyvovo.Beldalio.Core.QuadriAssociationAttribute reference = list.List.GetAttributeAt(j) as Cyvovo.Beldalio.Core.QuadriAssociationAttribute;
                    QuadriFeatureItem child = reference == null ? null : reference.AssociatedFeature;
                    if (child != null)
                        children.AddItem(child);
                }
            }
            m_features = children;
            ShowFeatures();
        }

        private static bool IsAssocListType(QuadriAttributeType type)
        {
            return type.ValueType == QuadriAttributeValueType.List && type.SubAttributeTypes.Count > 0
                && type.SubAttributeTypes[0].ValueType == QuadriAttributeValueType.Reference;
        }
        #endregion

        /// <summary>
        /// Tells the view the editor's state changed: its title, and (with <paramref name="reload"/>) the features.
        /// </summary>
        public void UpdateStatus(bool reload = false)
        {
            if (reload)
                ShowFeatures();
            UIUpdate();
            if (m_view != null)
                m_view.Text = Title;
        }

        /// <summary>
        /// Starts a change of a feature's value from the table: the model's edit is opened for this editor.
        /// </summary>
        public void BeginSetValue()
        {
            m_objModifiedByThisControl = true;
            TransactionManager.Ins.BeginEdit(this, m_features?.Model);
        }

        /// <summary>
        /// Ends a change begun with BeginSetValue.
        /// </summary>
        public void EndSetValue()
        {
            TransactionManager.Ins.EndEdit(this, m_features?.Model);
            m_objModifiedByThisControl = false;
        }

        private void ClearTable()
        {
            m_table.Rows.Clear();
            m_table.Columns.Clear();
        }

        /// <summary>
        /// Lays the features out in the table: the header rows, the fixed and attribute columns, then the rows the
        /// populator asks for.
        /// </summary>
        private void ShowFeatures()
        {
            if (m_table.RowCount > 2 && m_table.ColumnCount > 0)
                m_widths.Save(m_table, this, 1);
            ClearTable();
            if (m_features == null || m_features.Count == 0)
                return;

            HashSet<int> attributeTypeIds = new HashSet<int>();
            for (int i = 0; i < m_features.Count; i++)
            {
                QuadriAttributeTypeSet types = m_features.GetItemFromIndex(i).FeatureType.AttributeTypes;
                for (int j = 0; j < types.Count; j++)
                    attributeTypeIds.Add(types[j].Id);
            }
            FeatureColumnCollection columns = FeatureEditorSettingManager.Ins.CurrentSetting.GetColumns(m_features.Model, attributeTypeIds);
            bool showSLRS = IsShowSLRS;

            m_table.SuspendLayout();
            try
            {
                m_dataPopulator.LoadFSet(this, m_features, columns, showSLRS);
                m_table.ColumnCount = 1;
                m_table.RowCount = 2 + m_dataPopulator.RowCount;
                m_dataPopulator.InitColumn(this, m_table, columns, m_widths, showSLRS);
                m_dataPopulator.ShowInTable(this, m_table);
            }
            finally
            {
                m_table.ResumeLayout();
            }
        }

        #region Editing
        private static CellController GetController(DataGridViewCell cell)
        {
            CellController controller = cell.Tag as CellController;
            MergedCell merged = cell as MergedCell;
            if (controller == null && merged != null)
                controller = merged.OwnerCell.Tag as CellController;
            return controller;
        }

        private void OnCellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            CellController controller = GetController(m_table[e.ColumnIndex, e.RowIndex]);
            if (controller != null)
                e.ParsingApplied = controller.Parsing(m_table[e.ColumnIndex, e.RowIndex], e);
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            CellController controller = GetController(m_table[e.ColumnIndex, e.RowIndex]);
            if (controller != null)
                e.FormattingApplied = controller.Formatting(m_table[e.ColumnIndex, e.RowIndex], e);
        }

        private void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewCell cell = m_table[e.ColumnIndex, e.RowIndex];
            if (!cell.IsInEditMode || object.Equals(e.FormattedValue, cell.FormattedValue))
                return;
            CellController controller = GetController(cell);
            if (controller != null && controller.CanEdit)
                e.Cancel = !controller.Validate(cell, e);
            m_userApplyEdit = !e.Cancel;
        }

        /// <summary>
        /// Writes an accepted edit to the feature at once, as one edit of the model.
        /// </summary>
        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 2 || !m_userApplyEdit)
                return;
            m_userApplyEdit = false;
            DataGridViewCell cell = m_table[e.ColumnIndex, e.RowIndex];
            CellController controller = GetController(cell);
            if (controller == null)
                return;
            controller.CellValueIsChanged(cell);
            BeginSetValue();
            try
            {
                controller.Apply(cell);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
            }
            finally
            {
                EndSetValue();
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_historicalFont != null)
            {
                m_historicalFont.Dispose();
                m_historicalFont = null;
            }
            base.Dispose(disposing);
        }
    }
}
