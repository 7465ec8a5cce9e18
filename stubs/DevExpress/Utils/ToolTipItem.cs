// Stands in for DevExpress: a text item of a SuperToolTip.
using System.Drawing;

namespace DevExpress.Utils
{
    public class ToolTipItem : BaseToolTipItem
    {
        public Image Image
        {
            get { return ImageOptions.Image; }
            set { ImageOptions.Image = value; }
        }

        public DevExpress.XtraBars.BarItemImageOptions ImageOptions { get; } = new DevExpress.XtraBars.BarItemImageOptions();

        public DefaultBoolean AllowHtmlText { get; set; }
    }
}
