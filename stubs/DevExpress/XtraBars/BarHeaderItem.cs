// Stands in for DevExpress: a heading in a menu or bar.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarHeaderItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }

        protected override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            return new ToolStripLabel { Font = new Font(SystemFonts.MenuFont, FontStyle.Bold) };
        }
    }
}
