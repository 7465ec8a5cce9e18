/*
 * An inline grid cell editor that lets the user pick a logical operator, Or or And, from a
 * drop-down menu. InitializeContext stores the owning grid, and StartEdit does nothing until that
 * has happened. StartEdit builds a hidden-grip tool strip holding a drop-down button, labels the
 * button with the current EditorValue and opens the operator menu at once. Clicking a menu item
 * stores that operator in EditorValue and ends the edit through the stored grid.
 */
using Divelements.SandGrid;
using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Inline editor for the logical operator
    /// </summary>
    internal class FeatureTypeFilterOperatorEditor : UserControl, IGridCellEditor
    {
        /// <summary>
        /// Set only by InitializeContext. StartEdit returns early while it is null, and
        /// DropDownItemClicked uses it to end the edit.
        /// </summary>
        private SandGridBase m_parentGrid;

        /// <summary>
        /// Gets or sets the combobox control user for editing.
        /// </summary>
        private ToolStripDropDownButton ComboBoxControl { get; set; }

        public Type DesiredType
        {
            get { return typeof(object); }
        }

        /// <summary>
        /// Gets or sets the logical operator to edit
        /// </summary>
        public object EditorValue { get; set; }

        public BorderStyle HostBorderStyle
        {
            get { return BorderStyle.None; }
        }

        public int FixedHeight
        {
            get { return 0; }
        }

        public void InitializeContext(SandGridBase grid, GridRow row, GridColumn column)
        {
            m_parentGrid = grid;
        }

        public void StartEdit(bool selectAll)
        {
            if (m_parentGrid == null)
            {
                return;
            }

            var strip = new ToolStrip();
            strip.BackColor = System.Drawing.Color.Transparent;
            strip.Margin = new System.Windows.Forms.Padding(0);
            strip.GripMargin = new System.Windows.Forms.Padding(0);
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.Dock = System.Windows.Forms.DockStyle.Fill;

            ComboBoxControl = new ToolStripDropDownButton();
            ComboBoxControl.Width = 50;
            ComboBoxControl.AllowDrop = true;
            ComboBoxControl.Dock = System.Windows.Forms.DockStyle.Fill;
            ComboBoxControl.DisplayStyle = ToolStripItemDisplayStyle.Text;
            ComboBoxControl.AutoSize = true;
            ComboBoxControl.Font = m_parentGrid.Font;

            // EditorValue may hold the operator enum or an already localized string. Any other
            // value leaves the button text null.
            string currentOperator = EditorValue is QuadriLogicalOperators currentOp ? currentOp.ToLocalizedString() : EditorValue as string;

            var operators = new ToolStripDropDownMenu();
            operators.Width = 50;
            operators.Font = m_parentGrid.Font;
            operators.AutoSize = true;
            operators.ShowCheckMargin = false;
            operators.ShowImageMargin = false;
            operators.ShowItemToolTips = false;
            // Each handler captures its own operator constant and passes it on, so the menu lists
            // Or first and And second.
            operators.Items.Add(QuadriLogicalOperators.Or.ToLocalizedString(), null, (e, i) =>
            {
                DropDownItemClicked(QuadriLogicalOperators.Or);
            });
            operators.Items.Add(QuadriLogicalOperators.And.ToLocalizedString(), null, (e, i) =>
            {
                DropDownItemClicked(QuadriLogicalOperators.And);
            });

            ComboBoxControl.DropDown = operators;
            ComboBoxControl.Text = currentOperator;
            strip.Location = this.Location;
            strip.Items.Add(ComboBoxControl);
            this.Controls.Add(strip);
            // Opening the menu here shows the choices as soon as editing starts.
            ComboBoxControl.ShowDropDown();
        }

        private void DropDownItemClicked(QuadriLogicalOperators op)
        {
            // The chosen operator is stored before the grid is told to end the edit, so the new
            // value is already in place when the edit finishes.
            EditorValue = op;
            ComboBoxControl.Text = op.ToLocalizedString();
            m_parentGrid.EditorDirty = true;
            m_parentGrid.EndEdit(true, true);
        }
    }
}
