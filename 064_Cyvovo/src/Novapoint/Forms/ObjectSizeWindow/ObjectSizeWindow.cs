/*
 * Shows a sortable, filterable grid of object size items, with count and size totals in two status
 * labels. The form decides nothing about what to show. The radio buttons, grid selection, filter
 * text box, filter button and Enter key only raise public events. Whoever handles those events
 * responds by setting Items, AppliedFilter, the status texts and the filter button mode. The grid
 * is bound to m_Items in the Load handler, so later changes to that list or its filter appear in
 * the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Core.UI.Collections;
using Cyvovo.Beldalio.Forms.ObjectSizeWindow;

namespace Cyvovo.Novapoint.Forms.ObjectSizeWindow
{
    public partial class ObjectSizeWindow : Form
    {
        /// <summary>
        /// The grid stays bound to this one list. Items replaces its contents, not the list itself,
        /// so the binding made at load stays valid.
        /// </summary>
        private readonly SortableBindingList<IObjectSizeItem> m_Items = new SortableBindingList<IObjectSizeItem>();
        /// <summary>
        /// Only SetFilterButtonMode changes this, and it compares against it to decide whether the
        /// button text needs updating.
        /// </summary>
        FilterButtonMode m_FilterButtonMode;

        public ObjectSizeWindow()
        {
            InitializeComponent();
        }

        internal List<IObjectSizeItem> Items
        {
            // Returns a copy, so changing the returned list does not change the grid.
            get { return new List<IObjectSizeItem>(m_Items); }
            set
            {
                // Null clears the grid instead of being passed to SetItems.
                if (value == null)
                {
                    m_Items.Clear();
                }
                else
                {
                    m_Items.SetItems(value);
                }
            }
        }

        internal List<IObjectSizeItem> SelectedItems
        {
            get
            {
                var result = new List<IObjectSizeItem>();
                // With FullRowSelect, SelectedRows holds every selected row, and each row's
                // DataBoundItem is the list element that row shows.
                DataGridViewSelectedRowCollection collection = m_DataGridView.SelectedRows;
                for (int i = 0; i < collection.Count; ++i)
                {
                    result.Add((IObjectSizeItem)collection[i].DataBoundItem);
                }
                return result;
            }
        }

        public ObjectViewMode ObjectViewMode
        {
            // The radio buttons are the only stored state for this mode.
            get { return m_ModifiedObjectsRadioButton.Checked ? ObjectViewMode.ShowModifiedOnly : ObjectViewMode.ShowAll; }
            set
            {
                // Setting Checked on a button that was not already checked raises CheckedChanged,
                // so this setter also raises ItemViewModeChanged.
                if (value == ObjectViewMode.ShowModifiedOnly)
                    m_ModifiedObjectsRadioButton.Checked = true;
                else
                    m_AllObjectsRadioButton.Checked = true;
            }
        }

        public string AppliedFilter
        {
            // This is what the grid actually filters on. EnteredFilter is only the text box
            // contents, so the two differ until something sets this property.
            get { return m_Items.Filter; }
            set { m_Items.Filter = value; }
        }

        public string EnteredFilter
        {
            get { return m_FilterTextBox.Text; }
            set { m_FilterTextBox.Text = value; }
        }

        public event EventHandler ItemViewModeChanged;
        public event EventHandler SelectionChanged;
        public event EventHandler EnteredFilterChanged;
        public event EventHandler ApplyFilter;

        public void SetSizeStatus(UInt64 selectedSize, UInt64 totalSize)
        {
            // With nothing selected only the total is shown. Otherwise, for example with 1024
            // selected of 4096, both values go through MemorySize.FormatSize into the
            // NumOfNumSelected format.
            if (selectedSize == 0)
            {
                m_SizeLabel.Text = MemorySize.FormatSize(totalSize);
            }
            else
            {
                string selectedSizeString = MemorySize.FormatSize(selectedSize);
                string totalSizeString = MemorySize.FormatSize(totalSize);
                m_SizeLabel.Text = string.Format(Properties.Resources.NumOfNumSelected, selectedSizeString, totalSizeString);
            }
        }
        public void SetCountStatus(int selectedCount, int totalCount)
        {
            // Unlike the size label, this always shows both numbers, even when zero items are
            // selected.
            m_CountLabel.Text = string.Format(Properties.Resources.NumOfNumSelected, selectedCount, totalCount);
        }

        #region Event Handlers
        private void ChangeSetWindow_Load(object sender, EventArgs e)
        {
            m_FilterLabel.Text = Properties.Resources.SelectTglCrsForm_Filter;
            m_FilterButton.Text = Properties.Resources.Apply;
            // The button starts disabled, and only SetFilterButtonMode enables it.
            m_FilterButton.Enabled = false;
            m_DataGridView.AutoGenerateColumns = false;
            m_DataGridView.DataSource = m_Items;
            // Columns are added only when none exist, so a repeated Load does not duplicate them.
            // AutoGenerateColumns is off, so the grid shows only these columns.
            if (m_DataGridView.ColumnCount == 0)
            {
                this.AddTextBoxColumn(Properties.Resources.CategoryColumnTitle, "CategoryName");
                this.AddTextBoxColumn(Properties.Resources.NameColumnTitle, "Name").AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                this.AddTextBoxColumn(Properties.Resources.TypeNameColumnTitle, "TypeName").AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                var size = this.AddTextBoxColumn(Properties.Resources.SizeColumnTitle, "Size");
                size.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                var id = this.AddTextBoxColumn(Properties.Resources.IdColumnTitle, "Id");
                id.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.AddTextBoxColumn(Properties.Resources.StatusColumnTitle, "Status");
                // Sorting by size in descending order lists the largest objects first.
                m_DataGridView.Sort(size, ListSortDirection.Descending);
            }
        }

        private void m_AllObjectsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Switching buttons raises CheckedChanged on both buttons. Checking Checked makes each
            // switch raise ItemViewModeChanged once, from the newly checked button.
            if (m_AllObjectsRadioButton.Checked)
            {
                if (ItemViewModeChanged != null)
                {
                    ItemViewModeChanged(this, e);
                }
            }
        }

        private void m_ModifiedObjectsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_ModifiedObjectsRadioButton.Checked)
            {
                if (ItemViewModeChanged != null)
                {
                    ItemViewModeChanged(this, e);
                }
            }
        }

        private void m_DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }
        #endregion

        private void m_ApplyFilterButton_Click(object sender, EventArgs e)
        {
            if (ApplyFilter != null)
            {
                ApplyFilter(this, e);
            }
        }

        private void m_FilterTextBox_TextChanged(object sender, EventArgs e)
        {
            if (EnteredFilterChanged != null)
            {
                EnteredFilterChanged(this, e);
            }
        }

        private void m_FilterTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter raises ApplyFilter just as the button does, even while the button is disabled.
            // Setting Handled stops further handling of the key.
            if (e.KeyCode == Keys.Return)
            {
                if (ApplyFilter != null)
                {
                    ApplyFilter(this, e);
                }
                e.Handled = true;
            }
        }

        private DataGridViewTextBoxColumn AddTextBoxColumn(string title, string property)
        {
            // Cells are read-only, and clicking a header sorts by that column. DataPropertyName
            // names the item property each cell shows.
            DataGridViewTextBoxColumn result = new DataGridViewTextBoxColumn()
            {
                HeaderText = title,
                DataPropertyName = property,
                ReadOnly = true,
                SortMode= DataGridViewColumnSortMode.Automatic,
            };
            m_DataGridView.Columns.Add(result);
            return result;
        }

        public FilterButtonMode FilterButtonMode => m_FilterButtonMode;

        public void SetFilterButtonMode(FilterButtonMode mode, bool enableButton)
        {
            // The text changes only when the mode changes, but Enabled is set on every call.
            if (mode != m_FilterButtonMode)
            {
                m_FilterButtonMode = mode;
                m_FilterButton.Text = mode == FilterButtonMode.Apply ? Properties.Resources.Apply : Properties.Resources.Clear;
            }
            m_FilterButton.Enabled = enableButton;
        }
    }
}
