// Stands in for DevExpress: a column of a TablePanel.
using System.Windows.Forms;

namespace DevExpress.Utils.Layout
{
    public class TablePanelColumn : TablePanelEntity
    {
        public TablePanelColumn() : this(TablePanelEntityStyle.Relative, 1)
        {
        }

        public TablePanelColumn(TablePanelEntityStyle style, float size) : base(style, size)
        {
        }

        internal ColumnStyle ToStyle()
        {
            return new ColumnStyle(SizeType, Style == TablePanelEntityStyle.Relative ? Size * 100 : Size);
        }
    }
}
