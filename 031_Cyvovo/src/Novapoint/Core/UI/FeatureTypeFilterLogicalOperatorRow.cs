using System;
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandGrid;
using Divelements.SandGrid.Rendering;
using Divelements.SandGrid.Specialized;
using Cyvovo.Core.UI.SandGrid;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Logical entity row that displays and allows to edit 
    /// a logical operator within a multiple filter
    /// </summary>
    sealed class FeatureTypeFilterLogicalOperatorRow : SingleCellRow, ICustomEditGridRow
    {
        /// <summary>
        /// Gets whether or not the drop down of the operator editor should be shown all the time. 
        /// Only relevant when the operator can be edited (non-readonly dialog).
        /// </summary>
        public bool ShowOperatorDropDown { get; set; }

        /// <summary>
        /// The filter entity whose operator this row shows and edits.
        /// </summary>
        private readonly QuadriFeatureFilter m_LogicalEntity;
        private readonly NestedFeatureTypeFilterGridRow m_ParentRow;

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureTypeFilterLogicalOperatorRow"/> class.
        /// </summary>
        /// <param name="logicalEntity">The logical entity to reference.</param>
        /// <param name="parentRow">The parent row.</param>
        /// <param name="showOperatorDropDown">Whether or not to always show the operator drop down.</param>
        public FeatureTypeFilterLogicalOperatorRow(QuadriFeatureFilter logicalEntity, NestedFeatureTypeFilterGridRow parentRow, bool showOperatorDropDown)
            : base(logicalEntity.QuadriLogicalOperator.ToLocalizedString(), null)
        {
            // The base constructor call has already read logicalEntity, so a null argument fails
            // there before this check runs.
            if(logicalEntity == null)
            {
                throw new ArgumentNullException(nameof(logicalEntity));
            }
            if(parentRow == null)
            {
                throw new ArgumentNullException(nameof(parentRow));
            }

            this.m_ParentRow = parentRow;

            // Editing of this row is not allowed if the filter is read-only.
            this.AllowEditing = !parentRow.ReadOnly;
            this.m_LogicalEntity = logicalEntity;
            this.ShowOperatorDropDown = showOperatorDropDown;
        }

        protected override void DrawRowForeground(RenderingContext context, Rectangle bounds, GridColumn[] columns, TextFormattingInformation[] textFormats)
        {
            // The text is read again from the entity on each paint, so an operator changed
            // elsewhere shows without rebuilding the row.
            string txt = this.m_LogicalEntity.QuadriLogicalOperator.ToLocalizedString();
            base.Text = txt;
            Size textSize = IndependentText.MeasureText(context.Graphics, txt, SystemFonts.IconTitleFont, textFormats[0]);
            // Centres the measured text vertically within the row.
            int textY = this.Bounds.Y + Height / 2 - textSize.Height / 2;
            int textX = Bounds.X + 4;
            context.Graphics.DrawString(txt, Font, Brushes.Black, textX, textY);
            if (!ShowOperatorDropDown)
            {
                return;
            }
            // The hot arrow image is used while the mouse is over the row; both images sit 6
            // pixels to the right of the text.
            if (Hot)
            {
                context.Graphics.DrawImageUnscaled(Properties.Resources.DropDownArrowHot, textX + textSize.Width + 6, Bounds.Top + Height / 2 - Properties.Resources.DropDownArrowHot.Height / 2);
                return;
            }
            context.Graphics.DrawImageUnscaled(Properties.Resources.DropDownArrow,  textX + textSize.Width + 6, Bounds.Top + Height / 2 - Properties.Resources.DropDownArrow.Height / 2);
        }

        /// <summary>
        /// Called when the hovering status changes
        /// </summary>
        protected override void OnHotChanged()
        {
            base.OnHotChanged();

            // Repaints so the arrow switches between the hot and normal image as the hover state
            // changes.
            base.RedrawNeeded();
        }

        /// <summary>
        /// Called when mouse up is executed on the row
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Without the drop-down, clicking does not start editing.
            if (!ShowOperatorDropDown)
            {
                return;
            }
            base.BeginEdit();
        }

        void ICustomEditGridRow.ChooseEditor(GridBase grid, GridChooseEditorEventArgs e)
        {
            // The operator is always edited with the drop-down editor, whatever column was
            // clicked.
            e.EditorType = typeof(FeatureTypeFilterOperatorEditor);
        }

        void ICustomEditGridRow.BeforeEdit(GridBase grid, GridBeforeEditEventArgs e)
        {
            e.Editor.EditorValue = m_LogicalEntity.QuadriLogicalOperator;
        }

        void ICustomEditGridRow.AfterEdit(GridBase grid, GridAfterEditEventArgs e)
        {
            // The editor only sets operator enum values, so this cast assumes the value came from
            // it.
            var op = (QuadriLogicalOperators)e.Value;
            this.m_LogicalEntity.QuadriLogicalOperator = op;
            // The grid's own value handling is cancelled because the change has already been
            // written to the entity.
            e.Cancel = true;
            // Redraw this row so it´s in sync with the rest of the filter
            this.m_ParentRow.TriggerRedraw();
        }

        GridColumn ICustomEditGridRow.GetDefaultEditColumn()
        {
            return null;
        }
    }
}
