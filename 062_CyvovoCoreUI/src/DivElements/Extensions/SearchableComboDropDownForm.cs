using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static Cyvovo.Core.UI.UiRibbonSearchableCombo;

namespace Cyvovo.Core.UI.DivElements.Extensions
{
    /// <summary>
    /// The drop down of a searchable ribbon combo box: a filter box above the list of its items.
    /// Typing filters the list, the arrow and page keys move in it, Enter or a click picks the
    /// selected item and closes the drop down, leaving it closes it without a choice.
    /// </summary>
    internal sealed class SearchableComboDropDownForm : Form
    {
        private readonly TextBox m_Filter;

        public SearchableComboDropDownForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Padding = new Padding(1);

            Grid = new DropDownGrid { Dock = DockStyle.Fill };
            m_Filter = new TextBox { Dock = DockStyle.Top, BorderStyle = BorderStyle.FixedSingle };
            Controls.Add(Grid);
            Controls.Add(m_Filter);

            m_Filter.TextChanged += (sender, e) => Grid.FilterRows(m_Filter.Text);
            m_Filter.KeyDown += Grid.ProcessKeyDown;
            Grid.Confirmed += Grid_Confirmed;
        }

        /// <summary>
        /// The list of items.
        /// </summary>
        public DropDownGrid Grid { get; }

        /// <summary>
        /// The colour of the one pixel border.
        /// </summary>
        public Color BorderColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        /// <summary>
        /// The item picked; the one selected when the list is filled.
        /// </summary>
        public IComboItem SelectedItem { get; set; }

        /// <summary>
        /// Raised when the user picks an item.
        /// </summary>
        public event EventHandler Confirmed;

        /// <summary>
        /// Fills the list with the given items, selects <see cref="SelectedItem"/> and sets the
        /// height of the drop down.
        /// </summary>
        public void RefreshItems(ItemCollection items, int height)
        {
            Grid.Rows.Clear();
            foreach (IComboItem item in items)
            {
                var row = new DropDownGridRow(item, Grid);
                Grid.Rows.Add(row);
                if (item == SelectedItem)
                {
                    Grid.FocusedElement = row;
                    row.Selected = true;
                }
            }
            Height = height;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_Filter.Focus();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            Close();
        }

        private void Grid_Confirmed(object sender, EventArgs e)
        {
            DropDownGridRow row = Grid.SelectedRow;
            if (row != null)
            {
                SelectedItem = row.ComboItem;
                Confirmed?.Invoke(this, EventArgs.Empty);
            }
            Close();
        }
    }
}
