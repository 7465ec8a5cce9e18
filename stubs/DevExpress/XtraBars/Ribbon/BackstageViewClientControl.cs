// Stands in for DevExpress: the content of a backstage tab.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewClientControl : Panel
    {
        public BackstageViewClientControl()
        {
            Dock = DockStyle.Fill;
            Visible = false;
        }
    }
}
