// Stands in for DevExpress: a page of a tab control.
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        public XtraTabPage()
        {
            ImageOptions = new BarItemImageOptions();
        }

        public BarItemImageOptions ImageOptions { get; private set; }
    }
}
