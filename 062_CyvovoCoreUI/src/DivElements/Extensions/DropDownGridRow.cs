/*
 * Presents one combo item as a row of a drop-down grid. The row answers the owner's text and group
 * columns with the item's text and group, puts the item's icon in the text column and uses the
 * item's tooltip on hover. It hides itself when the item rejects the current filter text. When the
 * left button is released over a selected row, it reports confirmation back to the owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandGrid;
using static Cyvovo.Core.UI.UiRibbonSearchableCombo;
using Cyvovo.Core.UI.SandGrid;

namespace Cyvovo.Core.UI.DivElements.Extensions
{
    internal class DropDownGridRow : GridRowBase
    {
        private readonly IComboItem m_ComboItem;
        private readonly DropDownGrid m_Owner;

        public DropDownGridRow(IComboItem comboItem, DropDownGrid owner)
        {
            if (comboItem == null)
                throw new ArgumentNullException("comboItem");

            if (owner == null)
                throw new ArgumentNullException("owner");

            m_ComboItem = comboItem;
            m_Owner = owner;
        }

        public IComboItem ComboItem
        {
            get { return m_ComboItem; }
        }

        /// <summary>
        /// Columns are matched by reference against the owner's column instances, so any other
        /// column falls through to the base value.
        /// </summary>
        public override object GetCellValue(GridColumn column)
        {
            if (ReferenceEquals(column, m_Owner.TextColumn))
                return m_ComboItem.Text;
            if (ReferenceEquals(column, m_Owner.GroupTextColumn))
                return m_ComboItem.Group;
            return base.GetCellValue(column);
        }

        protected override string GetTooltipText(Point position)
        {
            return m_ComboItem.ToolTip;
        }

        /// <summary>
        /// The row is filtered out exactly when the item's MatchFilter returns false, so a later
        /// call with other text can show it again.
        /// </summary>
        public void ApplyFilter(string filterText)
        {
            SetFilteredOut(!m_ComboItem.MatchFilter(filterText));
        }

        /// <summary>
        /// Only the text column gets the item's icon; the group column and any other column use the
        /// base image.
        /// </summary>
        protected override Image GetCellImage(GridColumn column)
        {
            if (ReferenceEquals(column, m_Owner.TextColumn))
                return m_ComboItem.Icon;

            return base.GetCellImage(column);
        }

        /// <summary>
        /// Returning false keeps the selection highlight from turning gray while the grid is
        /// unfocused.
        /// </summary>
        protected override bool SelectionGrayWhenUnfocused
        {
            get
            {
                return false;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Ignore mouse up event from pressing the scrollbars. This would set the focus in the list again and deselect things.
            if (e.Button == MouseButtons.Left && Selected)
                m_Owner.OnConfirmed();
        }
    }
}
