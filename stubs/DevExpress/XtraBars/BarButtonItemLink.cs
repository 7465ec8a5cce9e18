// Stands in for DevExpress: a link that shows a BarButtonItem.
namespace DevExpress.XtraBars
{
    public class BarButtonItemLink : BarItemLink
    {
        public BarButtonItemLink(BarButtonItem item) : base(item)
        {
        }

        public new BarButtonItem Item
        {
            get { return (BarButtonItem)base.Item; }
        }
    }
}
