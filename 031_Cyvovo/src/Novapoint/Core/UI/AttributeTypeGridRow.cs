using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandGrid;
using Cyvovo.Core.UI.SandGrid;
using Cyvovo.Novapoint.Core.UI.Properties;
using Cyvovo.Novapoint.Core;
using log4net;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// A row in the grid for browsing and selecting attribute types.
    /// </summary>
    internal class AttributeTypeGridRow : GridRowBase
    {
        private readonly QuadriAttributeType m_AttributeType;
        private readonly AttributeTypeGrid m_Owner;

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributeTypeGridRow"/> class.
        /// </summary>
        /// <param name="attributeType">The attribute type.</param>
        /// <param name="owner">The owner.</param>
        public AttributeTypeGridRow(QuadriAttributeType attributeType, AttributeTypeGrid owner)
        {
            // Both arguments are required because every cell value, the tooltip and the filter
            // read from them.
            if (attributeType == null)
                throw new ArgumentNullException("attributeType");
            if (owner == null)
                throw new ArgumentNullException("owner");

            m_AttributeType = attributeType;
            m_Owner = owner;
        }

        /// <summary>
        /// Gets the attribute type.
        /// </summary>
        public QuadriAttributeType AttributeType
        {
            get { return m_AttributeType; }
        }

        /// <summary>
        /// Gets the value of the specified cell.
        /// </summary>
        public override object GetCellValue(GridColumn column)
        {
            if (column == m_Owner.TextColumn)
                return m_AttributeType;
            if(column==m_Owner.GroupTextColumn)
                return m_AttributeType.AttributeTypeGroup.Name;
            return base.GetCellValue(column);
        }

        /// <summary>
        /// Gets the tooltip at the specified position.
        /// </summary>
        /// <param name="position">The position.</param>
        protected override string GetTooltipText(Point position)
        {
            return m_AttributeType.Name;
        }

        public void ApplyFilter(string filterText)
        {
            // A null filter text leaves the current filtered-out state unchanged, while an empty
            // text shows the row. The match is a case-insensitive substring test made by
            // upper-casing both strings.
            if (null == filterText) return;

            if (m_AttributeType.Name.ToUpper().Contains(filterText.ToUpper()))
                SetFilteredOut(false);
            else
                SetFilteredOut(true);
        }

        /// <summary>
        /// Keeps the selection rectangle from turning gray when unfocused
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
            // Only a left click on a row that is already selected confirms the choice to the owner
            // grid, after the base handling has run.
            if (e.Button == MouseButtons.Left && Selected)
                m_Owner.OnConfirmed();
        }
    }
}
