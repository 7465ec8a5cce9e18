// Stands in for Divelements SandGrid: a cell that shows a check box the user can click.
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandGrid.Rendering;

namespace Divelements.SandGrid.Specialized
{
    /// <summary>A cell that shows a check box; a click toggles it.</summary>
    public class GridCheckBoxCell : GridCell
    {
        private bool m_Checked;

        public GridCheckBoxCell()
        {
        }

        public GridCheckBoxCell(bool isChecked)
        {
            m_Checked = isChecked;
        }

        public bool Checked
        {
            get { return m_Checked; }
            set { m_Checked = value; ParentRow?.RedrawNeeded(); }
        }

        /// <summary>Toggles the check box.</summary>
        protected internal override void OnClicked()
        {
            Checked = !Checked;
        }

        protected internal override bool Draw(RenderingContext context, Rectangle bounds, Color foreColor)
        {
            var box = new Rectangle(bounds.X + 2, bounds.Y + (bounds.Height - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(context.Graphics, box, (Checked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
            return true;
        }
    }
}
