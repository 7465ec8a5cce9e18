// Stands in for DevExpress: layout settings of a backstage view.
namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewOffice2013StyleOptions
    {
        public int RightPaneContentVerticalOffset { get; set; }

        public int LeftPaneContentVerticalOffset { get; set; }
    }
}
