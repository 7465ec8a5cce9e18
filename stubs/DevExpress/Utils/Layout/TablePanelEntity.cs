// Stands in for DevExpress: a row or column of a TablePanel.
using System.Windows.Forms;

namespace DevExpress.Utils.Layout
{
    public abstract class TablePanelEntity
    {
        protected TablePanelEntity(TablePanelEntityStyle style, float size)
        {
            Style = style;
            Size = size;
        }

        public TablePanelEntityStyle Style { get; set; }

        public float Size { get; set; }

        internal SizeType SizeType
        {
            get
            {
                switch (Style)
                {
                    case TablePanelEntityStyle.Absolute: return SizeType.Absolute;
                    case TablePanelEntityStyle.AutoSize: return SizeType.AutoSize;
                    default: return SizeType.Percent;
                }
            }
        }
    }
}
