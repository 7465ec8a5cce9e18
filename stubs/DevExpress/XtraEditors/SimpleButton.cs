// Stands in for DevExpress: a push button.
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            ImageOptions = new BarItemImageOptions();
            ImageOptions.Changed += (s, e) => Image = ImageOptions.Best;
        }

        public BarItemImageOptions ImageOptions { get; private set; }
    }
}
