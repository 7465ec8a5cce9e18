// Stands in for DevExpress: a text shown in a bar or the ribbon.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarStaticItem : BarItem
    {
        public System.Drawing.StringAlignment TextAlignment { get; set; }

        protected override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var label = new ToolStripLabel();
            label.Click += (s, e) => PerformClick(link);
            return label;
        }
    }
}
