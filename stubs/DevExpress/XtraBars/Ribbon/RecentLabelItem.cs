// Stands in for DevExpress: a text in a recent-items control.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RecentLabelItem : RecentItemBase
    {
        internal override Control CreateControl()
        {
            return new Label { Text = Caption, AutoSize = true, Margin = Margin };
        }
    }
}
