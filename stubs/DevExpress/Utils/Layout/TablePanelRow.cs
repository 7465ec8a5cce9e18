// Stands in for DevExpress: a row of a TablePanel.
using System.Windows.Forms;

namespace DevExpress.Utils.Layout
{
    public class TablePanelRow : TablePanelEntity
    {
        public TablePanelRow() : this(TablePanelEntityStyle.Relative, 1)
        {
        }

        public TablePanelRow(TablePanelEntityStyle style, float size) : base(style, size)
        {
        }

        internal RowStyle ToStyle()
        {
            return new RowStyle(SizeType, Style == TablePanelEntityStyle.Relative ? Size * 100 : Size);
        }
    }
}
